using System;
using System.Runtime.InteropServices;

namespace Dravirix.Windows.Kernel
{
	/// <summary>
	/// The kernel32.dll entry points the GL control uses.
	/// </summary>
	public static class Kernel32
	{
		/// <summary>
		/// Loads the library into the process and returns its handle, or zero.
		/// </summary>
		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern IntPtr LoadLibrary(string lpFileName);
	}
}
