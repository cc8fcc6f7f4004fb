namespace Dravirix.Windows.GDI
{
	/// <summary>
	/// Font weights for CreateFont (FW_NORMAL, FW_BOLD).
	/// </summary>
	public enum FontWeight : int
	{
		Normal = 400,
		Bold = 700,
	}
}
