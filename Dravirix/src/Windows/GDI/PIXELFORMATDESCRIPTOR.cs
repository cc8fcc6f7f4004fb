using System.Runtime.InteropServices;

namespace Dravirix.Windows.GDI
{
	/// <summary>
	/// The Win32 pixel format descriptor (40 bytes); fields in native order.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct PIXELFORMATDESCRIPTOR
	{
		public ushort nSize;
		public ushort nVersion;
		public uint dwFlags;
		public byte iPixelType;
		public byte cColorBits;
		public byte cRedBits;
		public byte cRedShift;
		public byte cGreenBits;
		public byte cGreenShift;
		public byte cBlueBits;
		public byte cBlueShift;
		public byte cAlphaBits;
		public byte cAlphaShift;
		public byte cAccumBits;
		public byte cAccumRedBits;
		public byte cAccumGreenBits;
		public byte cAccumBlueBits;
		public byte cAccumAlphaBits;
		public byte cDepthBits;
		public byte cStencilBits;
		public byte cAuxBuffers;
		public byte iLayerType;
		public byte bReserved;
		public uint dwLayerMask;
		public uint dwVisibleMask;
		public uint dwDamageMask;

		/// <summary>
		/// A double-buffered RGBA window format for OpenGL with 32-bit colour, a 24-bit depth
		/// buffer and an 8-bit stencil buffer.
		/// </summary>
		public static PIXELFORMATDESCRIPTOR Default
		{
			get
			{
				PIXELFORMATDESCRIPTOR pfd = new PIXELFORMATDESCRIPTOR();
				pfd.nSize = 40;
				pfd.nVersion = 1;
				// PFD_DRAW_TO_WINDOW | PFD_SUPPORT_OPENGL | PFD_DOUBLEBUFFER
				pfd.dwFlags = 0x04 | 0x20 | 0x01;
				// PFD_TYPE_RGBA, PFD_MAIN_PLANE
				pfd.iPixelType = 0;
				pfd.cColorBits = 32;
				pfd.cDepthBits = 24;
				pfd.cStencilBits = 8;
				pfd.iLayerType = 0;
				return pfd;
			}
		}
	}
}
