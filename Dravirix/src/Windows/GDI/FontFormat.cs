namespace Dravirix.Windows.GDI
{
	/// <summary>
	/// How wglUseFontOutlines builds the glyphs (WGL_FONT_LINES, WGL_FONT_POLYGONS).
	/// </summary>
	public enum FontFormat
	{
		Lines = 0,
		Polygons = 1,
	}
}
