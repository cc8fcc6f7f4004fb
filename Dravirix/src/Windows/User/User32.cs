using System;
using System.Runtime.InteropServices;

namespace Dravirix.Windows.User
{
	/// <summary>
	/// The user32.dll entry points the GL control uses.
	/// </summary>
	public static class User32
	{
		/// <summary>
		/// Returns the device context of the window's client area.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern IntPtr GetDC(IntPtr hWnd);

		/// <summary>
		/// Releases a device context from GetDC; returns 1 when it was released.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

		/// <summary>
		/// The state of a virtual key; the high bit is set while the key is down.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern short GetKeyState(int nVirtKey);
	}
}
