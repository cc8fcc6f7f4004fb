namespace Dravirix.Windows.GDI
{
	/// <summary>
	/// Placement and size of one outline glyph, in em units, as wglUseFontOutlines fills it.
	/// </summary>
	public struct GLYPHMETRICSFLOAT
	{
		public float gmfBlackBoxX;
		public float gmfBlackBoxY;
		public POINTFLOAT gmfptGlyphOrigin;
		public float gmfCellIncX;
		public float gmfCellIncY;
	}
}
