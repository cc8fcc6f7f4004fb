namespace Dravirix.OpenGL
{

    /// <summary>
    /// Values are passed straight to the blend-equation call, so each must equal the OpenGL code
    /// for that mode; they are not ordinals and must not be renumbered.
    /// </summary>
    public enum BlendEquationMode : int
    {
        FuncAdd = 32774,
        Min = 32775,
        Max = 32776,
        /// <summary>
        /// The codes are not contiguous: 32777 is skipped here, so code must not step through the
        /// modes by adding one.
        /// </summary>
        FuncSubtract = 32778,
        FuncReverseSubtract = 32779,
    }

    /// <summary>
    /// Bits that can be set in <see cref="M:Dravirix.OpenGL.GL.Clear(System.UInt32)"/>.
    /// </summary>
    public enum ClearBufferMask : uint
    {
        /// <summary>
        /// Bit that enables writing into the depth buffer.
        /// </summary>
        DepthBufferBit = 256u,
        /// <summary>
        /// Bit mask to enable writing into the accumulation buffer.
        /// </summary>
        AccumBufferBit = 512u,
        /// <summary>
        /// Bit mask to enable writing into the stencil buffer.
        /// </summary>
        StencilBufferBit = 1024u,
        /// <summary>
        /// Bit mask to enable writing into the color buffer.
        /// </summary>
        ColorBufferBit = 16384u,
    }

    /// <summary>
    /// The six planes take consecutive codes, so plane n is ClipPlane0 plus n, for example 12288
    /// plus 3 gives ClipPlane3.
    /// </summary>
    public enum ClipPlaneName : int
    {
        /// <summary>
        /// First clipping plane.
        /// </summary>
        ClipPlane0 = 12288,
        /// <summary>
        /// Second clipping plane.
        /// </summary>
        ClipPlane1 = 12289,
        /// <summary>
        /// Third clipping plane.
        /// </summary>
        ClipPlane2 = 12290,
        /// <summary>
        /// Fourth clipping plane.
        /// </summary>
        ClipPlane3 = 12291,
        /// <summary>
        /// Fifth clipping plane.
        /// </summary>
        ClipPlane4 = 12292,
        /// <summary>
        /// Sixth clipping plane.
        /// </summary>
        ClipPlane5 = 12293,
    }

    /// <summary>
    /// Modes to be used in OpenGL Color Material.
    /// </summary>
    public enum ColorMaterialParameter : int
    {
        /// <summary>
        /// Parameter `param` that defines ambient reflection coefficient of the material.
        /// </summary>
        Ambient = 4608,
        /// <summary>
        /// Parameter `param` that defines diffuse reflection coefficient of the material.
        /// </summary>
        Diffuse = 4609,
        /// <summary>
        /// Specular reflection coefficient of the material.
        /// </summary>
        Specular = 4610,
        /// <summary>
        /// Emission parameters of the material.
        /// </summary>
        Emission = 5632,
        /// <summary>
        /// Both ambient and diffuse reflection parameters of the material.
        /// </summary>
        AmbientAndDiffuse = 5634,
    }

    /// <summary>
    /// Scale and bias take the codes right after the last colour table target, yet the two enums
    /// must not be mixed in one call.
    /// </summary>
    public enum ColorTableParameterPName : int
    {
        ColorTableScale = 32982,
        ColorTableBias = 32983,
    }

    /// <summary>
    /// Each proxy target sits three codes above its real target, for example 32976 plus 3 gives
    /// ProxyColorTable.
    /// </summary>
    public enum ColorTableTarget : int
    {
        ColorTable = 32976,
        PostConvolutionColorTable = 32977,
        PostColorMatrixColorTable = 32978,
        ProxyColorTable = 32979,
        ProxyPostConvolutionColorTable = 32980,
        ProxyPostColorMatrixColorTable = 32981,
    }
}
