// Stand-in for DevComponents.DotNetBar's docking, item and style types (DotNetBarManager, DockSite,
// Bar, PanelDockContainer, DockContainerItem, ButtonItem, ElementStyle, LabelX), written as plain
// Windows Forms containers with only the members FENRERA uses.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
	/// <summary>
	/// The corner shape of a styled element.
	/// </summary>
	public enum eCornerType
	{
		Square
	}

	/// <summary>
	/// Keyboard shortcuts.
	/// </summary>
	public enum eShortcut
	{
		F2
	}

	/// <summary>
	/// A colour that can be changed in place.
	/// </summary>
	public class ColorEx
	{
		/// <summary>
		/// The colour; Color.Empty means unset.
		/// </summary>
		public Color Color { get; set; }
	}

	/// <summary>
	/// The look of an element: style class, corners and background colour.
	/// </summary>
	public class ElementStyle
	{
		/// <summary>
		/// The name of the style class.
		/// </summary>
		public string Class { get; set; }

		/// <summary>
		/// The corner shape.
		/// </summary>
		public eCornerType CornerType { get; set; }

		/// <summary>
		/// The background colour.
		/// </summary>
		public ColorEx BackColor1 { get; } = new ColorEx();
	}

	/// <summary>
	/// Keeps the docking bars of a form; here the bars are docked panels and need no manager.
	/// </summary>
	public class DotNetBarManager : Component
	{
	}

	/// <summary>
	/// A form edge that holds bars.
	/// </summary>
	public class DockSite : Panel
	{
	}

	/// <summary>
	/// A captioned container (a docked bar).
	/// </summary>
	public class Bar : Panel
	{
		private const int CaptionHeight = 20;

		public Bar()
		{
			SetStyle(ControlStyles.ResizeRedraw, true);
			Padding = new Padding(0, CaptionHeight, 0, 0);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle caption = new Rectangle(0, 0, Width, CaptionHeight);
			e.Graphics.FillRectangle(SystemBrushes.ControlDark, caption);
			TextRenderer.DrawText(e.Graphics, Text, Font, caption, Color.White, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
		}
	}

	/// <summary>
	/// The panel inside a bar; its Style.BackColor1 colours the background.
	/// </summary>
	public class PanelDockContainer : Panel
	{
		/// <summary>
		/// The style of the panel.
		/// </summary>
		public ElementStyle Style { get; } = new ElementStyle();

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			if (Style.BackColor1.Color.IsEmpty)
			{
				base.OnPaintBackground(e);
			}
			else
			{
				using (Brush brush = new SolidBrush(Style.BackColor1.Color))
				{
					e.Graphics.FillRectangle(brush, ClientRectangle);
				}
			}
		}
	}

	/// <summary>
	/// A bar item.
	/// </summary>
	public class BaseItem : Component
	{
	}

	/// <summary>
	/// A bar item that holds a PanelDockContainer.
	/// </summary>
	public class DockContainerItem : BaseItem
	{
	}

	/// <summary>
	/// A button bar item.
	/// </summary>
	public class ButtonItem : BaseItem
	{
	}

	/// <summary>
	/// A label with a background style and paddings.
	/// </summary>
	public class LabelX : Label
	{
		/// <summary>
		/// The background style.
		/// </summary>
		public ElementStyle BackgroundStyle { get; } = new ElementStyle();

		/// <summary>
		/// The space under the text.
		/// </summary>
		public int PaddingBottom
		{
			get { return Padding.Bottom; }
			set { Padding = new Padding(Padding.Left, Padding.Top, Padding.Right, value); }
		}

		/// <summary>
		/// The space left of the text.
		/// </summary>
		public int PaddingLeft
		{
			get { return Padding.Left; }
			set { Padding = new Padding(value, Padding.Top, Padding.Right, Padding.Bottom); }
		}

		/// <summary>
		/// The space over the text.
		/// </summary>
		public int PaddingTop
		{
			get { return Padding.Top; }
			set { Padding = new Padding(Padding.Left, value, Padding.Right, Padding.Bottom); }
		}

		/// <summary>
		/// Draws the text left of centre across the whole height: Mono's label draws nothing when a
		/// line is taller than the room its padding leaves (FormUserSoil's heading).
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(Padding.Left, 0, ClientSize.Width - Padding.Horizontal, ClientSize.Height), ForeColor, TextFormatFlags.VerticalCenter);
		}
	}
}
