/*
 * Integer and float 2D points; struct layout keeps x before y.
 */
namespace Dravirix.Windows.GDI
{
	public struct POINT
	{
		public int x;
		public int y;
	}

	public struct POINTFLOAT
	{
		public float x;
		public float y;
	}
}
