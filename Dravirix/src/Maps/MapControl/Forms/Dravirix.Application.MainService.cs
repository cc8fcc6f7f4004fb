namespace Dravirix.Maps.MapControl.Forms
{
	using System.ComponentModel;

	using System.Windows.Forms;



	/// <summary>
	/// Represents the configuration of keyboard and mouse zoom functionality in the map view.
	/// </summary>
	public class ZoomSettings
	{
		/// <summary>
		/// Every setting below is a plain field with no validation; any value, including
		/// contradictory button and key combinations, is stored as given.
		/// </summary>
		bool myEnabledFlag;
		bool myMouseZoomEnabledFlag;
		MouseButtons myMouseZoomButton;
		Keys myMouseZoomModifierKey;
		ZoomStyleType myMouseZoomStyle;
		int myMouseZoomSpeed;
		bool myMouseWheelZoomEnabledFlag;
		Keys myMouseWheelZoomModifierKey;
		bool myMouseWheelZoomReverseDirection;
		ZoomStyleType myMouseWheelZoomStyle;
		int myMouseWheelZoomSpeed;
		bool myDoubleClickEnabledFlag;
		MouseButtons myDoubleClickZoomInMouseButton;
		MouseButtons myDoubleClickZoomOutMouseButton;
		Keys myDoubleClickZoomInModifierKey;
		Keys myDoubleClickZoomOutModifierKey;
		ZoomStyleType myDoubleClickZoomStyle;
		bool mySelectingZoomAreaEnabledFlag;
		Keys mySelectingZoomAreaModifierKey;
		MouseButtons mySelectingZoomAreaMouseButton;

		bool myKeyboardZoomEnabledFlag;
		Keys myKeyboardZoomInButton;
		Keys myKeyboardZoomInModifierKey;
		Keys myKeyboardZoomOutButton;
		Keys myKeyboardZoomOutModifierKey;

		/// <summary>
		/// Creates an instance of this class with default properties.
		/// </summary>
		public ZoomSettings()
		{
			// Defaults: wheel, double-click and area selection are on; mouse-drag and keyboard
			// zoom stay off until enabled.
			myEnabledFlag = true;

			myMouseZoomEnabledFlag = false;
			// Mouse-drag zoom is bound to Shift plus the left button, while area selection below
			// is bound to Control plus the left button, so the two gestures share a button and
			// differ only by modifier.
			myMouseZoomModifierKey = Keys.Shift;
			myMouseZoomButton = MouseButtons.Left;
			// Drag zoom sensitivity starts at 4 and wheel speed at 1; neither setter limits the
			// range, so zero or negative values are stored unchanged.
			myMouseZoomSpeed = 4;
			myMouseZoomStyle = ZoomStyleType.AtCursorLocation;

			myMouseWheelZoomEnabledFlag = true;
			myMouseWheelZoomModifierKey = Keys.None;
			myMouseWheelZoomReverseDirection = false;
			// The wheel zooms about the view centre by default, while drag and double-click zoom
			// at the cursor.
			myMouseWheelZoomStyle = ZoomStyleType.Centered;
			myMouseWheelZoomSpeed = 1;

			myDoubleClickEnabledFlag = true;
			// Double-click zooms in with the left button and out with the right, both without a
			// modifier.
			myDoubleClickZoomInMouseButton = MouseButtons.Left;
			myDoubleClickZoomOutMouseButton = MouseButtons.Right;
			myDoubleClickZoomInModifierKey = Keys.None;
			myDoubleClickZoomOutModifierKey = Keys.None;
			myDoubleClickZoomStyle = ZoomStyleType.AtCursorLocation;

			mySelectingZoomAreaEnabledFlag = true;
			// Control plus left button selects the zoom area; changing either one can make it
			// collide with the drag zoom binding above.
			mySelectingZoomAreaModifierKey = Keys.Control;
			mySelectingZoomAreaMouseButton = MouseButtons.Left;

			myKeyboardZoomEnabledFlag = false;
			// Keyboard zoom uses Shift+X to zoom in and Shift+Z to zoom out; button and modifier
			// are stored separately.
			myKeyboardZoomInButton = Keys.X;
			myKeyboardZoomInModifierKey = Keys.Shift;
			myKeyboardZoomOutButton = Keys.Z;
			myKeyboardZoomOutModifierKey = Keys.Shift;
		}

		/// <summary>
		/// Enables or disables navigation.
		/// </summary>
		public bool Enabled
		{
			// This flag is held apart from the per-gesture flags; the getters do not combine them,
			// so each gesture's own flag can read true while this one is false.
			get { return myEnabledFlag; }
			set { myEnabledFlag = value; }
		}

		/// <summary>
		/// Gets which mouse button was pressed.
		/// </summary>
		[Description("Gets which mouse button was pressed.")]
		public MouseButtons SelectingZoomAreaMouseButton
		{
			get { return mySelectingZoomAreaMouseButton; }
			set { mySelectingZoomAreaMouseButton = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating which of the modifier keys (SHIFT, CTRL, and ALT) is in a pressed state.
		/// </summary>
		[Description("Gets a value indicating which of the modifier keys (SHIFT, CTRL, and ALT) is in a pressed state.")]
		public Keys SelectingZoomAreaModifierKeys
		{
			get { return mySelectingZoomAreaModifierKey; }
			set { mySelectingZoomAreaModifierKey = value; }
		}

		/// <summary>
		/// Indicates whether the command is enabled. Born to avoid accidental rotations in 2D views.
		/// </summary>
		[Description("Indicates whether the command is enabled. Born to avoid accidental rotations in 2D views.")]
		public bool SelectingZoomAreaEnabled
		{
			get { return mySelectingZoomAreaEnabledFlag; }
			set { mySelectingZoomAreaEnabledFlag = value; }
		}

		/// <summary>
		/// Indicates whether the command is enabled. Born to avoid accidental rotations in 2D views.
		/// </summary>
		[Description("Indicates whether the command is enabled. Born to avoid accidental rotations in 2D views.")]
		public bool DoubleClickZoomEnabled
		{
			get { return myDoubleClickEnabledFlag; }
			set { myDoubleClickEnabledFlag = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating which of the modifier keys (SHIFT, CTRL, and ALT) is in a pressed state.
		/// </summary>
		[Description("Gets a value indicating which of the modifier keys (SHIFT, CTRL, and ALT) is in a pressed state.")]
		public Keys DoubleClickZoomInModifierKeys
		{
			get { return myDoubleClickZoomInModifierKey; }
			set { myDoubleClickZoomInModifierKey = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating which of the modifier keys (SHIFT, CTRL, and ALT) is in a pressed state.
		/// </summary>
		[Description("Gets a value indicating which of the modifier keys (SHIFT, CTRL, and ALT) is in a pressed state.")]
		public Keys DoubleClickZoomOutModifierKeys
		{
			get { return myDoubleClickZoomOutModifierKey; }
			set { myDoubleClickZoomOutModifierKey = value; }
		}

		/// <summary>
		/// Gets which mouse button was pressed.
		/// </summary>
		[Description("Gets which mouse button was pressed.")]
		public MouseButtons DoubleClickZoomInButton
		{
			get { return myDoubleClickZoomInMouseButton; }
			set { myDoubleClickZoomInMouseButton = value; }
		}

		/// <summary>
		/// Gets which mouse button was pressed.
		/// </summary>
		[Description("Gets which mouse button was pressed.")]
		public MouseButtons DoubleClickZoomOutButton
		{
			get { return myDoubleClickZoomOutMouseButton; }
			set { myDoubleClickZoomOutMouseButton = value; }
		}

		/// <summary>
		/// Gets or sets the mouse movement required to result in a zoom operation.
		/// </summary>
		[Description("Gets or sets the mouse movement required to result in a zoom operation.")]
		public int MouseZoomSensitivity
		{
			// The backing field is the drag zoom speed; sensitivity and speed name the same stored
			// value.
			get { return myMouseZoomSpeed; }
			set { myMouseZoomSpeed = value; }
		}

		/// <summary>
		/// Gets which mouse button was pressed.
		/// </summary>
		[Description("Gets which mouse button was pressed.")]
		public MouseButtons MouseZoomButton
		{
			get { return myMouseZoomButton; }
			set { myMouseZoomButton = value; }
		}

		/// <summary>
		/// Gets a value indicating which of the modifier keys (SHIFT, CTRL, and ALT) is in a pressed state.
		/// </summary>
		[Description("Gets a value indicating which of the modifier keys (SHIFT, CTRL, and ALT) is in a pressed state.")]
		public Keys MouseZoomModifierKeys
		{
			get { return myMouseZoomModifierKey; }
			set { myMouseZoomModifierKey = value; }
		}

		/// <summary>
		/// Indicates whether the command is enabled. Born to avoid accidental rotations in 2D views.
		/// </summary>
		[Description("Indicates whether the command is enabled. Born to avoid accidental rotations in 2D views.")]
		public bool MouseZoomEnabled
		{
			get { return myMouseZoomEnabledFlag; }
			set { myMouseZoomEnabledFlag = value; }
		}

		/// <summary>
		/// Zoom mode, affects only zoom by mouse wheel.
		/// </summary>
		[Description("Zoom mode, affects only zoom by mouse wheel.")]
		public ZoomStyleType MouseZoomStyle
		{
			// Despite its description, this holds the drag zoom style; wheel zoom reads
			// MouseWheelZoomStyle instead.
			get { return myMouseZoomStyle; }
			set { myMouseZoomStyle = value; }
		}

		/// <summary>
		/// Indicates whether the command is enabled. Born to avoid accidental rotations in 2D views.
		/// </summary>
		[Description("Indicates whether the command is enabled. Born to avoid accidental rotations in 2D views.")]
		public bool MouseWheelZoomEnabled
		{
			get { return myMouseWheelZoomEnabledFlag; }
			set { myMouseWheelZoomEnabledFlag = value; }
		}

		/// <summary>
		/// Keys.None by default, meaning the wheel zooms without any modifier held.
		/// </summary>
		public Keys MouseWheelZoomModifierKey
		{
			get { return myMouseWheelZoomModifierKey; }
			set { myMouseWheelZoomModifierKey = value; }
		}

		/// <summary>
		/// False by default; when true, the wheel's zoom direction is meant to be inverted.
		/// </summary>
		public bool MouseWheelZoomReverseDirection
		{
			get { return myMouseWheelZoomReverseDirection; }
			set { myMouseWheelZoomReverseDirection = value; }
		}

		public ZoomStyleType MouseWheelZoomStyle
		{
			get { return myMouseWheelZoomStyle; }
			set { myMouseWheelZoomStyle = value; }
		}

		/// <summary>
		/// Zoom camera speed.
		/// </summary>
		[Description("Zoom camera speed.")]
		public int MouseWheelZoomSpeed
		{
			get { return myMouseWheelZoomSpeed; }
			set { myMouseWheelZoomSpeed = value; }
		}

		public ZoomStyleType DoubleClickZoomStyle
		{
			get { return myDoubleClickZoomStyle; }
			set { myDoubleClickZoomStyle = value; }
		}

		public Keys KeyboardZoomOutButton
		{
			get { return myKeyboardZoomOutButton; }
			set { myKeyboardZoomOutButton = value; }
		}

		public Keys KeyboardZoomInButton
		{
			get { return myKeyboardZoomInButton; }
			set { myKeyboardZoomInButton = value; }
		}

		public Keys KeyboardZoomOutModifierKey
		{
			get { return myKeyboardZoomOutModifierKey; }
			set { myKeyboardZoomOutModifierKey = value; }
		}

		public Keys KeyboardZoomInModifierKey
		{
			get { return myKeyboardZoomInModifierKey; }
			set { myKeyboardZoomInModifierKey = value; }
		}

		public bool KeyboardZoomEnabled
		{
			get { return myKeyboardZoomEnabledFlag; }
			set { myKeyboardZoomEnabledFlag = value; }
		}


	}
}
