using System;
using System.Runtime.InteropServices;

namespace Dravirix.Windows.GDI
{
	/// <summary>
	/// The gdi32.dll entry points the GL control and the text writers use.
	/// </summary>
	public static class GDI32
	{
		/// <summary>
		/// Creates a logical font; a negative height asks for that character height.
		/// </summary>
		[DllImport("gdi32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr CreateFont(int nHeight, int nWidth, int nEscapement, int nOrientation, FontWeight fnWeight, uint fdwItalic, uint fdwUnderline, uint fdwStrikeOut,
			CharacterSet fdwCharSet, OutputPrecision fdwOutputPrecision, ClipPrecision fdwClipPrecision, OutputQuality fdwQuality, FontPitchAndFamily fdwPitchAndFamily, string lpszFace);

		/// <summary>
		/// Selects the object into the device context and returns the object it replaces.
		/// </summary>
		[DllImport("gdi32.dll")]
		public static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

		/// <summary>
		/// Presents the back buffer of the device context's window.
		/// </summary>
		[DllImport("gdi32.dll", SetLastError = true)]
		public static extern bool SwapBuffers(IntPtr hdc);

		/// <summary>
		/// Returns the index of the pixel format closest to the descriptor, or 0 if none fits.
		/// </summary>
		[DllImport("gdi32.dll", SetLastError = true)]
		public static extern int ChoosePixelFormat(IntPtr hdc, ref PIXELFORMATDESCRIPTOR ppfd);

		/// <summary>
		/// Sets the pixel format of the device context's window; it can be set only once.
		/// </summary>
		[DllImport("gdi32.dll", SetLastError = true)]
		public static extern bool SetPixelFormat(IntPtr hdc, int iPixelFormat, ref PIXELFORMATDESCRIPTOR ppfd);
	}
}
