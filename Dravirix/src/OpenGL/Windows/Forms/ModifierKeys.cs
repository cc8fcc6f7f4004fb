using System.Windows.Forms;

namespace Dravirix.OpenGL.Windows.Forms
{
	/// <summary>
	/// The modifier key (None, Shift, Ctrl or Alt) that must be held for a mouse or keyboard
	/// action. It compares equal to the matching <see cref="Control.ModifierKeys"/> value.
	/// </summary>
	public struct ModifierKeys
	{
		private Keys myKeys;

		private ModifierKeys(Keys keys)
		{
			myKeys = keys;
		}

		public static readonly ModifierKeys None = new ModifierKeys(Keys.None);
		public static readonly ModifierKeys Shift = new ModifierKeys(Keys.Shift);
		public static readonly ModifierKeys Ctrl = new ModifierKeys(Keys.Control);
		public static readonly ModifierKeys Alt = new ModifierKeys(Keys.Alt);

		/// <summary>
		/// The <see cref="Keys"/> value of the modifier.
		/// </summary>
		public static implicit operator Keys(ModifierKeys modifierKeys)
		{
			return modifierKeys.myKeys;
		}

		public override string ToString()
		{
			return myKeys == Keys.Control ? "Ctrl" : myKeys.ToString();
		}
	}
}
