// Stand-in for DevComponents.Editors DoubleInput and IntegerInput (DotNetBar's numeric entry
// boxes), written on top of the Windows Forms NumericUpDown with only the members FENRERA uses.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace DevComponents.Editors
{
	/// <summary>
	/// Settings of the free-text button of an input box.
	/// </summary>
	public class InputButtonSettings
	{
		/// <summary>
		/// The key that opens free-text entry.
		/// </summary>
		public eShortcut Shortcut { get; set; }
	}

	/// <summary>
	/// A numeric entry box; DoubleInput and IntegerInput give it its value type.
	/// </summary>
	public abstract class NumericInput : Control, ISupportInitialize
	{
		/// <summary>
		/// The box the user types into.
		/// </summary>
		protected readonly NumericUpDown myUpDown = new NumericUpDown();
		private bool myShowUpDown = true;

		protected NumericInput()
		{
			myUpDown.Dock = DockStyle.Fill;
			myUpDown.Minimum = decimal.MinValue;
			myUpDown.Maximum = decimal.MaxValue;
			myUpDown.ValueChanged += (sender, e) => ValueChanged?.Invoke(this, EventArgs.Empty);
			Controls.Add(myUpDown);
		}

		/// <summary>
		/// Raised when the value changes, from the keyboard or from code.
		/// </summary>
		public event EventHandler ValueChanged;

		/// <summary>
		/// Whether the box may be left empty.
		/// </summary>
		public bool AllowEmptyState { get; set; }

		/// <summary>
		/// The background style of the box.
		/// </summary>
		public ElementStyle BackgroundStyle { get; } = new ElementStyle();

		/// <summary>
		/// The free-text button settings.
		/// </summary>
		public InputButtonSettings ButtonFreeText { get; } = new InputButtonSettings();

		/// <summary>
		/// Whether the up/down arrows step the value; without them the arrow keys do nothing.
		/// </summary>
		public bool ShowUpDown
		{
			get { return myShowUpDown; }
			set
			{
				myShowUpDown = value;
				myUpDown.InterceptArrowKeys = value;
			}
		}

		/// <summary>
		/// Sets the value, kept inside the minimum and maximum.
		/// </summary>
		protected void SetValue(decimal value)
		{
			myUpDown.Value = Math.Max(myUpDown.Minimum, Math.Min(myUpDown.Maximum, value));
		}

		public void BeginInit()
		{
			((ISupportInitialize)myUpDown).BeginInit();
		}

		public void EndInit()
		{
			((ISupportInitialize)myUpDown).EndInit();
		}
	}

	/// <summary>
	/// A box for entering a real number.
	/// </summary>
	public class DoubleInput : NumericInput
	{
		private string myDisplayFormat;

		public DoubleInput()
		{
			myUpDown.DecimalPlaces = 2;
		}

		/// <summary>
		/// The value shown.
		/// </summary>
		public double Value
		{
			get { return (double)myUpDown.Value; }
			set { SetValue((decimal)value); }
		}

		/// <summary>
		/// The smallest value allowed.
		/// </summary>
		public double MinValue
		{
			get { return (double)myUpDown.Minimum; }
			set { myUpDown.Minimum = (decimal)value; }
		}

		/// <summary>
		/// The largest value allowed.
		/// </summary>
		public double MaxValue
		{
			get { return (double)myUpDown.Maximum; }
			set { myUpDown.Maximum = (decimal)value; }
		}

		/// <summary>
		/// The step of the up/down arrows.
		/// </summary>
		public double Increment
		{
			get { return (double)myUpDown.Increment; }
			set { myUpDown.Increment = (decimal)value; }
		}

		/// <summary>
		/// A number format such as "0.0"; its decimals set the decimals shown.
		/// </summary>
		public string DisplayFormat
		{
			get { return myDisplayFormat; }
			set
			{
				myDisplayFormat = value;
				int point = value == null ? -1 : value.IndexOf('.');
				myUpDown.DecimalPlaces = point < 0 ? 0 : value.Length - point - 1;
			}
		}
	}

	/// <summary>
	/// A box for entering a whole number.
	/// </summary>
	public class IntegerInput : NumericInput
	{
		public IntegerInput()
		{
			myUpDown.Minimum = int.MinValue;
			myUpDown.Maximum = int.MaxValue;
		}

		/// <summary>
		/// The value shown.
		/// </summary>
		public int Value
		{
			get { return (int)myUpDown.Value; }
			set { SetValue(value); }
		}

		/// <summary>
		/// The smallest value allowed.
		/// </summary>
		public int MinValue
		{
			get { return (int)myUpDown.Minimum; }
			set { myUpDown.Minimum = value; }
		}

		/// <summary>
		/// The largest value allowed.
		/// </summary>
		public int MaxValue
		{
			get { return (int)myUpDown.Maximum; }
			set { myUpDown.Maximum = value; }
		}
	}
}
