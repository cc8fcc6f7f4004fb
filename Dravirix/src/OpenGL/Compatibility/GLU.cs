/*
 * Binds GLU constants and glu32.dll entry points for drawing quadrics and mapping between object
 * and window coordinates. Enum values reach the native functions as their int values, so each must
 * equal the native constant; several names share one value as aliases. A handle from NewQuadric is
 * set up with the draw style, normal and orientation calls, then passed to Cylinder, Sphere or
 * PartialDisk, which emit geometry into the current GL context. Project and UnProject take the
 * model-view and projection matrices as 16 doubles each and the viewport as four ints; winZ 0 and
 * 1 map to the near and far planes.
 */
using System;
using System.Runtime.InteropServices;

namespace Dravirix.OpenGL.Compatibility
{
    public enum GluErrorCode
    {
        InvalidEnum = 100900,
        InvalidValue = 100901,
        OutOfMemory = 100902,
        InvalidOperation = 100904,
    }

    public enum GluStringName
    {
        Version = 100800,
        Extensions = 100801,
    }

    public enum GluVersion
    {
        Version11 = 1,
        Version12 = 1,
        Version13 = 1,
    }

    public enum NurbsDisplay
    {
        Fill = 100012,
        OutlinePolygon = 100240,
        OutlinePatch = 100241,
    }

    /// <summary>
    /// Each Ext name shares its value with the plain name, so the two compare equal, and
    /// Enum.ToString on such a value may return either name.
    /// </summary>
    public enum NurbsProperty
    {
        AutoLoadMatrix = 100200,
        Culling = 100201,
        DisplayMode = 100204,
        NurbsMode = 100160,
        NurbsModeExt = 100160,
        NurbsTessellatorExt = 100161,
        NurbsRenderer = 100162,
        NurbsRendererExt = 100162,
        NurbsTessellator = 100161,
        ParametricTolerance = 100202,
        SamplingMethod = 100205,
        SamplingTolerance = 100203,
        UStep = 100206,
        VStep = 100207,
    }

    public enum NurbsSampling
    {
        ParametricError = 100216,
        ObjectParametricErrorExt = 100208,
        ObjectParametricError = 100208,
        ObjectPathLengthExt = 100209,
        ObjectPathLength = 100209,
        PathLength = 100215,
        DomainDistance = 100217,
    }

    public enum NurbsTrim
    {
        Map1Trim2 = 100210,
        Map1Trim3 = 100211,
    }

    public enum QuadricCallback
    {
        Error = 100103,
    }

    public enum QuadricDrawStyle
    {
        Point = 100010,
        Line = 100011,
        Fill = 100012,
        Silhouette = 100013,
    }

    public enum QuadricNormal
    {
        Smooth = 100000,
        Flat = 100001,
        None = 100002,
    }

    public enum QuadricOrientation
    {
        Outside = 100020,
        Inside = 100021,
    }

    /// <summary>
    /// The Data variants have values of their own, while Begin and TessBegin, Vertex and
    /// TessVertex, and the other plain pairs share one value each.
    /// </summary>
    public enum TessCallback
    {
        TessBeginData = 100106,
        TessCombineData = 100111,
        TessEdgeFlagData = 100110,
        TessEndData = 100108,
        TessErrorData = 100109,
        TessVertexData = 100107,
        TessVertex = 100101,
        Begin = 100100,
        Vertex = 100101,
        End = 100102,
        Error = 100103,
        EdgeFlag = 100104,
        TessCombine = 100105,
        TessBegin = 100100,
        TessEnd = 100102,
        TessError = 100103,
        TessEdgeFlag = 100104,
    }

    public enum TessContour
    {
        Cw = 100120,
        Ccw = 100121,
        Interior = 100122,
        Exterior = 100123,
        Unknown = 100124,
    }

