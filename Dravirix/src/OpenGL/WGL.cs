/*
 * Thin static wrappers that pass their arguments to the wgl function pointers held in Delegates
 * and return the results unchanged, with no checking or caching here.
 */
using System;
using Dravirix.Drawing;
using Dravirix.Windows.GDI;
using System.Runtime.InteropServices;

namespace Dravirix.OpenGL
{
    public class WGL
    {
        /// <summary>
        /// The returned rendering-context handle is bound with MakeCurrent and released with
        /// DeleteContext.
        /// </summary>
        public static IntPtr CreateContext(IntPtr deviceContext)
        {
            return Delegates.wglCreateContext(deviceContext);
        }

        public static bool DeleteContext(IntPtr renderingContext)
        {
            return Delegates.wglDeleteContext(renderingContext);
        }

        public static IntPtr GetCurrentContext()
        {
            return Delegates.wglGetCurrentContext();
        }

        public static IntPtr GetCurrentDC()
        {
            return Delegates.wglGetCurrentDC();
        }

        /// <summary>
        /// Binds the rendering context to the calling thread so that later GL calls on that thread
        /// draw through it.
        /// </summary>
        public static bool MakeCurrent(IntPtr deviceContext, IntPtr renderingContext)
        {
            return Delegates.wglMakeCurrent(deviceContext, renderingContext);
        }


        public static bool UseFontBitmaps(IntPtr deviceContext, uint first, uint count, uint listBase)
        {
            return Delegates.wglUseFontBitmaps(deviceContext, first, count, listBase);
        }

        /// <summary>
        /// The caller sizes lpgmf for one entry per glyph in the range, as OutlineTextWriter does
        /// with 256.
        /// </summary>
        public static bool UseFontOutlines(IntPtr deviceContext, [MarshalAs(UnmanagedType.U4)] uint first, [MarshalAs(UnmanagedType.U4)] uint count, [MarshalAs(UnmanagedType.U4)] uint listBase, [MarshalAs(UnmanagedType.R4)] float deviation, [MarshalAs(UnmanagedType.R4)] float extrusion, [MarshalAs(UnmanagedType.I4)] FontFormat format, [Out] GLYPHMETRICSFLOAT[] lpgmf)
        {
            return Delegates.wglUseFontOutlines(deviceContext, first, count, listBase, deviation, extrusion, format, lpgmf);
        }
    }
}
