/*
 * Draws a sphere of the given radius at Location with GLUT's solid and wire spheres, filled,
 * outlined or both according to DrawStyle. Location is applied after the entity transform, so it
 * is measured in the transformed frame. The outline pass saves and restores the line width and
 * clears stippling afterwards.
 */
using System;
using System.Drawing;

using Dravirix.Math;
using Dravirix.OpenGL.Compatibility;


namespace Dravirix.OpenGL.Windows.Forms.Entities
{
	public class Sphere : Entity
	{

		private Vector3 myLocation;
		private double myRadius;
		private int mySlices;

		private Color myFillColour;
		private Color myLineColour;
		private DrawStyle myDrawStyle;
		private LineStyle myLineStyle;
		private float myLineWidth;



		/// <summary>
		/// Defaults: white fill, black solid outline one unit wide, fill only, 20 slices.
		/// </summary>
		public Sphere(Vector3 location, double radius)
		{
			myRadius = radius;
			myLocation = location;

			myFillColour = Color.White;
			myLineColour = Color.Black;
			myDrawStyle = DrawStyle.Fill;
			myLineStyle = LineStyle.Solid;
			myLineWidth = 1.0f;
			mySlices = 20;
		}


		public Sphere(Vector3 location, double radius, Color fillColour)
			: this(location, radius)
		{
			myFillColour = fillColour;
		}

		public Vector3 Location
		{
			get { return myLocation; }
			set { myLocation = value; }
		}

		public double Radius
		{
			get { return myRadius; }
			set { myRadius = value; }
		}

		public int Slices
		{
			get { return mySlices; }
			set { mySlices = value; }
		}

		public float LineWidth
		{
			get { return myLineWidth; }
			set { myLineWidth = value; }
		}

		public DrawStyle DrawStyle
		{
			get { return myDrawStyle; }
			set { myDrawStyle = value; }
		}

		public LineStyle LineStyle
		{
			get { return myLineStyle; }
			set { myLineStyle = value; }
		}

		public Color LineColour
		{
			get { return myLineColour; }
			set { myLineColour = value; }
		}

		public Color FillColour
		{
			get { return myFillColour; }
			set { myFillColour = value; }
		}

		/// <summary>
		/// Only the passes that will be drawn count: a translucent line colour is ignored while
		/// DrawStyle lacks the Line flag.
		/// </summary>
		public override bool IsTransparent
		{
			get
			{
				if ((myDrawStyle & DrawStyle.Fill) == DrawStyle.Fill)
					if (myFillColour.A < 255)
						return true;

				if ((myDrawStyle & DrawStyle.Line) == DrawStyle.Line)
					if (myLineColour.A < 255)
						return true;

				return false;
			}
		}

		protected override void DoDraw()
		{
			if (myVisibleFlag == false)
				return;

			if (myDrawStyle == DrawStyle.None)
				return;

			GL.Enable(EnableCap.Blend);
			GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
			
			// The index in the parent collection goes on the selection name stack, so the sphere
			// must already belong to a collection when drawn.
			GL.PushName((uint)myParentCollection.IndexOf(this));

			GL.PushMatrix();
			GL.MultMatrix(myTransformationMatrix.ToArray());
			GL.Translate(myLocation.X, myLocation.Y, myLocation.Z);

			// The fill is drawn before the wireframe so the lines sit on top of the solid surface.
			if ((myDrawStyle & DrawStyle.Fill) == DrawStyle.Fill)
			{
				GL.Color4(myFillColour);
				// Slices is used for both the slice and the stack count, so 20 gives a 20 by 20
				// mesh.
				Dravirix.OpenGL.Compatibility.GLUT.SolidSphere(myRadius, mySlices, mySlices);
			}
			
			if ((myDrawStyle & DrawStyle.Line) == DrawStyle.Line)
			{
				float[] orig = new float[1];

				GL.GetFloat(GetPName.LineWidth, orig);
				GL.LineWidth(myLineWidth);

				// Solid disables stippling explicitly; dotted draws one pixel in every eight,
				// dashed eight on and eight off.
				if (myLineStyle == LineStyle.Solid)
					GL.Disable(EnableCap.LineStipple);
				else if (myLineStyle == LineStyle.Dotted)
				{
					GL.LineStipple(1, 0x0101);  //0x0101 = 0000000100000001
					GL.Enable(EnableCap.LineStipple);
				}
				else if (myLineStyle == LineStyle.Dashed)
				{
					GL.LineStipple(1, 0x00FF);  //0x00FF = 0000000011111111
					GL.Enable(EnableCap.LineStipple);
				}

				GL.Color4(myLineColour);
				Dravirix.OpenGL.Compatibility.GLUT.WireSphere(myRadius, mySlices, mySlices);


				// Stippling and width are reset so the wireframe settings do not carry over to
				// later drawing.
				GL.Disable(EnableCap.LineStipple);

				GL.LineWidth(orig[0]);
			}

			GL.PopMatrix();
			GL.PopName();

			GL.Disable(EnableCap.Blend);
		}
	}
}