    /// <summary>
    /// TessError1 to TessError6 repeat the values of the named errors; TessError7 and TessError8
    /// have values of their own.
    /// </summary>
    public enum TessError
    {
        TessMissingBeginPolygon = 100151,
        TessMissingEndPolygon = 100153,
        TessMissingBeginContour = 100152,
        TessMissingEndContour = 100154,
        TessCoordTooLarge = 100155,
        TessNeedCombineCallback = 100156,
        TessError1 = 100151,
        TessError2 = 100152,
        TessError3 = 100153,
        TessError4 = 100154,
        TessError5 = 100155,
        TessError6 = 100156,
        TessError7 = 100157,
        TessError8 = 100158,
    }

    public enum TessParameter
    {
        TessWindingRule = 100140,
        TessBoundaryOnly = 100141,
        TessTolerance = 100142,
    }

    public enum TessWinding
    {
        TessWindingOdd = 100130,
        TessWindingNonzero = 100131,
        TessWindingPositive = 100132,
        TessWindingNegative = 100133,
        TessWindingAbsGeqTwo = 100134,
    }

	/// <summary>
	/// The glu32.dll entry points the controls and entities use. Quadrics draw through the GL
	/// context current on the calling thread.
	/// </summary>
	public static class GLU
	{
		/// <summary>
		/// The returned handle is the first argument to every quadric call below; a zero handle
		/// means GLU could not allocate one.
		/// </summary>
		[DllImport("glu32.dll", EntryPoint = "gluNewQuadric", ExactSpelling = true)]
		public static extern IntPtr NewQuadric();

		/// <summary>
		/// Settings stored on a quadric apply to shapes drawn with it afterwards, so call these
		/// before Cylinder, Sphere or PartialDisk.
		/// </summary>
		[DllImport("glu32.dll", EntryPoint = "gluQuadricDrawStyle", ExactSpelling = true)]
		public static extern void QuadricDrawStyle(IntPtr quad, QuadricDrawStyle draw);

		[DllImport("glu32.dll", EntryPoint = "gluQuadricNormals", ExactSpelling = true)]
		public static extern void QuadricNormal(IntPtr quad, QuadricNormal normal);

		[DllImport("glu32.dll", EntryPoint = "gluQuadricOrientation", ExactSpelling = true)]
		public static extern void QuadricOrientation(IntPtr quad, QuadricOrientation orientation);

		/// <summary>
		/// Runs along the z axis from z = 0 with baseRadius to z = height with topRadius, so a
		/// topRadius of 0 gives a cone; slices divide the circumference and stacks the height.
		/// </summary>
		[DllImport("glu32.dll", EntryPoint = "gluCylinder", ExactSpelling = true)]
		public static extern void Cylinder(IntPtr quad, double baseRadius, double topRadius, double height, int slices, int stacks);

		/// <summary>
		/// Centered at the origin; slices go around the z axis and stacks from pole to pole.
		/// </summary>
		[DllImport("glu32.dll", EntryPoint = "gluSphere", ExactSpelling = true)]
		public static extern void Sphere(IntPtr quad, double radius, int slices, int stacks);

		/// <summary>
		/// Lies in the z = 0 plane with angles in degrees; inner 0 with sweep 360 draws a full
		/// disc.
		/// </summary>
		[DllImport("glu32.dll", EntryPoint = "gluPartialDisk", ExactSpelling = true)]
		public static extern void PartialDisk(IntPtr quad, double inner, double outer, int slices, int loops, double start, double sweep);

		/// <summary>
		/// Maps object coordinates to window coordinates; returns GL_TRUE on success.
		/// </summary>
		[DllImport("glu32.dll", EntryPoint = "gluProject", ExactSpelling = true)]
		public static extern int Project(double objX, double objY, double objZ, double[] model, double[] proj, int[] view, out double winX, out double winY, out double winZ);

		/// <summary>
		/// Maps window coordinates to object coordinates; returns GL_TRUE on success.
		/// </summary>
		[DllImport("glu32.dll", EntryPoint = "gluUnProject", ExactSpelling = true)]
		public static extern int UnProject(double winX, double winY, double winZ, double[] model, double[] proj, int[] view, out double objX, out double objY, out double objZ);
	}
}
