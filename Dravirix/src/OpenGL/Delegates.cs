/*
 * Declares the P/Invoke entry points through which the library reaches the native OpenGL API and
 * the WGL context functions in opengl32.dll. Each method is a static extern binding with no
 * managed body: arguments go straight to the native function, enum parameters travel as their
 * underlying integral value, and pointer or IntPtr parameters hand native code raw addresses that
 * the caller must keep valid and pinned for as long as GL reads or writes them. No gl call has an
 * effect until a rendering context has been created with wglCreateContext and made current on the
 * calling thread with wglMakeCurrent, because GL state belongs to the thread's current context.
 * Many calls only work as pairs or sequences, such as glBegin/glEnd, push/pop, glGenLists before
 * glCallLists, and glSelectBuffer before glRenderMode.
 */
using System;

namespace Dravirix.OpenGL
{
    using Dravirix.Windows.GDI;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Holds the raw native signatures only; every entry binds to opengl32.dll, and all but the two
    /// wglUseFont* bindings set ExactSpelling, so the runtime looks up the export under exactly the
    /// method name instead of also probing A/W-suffixed names.
    /// </summary>
    internal static class Delegates
    {
        /// <summary>
        /// Combines the colour buffer with the accumulation buffer according to op, scaled by
        /// value; for example, an op that accumulates with value 0.25 applied over four frames
        /// builds their average.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glAccum(AccumOp op, float value);
        /// <summary>
        /// Selects the server-side texture unit that later glBindTexture, glTexEnv* and
        /// glTexParameter* calls affect; this differs from glClientActiveTexture, which picks the
        /// unit for client-side coordinate arrays.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glActiveTexture(TextureUnit texture);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glAlphaFunc(AlphaFunction func, float @ref);
        /// <summary>
        /// The return value is marshalled as a single byte (GLboolean) because of the I1 attribute;
        /// the default bool marshalling would read a four-byte BOOL. When every texture is resident
        /// the function returns true and leaves residences untouched, so only a false result makes
        /// the n-entry residences array meaningful.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern unsafe bool glAreTexturesResident(Int32 n, UInt32* textures, [Out] bool* residences);
        /// <summary>
        /// Issues vertex i from whichever client arrays are enabled, so the enabled arrays must
        /// hold at least i + 1 elements.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glArrayElement(Int32 i);
        /// <summary>
        /// Both names must come from the same context (or a sharing one); the attached shader takes
        /// part only when the program is next linked.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glAttachShader(UInt32 program, UInt32 shader);
        /// <summary>
        /// Opens a primitive; until the matching glEnd only vertex-attribute calls such as
        /// glVertex*, glColor*, glNormal* and glTexCoord* are allowed, and most other GL calls in
        /// that span raise an error.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glBegin(BeginMode mode);
        /// <summary>
        /// Only one query per target can be active at a time, and each glBeginQuery must be matched
        /// by glEndQuery on the same target before that query's result can be read.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glBeginQuery(QueryTarget target, UInt32 id);
        /// <summary>
        /// The string is marshalled to a null-terminated ANSI copy that exists only for the
        /// duration of the call; the binding takes effect at the next link of the program.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glBindAttribLocation(UInt32 program, UInt32 index, [MarshalAs(UnmanagedType.LPStr)] string name);
        /// <summary>
        /// Binding buffer 0 unbinds the target. While a buffer is bound to the array target, the
        /// IntPtr pointer arguments of glVertexPointer, glColorPointer and glVertexAttribPointer
        /// are read as byte offsets into that buffer rather than as client addresses.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glBindBuffer(BufferTarget target, UInt32 buffer);
        /// <summary>
        /// Binds to the currently active texture unit; name 0 restores the default texture for the
        /// target.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glBindTexture(TextureTarget target, UInt32 texture);
        /// <summary>
        /// Bitmap rows are ceil(w / 8) bytes, padded to the unpack alignment, so a 10-pixel-wide
        /// bitmap uses 2 bytes of data per row. After drawing, the raster position advances by
        /// (xmove, ymove), which is what lets consecutive glyphs line up.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern unsafe void glBitmap(
            Int32 w,
            Int32 h,
            float xorig,
            float yorig,
            float xmove,
            float ymove,
            Byte* bitmap);
        /// <summary>
        /// Sets the constant colour used by the constant-colour blend factors; the components are
        /// clamped to [0, 1].
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glBlendColor(float r, float g, float b, float a);
        /// <summary>
        /// Chooses how source and destination terms combine (add, subtract, min, max); the separate
        /// variant below sets colour and alpha independently.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glBlendEquation(BlendEquationMode mode);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glBlendEquationSeparate(BlendEquationMode modeRGB, BlendEquationMode modeAlpha);
        /// <summary>
        /// Factors apply only while blending is enabled; the usual straight-alpha pairing is source
        /// alpha with one-minus-source-alpha, giving result = src·a + dst·(1 − a).
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glBlendFunc(BlendingFactorSrc srcfactor, BlendingFactorDest dstfactor);
        /// <summary>
        /// Same as glBlendFunc but with independent factor pairs for RGB and for alpha.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glBlendFuncSeparate(BlendingFactorSrc srcRGB, BlendingFactorDest dstRGB, BlendingFactorSrc srcAlpha, BlendingFactorDest dstAlpha);
        /// <summary>
        /// size is a byte count carried as a pointer-sized integer; 100 vertices of three floats
        /// each need 100 × 3 × 4 = 1200 bytes. Passing IntPtr.Zero as data allocates storage
        /// without initialising it, and calling again replaces the whole store of the bound buffer.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glBufferData(BufferTarget target, IntPtr size, IntPtr data, BufferUsageHint usage);
        /// <summary>
        /// offset and size are both in bytes and must lie within the existing store, so offset +
        /// size may not exceed the size given to glBufferData.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glBufferSubData(BufferTarget target, IntPtr offset, IntPtr size, IntPtr data);
        /// <summary>
        /// Executes a display list previously compiled under that name; a name with no list does
        /// nothing.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glCallList(UInt32 list);
        /// <summary>
        /// Each element read from lists is added to the current glListBase value before execution,
        /// and the element width comes from type. With fonts built by wglUseFontBitmaps(hdc, 32,
        /// 96, base) and glListBase(base − 32), the byte for 'A' (65) calls list base + 33, which
        /// holds glyph 65.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glCallLists(Int32 n, ListNameType type, IntPtr lists);
        /// <summary>
        /// The mask combines buffer bits; each selected buffer is filled with its current clear
        /// value set by the glClear* setters below.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glClear(ClearBufferMask mask);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glClearAccum(float red, float green, float blue, float alpha);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glClearColor(float r, float g, float b, float a);
        /// <summary>
        /// The value is clamped to [0, 1], matching the depth range; 1.0 clears to the far plane.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glClearDepth(double depth);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glClearIndex(float c);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glClearStencil(Int32 s);
        /// <summary>
        /// Selects the unit whose texture-coordinate array the client-array calls affect,
        /// independent of glActiveTexture.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glClientActiveTexture(TextureUnit texture);
        /// <summary>
        /// equation points to four doubles (a, b, c, d); points where ax + by + cz + d ≥ 0 in eye
        /// space are kept, and the plane is transformed by the modelview matrix current at this
        /// call.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glClipPlane(ClipPlaneName plane, double* equation);
        /// <summary>
        /// Signed components are mapped linearly so that 127 gives 1.0 and negative values give
        /// negative intensities before clamping.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glColor3b(sbyte r, sbyte g, sbyte b);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glColor3s(Int16 r, Int16 g, Int16 b);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glColor3i(Int32 r, Int32 g, Int32 b);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glColor3f(float r, float g, float b);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glColor3d(double r, double g, double b);
        /// <summary>
        /// Unsigned bytes map to [0, 1] by dividing by 255, so 255 gives 1.0 and 51 gives 0.2.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glColor3ub(Byte r, Byte g, Byte b);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glColor3us(UInt16 r, UInt16 g, UInt16 b);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glColor3ui(UInt32 r, UInt32 g, UInt32 b);
        /// <summary>
        /// The vector forms read three consecutive elements from v for the 3-variants and four for
        /// the 4-variants, so the pointer must reach that many values of the declared type.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glColor3bv(sbyte* v);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glColor3sv(Int16* v);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glColor3iv(Int32* v);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glColor3fv(float* v);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glColor3dv(double* v);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glColor3ubv(Byte* v);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glColor3usv(UInt16* v);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glColor3uiv(UInt32* v);
        /// <summary>
        /// The fourth argument is alpha; the three-component forms leave alpha at 1.0.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glColor4b(sbyte r, sbyte g, sbyte b, sbyte a);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glColor4s(Int16 r, Int16 g, Int16 b, Int16 a);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glColor4i(Int32 r, Int32 g, Int32 b, Int32 a);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glColor4f(float r, float g, float b, float a);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glColor4d(double r, double g, double b, double a);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glColor4ub(Byte r, Byte g, Byte b, Byte a);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glColor4us(UInt16 r, UInt16 g, UInt16 b, UInt16 a);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glColor4ui(UInt32 r, UInt32 g, UInt32 b, UInt32 a);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glColor4bv(sbyte* v);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glColor4sv(Int16* v);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glColor4iv(Int32* v);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glColor4fv(float* v);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glColor4dv(double* v);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glColor4ubv(Byte* v);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glColor4usv(UInt16* v);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glColor4uiv(UInt32* v);
        /// <summary>
        /// The four flags enable or block writes to each colour channel; glClear also respects this
        /// mask.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glColorMask(bool red, bool green, bool blue, bool alpha);
        /// <summary>
        /// While colour-material tracking is enabled, the current glColor value replaces the chosen
        /// material property on the chosen faces.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glColorMaterial(MaterialFace face, ColorMaterialParameter mode);
        /// <summary>
        /// size is the number of components per vertex (3 or 4); stride 0 means tightly packed. For
        /// interleaved position (3 floats) and colour (4 floats), stride is 28 bytes and the colour
        /// pointer is offset 12. A client-memory pointer must remain pinned until the draw that
        /// reads it.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glColorPointer(Int32 size, ColorPointerType type, Int32 stride, IntPtr pointer);
        /// <summary>
        /// Replaces count entries of an existing colour table starting at index start, so start +
        /// count must not exceed the table width.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glColorSubTable(ColorTableTarget target, Int32 start, Int32 count, PixelFormat format, PixelType type, IntPtr data);
        /// <summary>
        /// width entries are read from table in the given format and type; width must be a power of
        /// two.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glColorTable(ColorTableTarget target, PixelInternalFormat internalformat, Int32 width, PixelFormat format, PixelType type, IntPtr table);
        /// <summary>
        /// params points to as many values as pname requires, typically four for scale or bias.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glColorTableParameterfv(ColorTableTarget target, ColorTableParameterPName pname, float* @params);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glColorTableParameteriv(ColorTableTarget target, ColorTableParameterPName pname, Int32* @params);
        /// <summary>
        /// Fragments pass when their depth compares true against the stored depth using func; this
        /// applies only while the depth test is enabled.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glDepthFunc(DepthFunction func);
        /// <summary>
        /// false freezes the depth buffer while the depth test still runs, which keeps transparent
        /// surfaces from hiding later ones.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glDepthMask(bool flag);
        /// <summary>
        /// Maps normalised device depth from [−1, 1] to window depth; both values are clamped to
        /// [0, 1].
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glDepthRange(double near, double far);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glDisable(EnableCap cap);
        /// <summary>
        /// Each capability stays on until glDisable turns it off or glPopAttrib restores an earlier
        /// state.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glEnable(EnableCap cap);
        /// <summary>
        /// Closes the primitive opened by glBegin; vertices left over from an incomplete primitive
        /// are discarded.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glEnd();
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glEndQuery(QueryTarget target);
        /// <summary>
        /// Evaluates the enabled one-dimensional maps over grid points i1 through i2 of the grid
        /// set by glMapGrid1*.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glEvalMesh1(MeshMode1 mode, Int32 i1, Int32 i2);
        /// <summary>
        /// Evaluates the enabled two-dimensional maps over grid points i1..i2 by j1..j2 of the grid
        /// set by glMapGrid2*; using 0..un and 0..vn covers the whole domain.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glEvalMesh2(MeshMode2 mode, Int32 i1, Int32 i2, Int32 j1, Int32 j2);
        /// <summary>
        /// Blocks until all previous commands have fully completed, unlike glFlush, which only
        /// forces them to start.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glFinish();
        /// <summary>
        /// Returns at once; commands are only guaranteed to execute in finite time.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glFlush();
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glFogf(FogParameter pname, float param);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glFogi(FogParameter pname, Int32 param);
        /// <summary>
        /// param points to as many floats as pname needs, for example four for the fog colour.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glFogfv(FogParameter pname, float* param);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glFogiv(FogParameter pname, Int32* param);
        /// <summary>
        /// Multiplies the current matrix by a perspective projection; near and far must both be
        /// positive, and a small near value reduces depth precision.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glFrustum(double left, double right, double bottom, double top, double near, double far);
        /// <summary>
        /// Writes n unused buffer names into buffers, which must have room for n values; the names
        /// gain storage only when first bound.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glGenBuffers(Int32 n, [Out] UInt32* buffers);
        /// <summary>
        /// Reserves range contiguous display-list names and returns the first; a return of 0 means
        /// no block was available or range was 0, so wglUseFontBitmaps with count 96 needs
        /// glGenLists(96) first.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern uint glGenLists(Int32 range);
        /// <summary>
        /// Writes n unused texture names into textures, which must have room for n values.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glGenTextures(Int32 n, UInt32* textures);
        /// <summary>
        /// The Get* queries write every value pname returns, so param must have room for them all,
        /// such as four for the viewport or sixteen for a matrix. SetLastError only captures the
        /// Win32 error; GL errors are kept in the GL error flag instead.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Auto)]
        internal unsafe static extern void glGetBooleanv(GetPName pname, bool* param);
        [DllImport("opengl32.dll", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Auto)]
        internal unsafe static extern void glGetDoublev(GetPName pname, double* param);
        [DllImport("opengl32.dll", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Auto)]
        internal unsafe static extern void glGetFloatv(GetPName pname, float* param);
        /// <summary>
        /// Integer form of the state query; the same room requirement applies.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Auto)]
        internal unsafe static extern void glGetIntegerv(GetPName pname, Int32* param);
        /// <summary>
        /// Returns a pointer to a static null-terminated string owned by GL, or IntPtr.Zero on
        /// error; read it with Marshal.PtrToStringAnsi and never free it. A valid result needs a
        /// current context.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Auto)]
        internal static extern IntPtr glGetString(StringName name);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glHint(HintTarget target, HintMode mode);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glInitNames();
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glLightf(LightName light, LightParameter pname, float param);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glLighti(LightName light, LightParameter pname, Int32 param);
        /// <summary>
        /// param points to four floats for vector parameters; a position with w = 0 gives a
        /// directional light, and positions are transformed by the modelview matrix current at this
        /// call.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glLightfv(LightName light, LightParameter pname, float* param);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glLightiv(LightName light, LightParameter pname, Int32* param);
        /// <summary>
        /// Each of the 16 pattern bits is repeated factor times, starting from the low bit; pattern
        /// 0x00FF with factor 2 draws 16 pixels on then 16 off. Stippling applies only while line
        /// stipple is enabled.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glLineStipple(Int32 factor, UInt16 pattern);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glLineWidth(float width);
        /// <summary>
        /// Sets the offset that glCallLists adds to every name it reads; it does not affect
        /// glCallList.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glListBase(UInt32 listbase);
        /// <summary>
        /// m points to 16 values in column-major order, so the translation sits in elements 12, 13
        /// and 14; the values replace the current matrix of the active matrix mode.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glLoadMatrixd(double* m);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glLoadMatrixf(float* m);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glLoadIdentity();
        /// <summary>
        /// points must hold the control points laid out by the strides; a 4×4 patch of
        /// three-component points uses ustride 3, uorder 4, vstride 12, vorder 4 and 48 floats. The
        /// data is copied during the call.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glMap2f(MapTarget target, float u1, float u2, Int32 ustride, Int32 uorder, float v1, float v2, Int32 vstride, Int32 vorder, float* points);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glMap2d(MapTarget target, double u1, double u2, Int32 ustride, Int32 uorder, double v1, double v2, Int32 vstride, Int32 vorder, double* points);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glMapGrid1d(int un, double u1, double u2);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glMapGrid1f(int un, float u1, float u2);
        /// <summary>
        /// Divides [u1, u2] into un steps and [v1, v2] into vn steps for glEvalMesh2; with un = 10,
        /// grid index i lies at u1 + i·(u2 − u1)/10.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glMapGrid2d(int un, double u1, double u2, int vn, double v1, double v2);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glMapGrid2f(int un, float u1, float u2, int vn, float v1, float v2);
        /// <summary>
        /// Selects which matrix stack the later matrix, push and pop calls modify.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glMatrixMode(MatrixMode mode);
        /// <summary>
        /// Post-multiplies the current matrix (C = C·M), so the transform issued last applies first
        /// to vertices; glTranslatef followed by glRotatef rotates vertices and then moves them. m
        /// is 16 column-major values.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glMultMatrixd(double* m);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glMultMatrixf(float* m);
        /// <summary>
        /// Signed-byte components map to [−1, 1]; normals are not rescaled to unit length unless
        /// normalising is enabled.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glNormal3b(sbyte x, sbyte y, sbyte z);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glNormal3s(Int16 x, Int16 y, Int16 z);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glNormal3i(Int32 x, Int32 y, Int32 z);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glNormal3f(float x, float y, float z);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glNormal3d(double x, double y, double z);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glNormal3bv(sbyte* v);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glNormal3sv(Int16* v);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glNormal3iv(Int32* v);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glNormal3fv(float* v);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glNormal3dv(double* v);
        /// <summary>
        /// Multiplies the current matrix by a parallel projection that maps the given box to the
        /// [−1, 1] cube.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glOrtho(double left, double right, double bottom, double top, double near, double far);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glPolygonMode(MaterialFace face, PolygonMode mode);
        /// <summary>
        /// Saves the state groups selected by mask; every push must be matched by glPopAttrib, and
        /// pushing past the stack depth raises an overflow error.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glPushAttrib(AttribMask mask);
        /// <summary>
        /// Duplicates the top of the active matrix stack; each push needs a matching glPopMatrix on
        /// the same stack.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glPushMatrix();
        /// <summary>
        /// Pushes a name onto the name stack used in selection mode; hit records list the stack
        /// contents at the time a primitive hits.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glPushName(UInt32 name);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glPointSize(float size);
        /// <summary>
        /// Reads a 32×32 bit mask, which is 128 bytes, used while polygon stipple is enabled.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glPolygonStipple(Byte* pattern);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glPopAttrib();
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glPopMatrix();
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glPopName();
        /// <summary>
        /// Writes w × h pixels starting at the lower-left corner (x, y) into data; an RGBA
        /// unsigned-byte read of 640×480 needs 640 × 480 × 4 = 1,228,800 bytes, with rows padded to
        /// the pack alignment.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glReadPixels(Int32 x, Int32 y, Int32 w, Int32 h, PixelFormat format, PixelType type, IntPtr data);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glRectd(double x1, double y1, double x2, double y2);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glRectf(float x1, float y1, float x2, float y2);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glRecti(Int32 x1, Int32 y1, Int32 x2, Int32 y2);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glRects(Int16 x1, Int16 y1, Int16 x2, Int16 y2);
        /// <summary>
        /// Each pointer addresses two values, one corner each, drawn as a rectangle in the z = 0
        /// plane.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glRectdv(double* x, double* y);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glRectfv(float* x, float* y);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glRectiv(Int32* x, Int32* y);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glRectsv(Int16* x, Int16* y);
        /// <summary>
        /// Switches between render, selection and feedback modes; leaving selection mode returns
        /// the number of hit records written, with a negative value meaning the buffer overflowed.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern int glRenderMode(RenderingMode mode);
        /// <summary>
        /// angle is in degrees, about the axis (x, y, z), applied like glMultMatrix.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glRotated(double angle, double x, double y, double z);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glRotatef(float angle, float x, float y, float z);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glScaled(double x, double y, double z);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glScalef(float x, float y, float z);
        /// <summary>
        /// Limits drawing and clearing to the given window rectangle, measured from the lower-left
        /// corner, only while the scissor test is enabled.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glScissor(Int32 x, Int32 y, Int32 width, Int32 height);
        /// <summary>
        /// GL keeps this address and writes hit records into it until glRenderMode leaves selection
        /// mode, so the memory must stay pinned for that whole span, not just for this call; size
        /// counts UInt32 entries.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glSelectBuffer(Int32 size, UInt32* buffer);
        /// <summary>
        /// With flat shading a primitive takes the colour of one vertex instead of interpolating
        /// across vertices.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glShadeModel(ShadingModel mode);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glTexCoord2s(Int16 s, Int16 t);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glTexCoord2i(Int32 s, Int32 t);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glTexCoord2f(float s, float t);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glTexCoord2d(double s, double t);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glTexCoord2sv(Int16* v);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glTexCoord2iv(Int32* v);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glTexCoord2fv(float* v);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glTexCoord2dv(double* v);
        /// <summary>
        /// Sets texture-environment state for the active texture unit, such as how the texel
        /// combines with the fragment colour.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glTexEnvf(TextureEnvTarget target, TextureEnvParameter pname, float param);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glTexEnvfv(TextureEnvTarget target, TextureEnvParameter pname, float* @params);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glTexEnvi(TextureEnvTarget target, TextureEnvParameter pname, int param);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glTexEnviv(TextureEnvTarget target, TextureEnvParameter pname, int* @params);
        /// <summary>
        /// data holds width × height pixels in format and type, read with the unpack alignment; a
        /// 256×256 RGBA unsigned-byte image is 262,144 bytes. IntPtr.Zero allocates the level
        /// without filling it. The image goes to the texture bound to target on the active unit.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glTexImage2D(TextureTarget target, Int32 level, PixelInternalFormat internalformat, Int32 width, Int32 height, Int32 border, PixelFormat format, PixelType type, IntPtr data);
        /// <summary>
        /// Texture parameters such as filtering and wrapping apply to the texture bound to target
        /// on the active unit.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glTexParameterf(TextureTarget target, TextureParameterName pname, float param);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glTexParameteri(TextureTarget target, TextureParameterName pname, int param);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glTexParameterfv(TextureTarget target, TextureParameterName pname, float* param);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glTexParameteriv(TextureTarget target, TextureParameterName pname, Int32* param);
        /// <summary>
        /// Applies a translation like glMultMatrix, so it affects vertices issued after it.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glTranslated(double x, double y, double z);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glTranslatef(float x, float y, float z);
        /// <summary>
        /// Uniform setters write to the program currently installed by glUseProgram; location −1 is
        /// ignored without error.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glUniform1f(int location, float v0);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glUniform2f(int location, float v0, float v1);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glUniform3f(int location, float v0, float v1, float v2);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glUniform4f(int location, float v0, float v1, float v2, float v3);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glUniform1i(int location, int v0);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glUniform2i(int location, int v0, int v1);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glUniform3i(int location, int v0, int v1, int v2);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glUniform4i(int location, int v0, int v1, int v2, int v3);
        /// <summary>
        /// count is the number of vectors, not floats, so glUniform3fv with count 2 reads six
        /// floats.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glUniform1fv(int location, int count, float* value);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glUniform2fv(int location, int count, float* value);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glUniform3fv(int location, int count, float* value);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glUniform4fv(int location, int count, float* value);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glUniform1iv(int location, int count, int* value);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glUniform2iv(int location, int count, int* value);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glUniform3iv(int location, int count, int* value);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glUniform4iv(int location, int count, int* value);
        /// <summary>
        /// Each matrix is read column-major unless transpose is true; count matrices of 2×2 read
        /// 4·count floats.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glUniformMatrix2fv(int location, int count, bool transpose, float* value);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glUniformMatrix3fv(int location, int count, bool transpose, float* value);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glUniformMatrix4fv(int location, int count, bool transpose, float* value);
        /// <summary>
        /// Non-square forms name columns then rows: 2x3 is two columns of three rows, six floats
        /// per matrix.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glUniformMatrix2x3fv(int location, int count, bool transpose, float* value);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glUniformMatrix3x2fv(int location, int count, bool transpose, float* value);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glUniformMatrix2x4fv(int location, int count, bool transpose, float* value);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glUniformMatrix4x2fv(int location, int count, bool transpose, float* value);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glUniformMatrix3x4fv(int location, int count, bool transpose, float* value);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glUniformMatrix4x3fv(int location, int count, bool transpose, float* value);
        /// <summary>
        /// A false return means the mapped store became corrupt while mapped, and its contents must
        /// be uploaded again.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool glUnmapBuffer(BufferTarget target);
        /// <summary>
        /// Installs the program for later draws and uniform calls; 0 removes any installed program.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glUseProgram(uint program);
        /// <summary>
        /// The outcome is recorded in the program's validate status rather than returned.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glValidateProgram(uint program);
        /// <summary>
        /// Two-component vertices get z = 0 and w = 1.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glVertex2d(double x, double y);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glVertex2f(float x, float y);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glVertex2i(Int32 x, Int32 y);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glVertex2s(Int16 x, Int16 y);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glVertex2dv(double* v);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glVertex2fv(float* v);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glVertex2iv(Int32* v);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glVertex2sv(Int16* v);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glVertex3d(double x, double y, double z);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glVertex3f(float x, float y, float z);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glVertex3i(Int32 x, Int32 y, Int32 z);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glVertex3s(Int16 x, Int16 y, Int16 z);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glVertex3dv(double* v);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glVertex3fv(float* v);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glVertex3iv(Int32* v);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glVertex3sv(Int16* v);
        /// <summary>
        /// w is the homogeneous divisor, so (2, 4, 0, 2) ends up at the same point as (1, 2, 0).
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glVertex4d(double x, double y, double z, double w);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glVertex4f(float x, float y, float z, float w);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glVertex4i(Int32 x, Int32 y, Int32 z, Int32 w);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glVertex4s(Int16 x, Int16 y, Int16 z, Int16 w);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glVertex4dv(double* v);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glVertex4fv(float* v);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glVertex4iv(Int32* v);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glVertex4sv(Int16* v);
        /// <summary>
        /// Sets a generic attribute's current value, used when that attribute's array is disabled;
        /// missing components default to 0 for y and z and 1 for w.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glVertexAttrib1f(uint index, float x);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glVertexAttrib1s(uint index, Int16 x);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glVertexAttrib1d(uint index, double x);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glVertexAttrib1fv(uint index, float* x);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glVertexAttrib1sv(uint index, Int16* x);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glVertexAttrib1dv(uint index, double* x);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glVertexAttrib2f(uint index, float x, float y);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glVertexAttrib2s(uint index, Int16 x, Int16 y);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glVertexAttrib2d(uint index, double x, double y);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glVertexAttrib2fv(uint index, float* x);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glVertexAttrib2sv(uint index, Int16* x);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glVertexAttrib2dv(uint index, double* x);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glVertexAttrib3f(uint index, float x, float y, float z);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glVertexAttrib3s(uint index, Int16 x, Int16 y, Int16 z);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glVertexAttrib3d(uint index, double x, double y, double z);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glVertexAttrib3fv(uint index, float* x);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glVertexAttrib3sv(uint index, Int16* x);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glVertexAttrib3dv(uint index, double* x);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glVertexAttrib4f(uint index, float x, float y, float z, float w);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glVertexAttrib4s(uint index, Int16 x, Int16 y, Int16 z, Int16 w);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glVertexAttrib4d(uint index, double x, double y, double z, double w);
        /// <summary>
        /// The N forms normalise integers, so unsigned byte 255 becomes 1.0 and 0 becomes 0.0.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glVertexAttrib4Nub(uint index, byte x, byte y, byte z, byte w);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glVertexAttrib4fv(uint index, float* x);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glVertexAttrib4sv(uint index, Int16* x);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glVertexAttrib4dv(uint index, double* x);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glVertexAttrib4iv(uint index, Int32* x);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glVertexAttrib4bv(uint index, sbyte* x);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glVertexAttrib4ubv(uint index, byte* x);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glVertexAttrib4usv(uint index, UInt16* x);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glVertexAttrib4uiv(uint index, UInt32* x);
        /// <summary>
        /// Normalised signed forms map the largest positive value to 1.0; the pointer must reach
        /// four elements.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glVertexAttrib4Nbv(uint index, sbyte* x);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glVertexAttrib4Nsv(uint index, Int16* x);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glVertexAttrib4Niv(uint index, Int32* x);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glVertexAttrib4Nubv(uint index, byte* x);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glVertexAttrib4Nusv(uint index, UInt16* x);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glVertexAttrib4Nuiv(uint index, UInt32* x);
        /// <summary>
        /// With a buffer bound to the array target, pointer is a byte offset into it; otherwise it
        /// is a client address that must stay pinned until drawing reads it. normalized maps
        /// integer types into [0, 1] or [−1, 1].
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glVertexAttribPointer(uint index, int size, VertexAttribPointerType type, bool normalized, int stride, IntPtr pointer);
        /// <summary>
        /// size is components per vertex (2, 3 or 4); stride 0 means tightly packed, and pointer
        /// follows the same offset-or-address rule as the other array pointers.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glVertexPointer(Int32 size, VertexPointerType type, Int32 stride, IntPtr pointer);
        /// <summary>
        /// Maps normalised device coordinates to window pixels; with x = 0, width = 800, NDC x = 0
        /// lands at pixel 400.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glViewport(Int32 x, Int32 y, Int32 width, Int32 height);
        /// <summary>
        /// Sets the raster position directly in window coordinates, bypassing the matrices, which
        /// positions glBitmap output and bitmap-font display lists.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glWindowPos2s(Int16 x, Int16 y);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glWindowPos2i(Int32 x, Int32 y);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glWindowPos2f(float x, float y);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glWindowPos2d(double x, double y);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glWindowPos3s(Int16 x, Int16 y, Int16 z);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glWindowPos3i(Int32 x, Int32 y, Int32 z);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glWindowPos3f(float x, float y, float z);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal static extern void glWindowPos3d(double x, double y, double z);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glWindowPos2sv(Int16* v);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glWindowPos2iv(Int32* v);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glWindowPos2fv(float* v);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glWindowPos2dv(double* v);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glWindowPos3sv(Int16* v);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glWindowPos3iv(Int32* v);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glWindowPos3fv(float* v);
        [DllImport("opengl32.dll", ExactSpelling = true)]
        internal unsafe static extern void glWindowPos3dv(double* v);

