/*
 * Mirrors the GDI 2x2 transform matrix whose four entries are 16.16 fixed-point numbers, each a
 * FIXED with the fraction before the integer part.
 */
using System.Runtime.InteropServices;

namespace Dravirix.Windows.GDI
{
	/// <summary>
	/// A value of 1.0 is fract 0 with Value 1.
	/// </summary>
	public struct FIXED
	{
		public short fract;
		public short Value;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public struct MAT2
	{
		[MarshalAs(UnmanagedType.Struct)]
		public FIXED em11;
		[MarshalAs(UnmanagedType.Struct)]
		public FIXED em12;
		[MarshalAs(UnmanagedType.Struct)]
		public FIXED em21;
		[MarshalAs(UnmanagedType.Struct)]
		public FIXED em22;
	}
}
