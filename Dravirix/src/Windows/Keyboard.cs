using System.Windows.Forms;
using Dravirix.Windows.User;

namespace Dravirix.Windows
{
	/// <summary>
	/// Reads the keyboard state.
	/// </summary>
	public static class Keyboard
	{
		/// <summary>
		/// Whether the key is held down now.
		/// </summary>
		public static bool IsKeyDown(Keys key)
		{
			return (User32.GetKeyState((int)key) & 0x8000) != 0;
		}
	}
}