        /// <summary>
        /// The device context needs its pixel format set before this call; IntPtr.Zero means
        /// failure, with the cause available from Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Auto)]
        internal static extern IntPtr wglCreateContext(IntPtr hDC);
        /// <summary>
        /// Deleting a context that is current on the calling thread first makes it not current.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true, SetLastError = true)]
        internal static extern bool wglDeleteContext(IntPtr hglrc);
        /// <summary>
        /// Returns the calling thread's current context, or IntPtr.Zero if none.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true, SetLastError = true)]
        internal static extern IntPtr wglGetCurrentContext();
        /// <summary>
        /// Returns the device context tied to the current context, or IntPtr.Zero if none is
        /// current.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true, SetLastError = true)]
        internal static extern IntPtr wglGetCurrentDC();
        /// <summary>
        /// Makes hglrc current on this thread, and all later gl calls on this thread go to it;
        /// passing IntPtr.Zero for hglrc releases the current context.
        /// </summary>
        [DllImport("opengl32.dll", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Auto)]
        internal static extern bool wglMakeCurrent(IntPtr hDC, IntPtr hglrc);
        /// <summary>
        /// Builds count bitmap display lists from the font selected into hDC, one per glyph from
        /// first onward, stored at listBase onward, so those list names should be reserved
        /// beforehand.
        /// </summary>
        [DllImport("opengl32.dll")]
        internal static extern bool wglUseFontBitmaps(IntPtr hDC, [MarshalAs(UnmanagedType.U4)] uint first, [MarshalAs(UnmanagedType.U4)] uint count, [MarshalAs(UnmanagedType.U4)] uint listBase);
        /// <summary>
        /// Builds count outline-glyph display lists starting at listBase; extrusion gives depth
        /// along negative z, deviation bounds the curve error, and lpgmf receives one metrics entry
        /// per glyph, so it needs at least count elements.
        /// </summary>
        [DllImport("opengl32.dll")]
        internal static extern bool wglUseFontOutlines(IntPtr hDC, [MarshalAs(UnmanagedType.U4)] uint first, [MarshalAs(UnmanagedType.U4)] uint count, [MarshalAs(UnmanagedType.U4)] uint listBase,
            [MarshalAs(UnmanagedType.R4)] float deviation, [MarshalAs(UnmanagedType.R4)] float extrusion, [MarshalAs(UnmanagedType.I4)] FontFormat format, [Out] GLYPHMETRICSFLOAT[] lpgmf);
    }
}
