/*
 * Holds zoom options for three independent inputs, mouse drag, mouse wheel and keyboard, each with
 * its own enable flag, modifier key and speed, while drag and wheel also carry a reverse-direction
 * flag and a zoom style. An overall Enabled switch sits beside them; setting it leaves the
 * per-input flags unchanged. Every property stores its value as given, with no validation.
 */
using System.Windows.Forms;
using Dravirix.OpenGL.Compatibility;
using Dravirix.Math;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Drawing.Design;

namespace Dravirix.OpenGL.Windows.Forms
{
    public class ZoomSettings
    {
        /// <summary>
        /// Overall switch, separate from the three per-input flags below.
        /// </summary>
        private bool myEnabledFlag;

        private bool myMouseZoomEnabledFlag;
        private MouseButtons myMouseZoomButton;
        private ModifierKeys myMouseZoomModifierKey;
        private bool myMouseZoomReverseDirection;
        private ZoomStyleType myMouseZoomStyle;
        private double myMouseZoomSpeed;

        /// <summary>
        /// The wheel group has no button field, unlike the drag group above.
        /// </summary>
        private bool myMouseWheelZoomEnabledFlag;
        private ModifierKeys myMouseWheelZoomModifierKey;
        private bool myMouseWheelZoomReverseDirection;
        private ZoomStyleType myMouseWheelZoomStyle;
        private double myMouseWheelZoomSpeed;

        /// <summary>
        /// Keyboard zoom uses a separate key and modifier for each direction instead of a reverse
        /// flag.
        /// </summary>
        private bool myKeyboardZoomEnabledFlag;
        private Keys myKeyboardZoomInButton;
        private ModifierKeys myKeyboardZoomInModifierKey;
        private Keys myKeyboardZoomOutButton;
        private ModifierKeys myKeyboardZoomOutModifierKey;
        private double myKeyboardZoomSpeed;

        /// <summary>
        /// Drag zoom defaults to the middle button with Shift, the same button rotation and pan use
        /// with no modifier and Ctrl. The wheel zooms with no modifier. Keyboard zoom is Shift+X in
        /// and Shift+Z out. All three speeds start at 10 and both styles at Centered.
        /// </summary>
        public ZoomSettings()
        {
            myEnabledFlag = true;

            myMouseZoomEnabledFlag = true;
            myMouseZoomButton = MouseButtons.Middle;
            myMouseZoomModifierKey = ModifierKeys.Shift;
            myMouseZoomReverseDirection = false;
            myMouseZoomStyle = ZoomStyleType.Centered;

            myMouseZoomSpeed = 10;

            myMouseWheelZoomEnabledFlag = true;
            myMouseWheelZoomModifierKey = ModifierKeys.None;
            myMouseWheelZoomReverseDirection = false;
            myMouseWheelZoomStyle = ZoomStyleType.Centered;
            myMouseWheelZoomSpeed = 10;

            myKeyboardZoomEnabledFlag = true;
            myKeyboardZoomInButton = Keys.X;
            myKeyboardZoomInModifierKey = ModifierKeys.Shift;
            myKeyboardZoomOutButton = Keys.Z;
            myKeyboardZoomOutModifierKey = ModifierKeys.Shift;
            myKeyboardZoomSpeed = 10;
        }

        public bool Enabled
        {
            get { return myEnabledFlag; }
            set { myEnabledFlag = value; }
        }

        /// <summary>
        /// The out key and in key are not checked against each other; setting them equal makes one
        /// key describe both directions.
        /// </summary>
        public Keys KeyboardZoomOutButton
        {
            get { return myKeyboardZoomOutButton; }
            set { myKeyboardZoomOutButton = value; }
        }

        public Keys KeyboardZoomInButton
        {
            set { myKeyboardZoomInButton = value; }
            get { return myKeyboardZoomInButton; }
        }

        public double KeyboardZoomSpeed
        {
            set { myKeyboardZoomSpeed = value; }
            get { return myKeyboardZoomSpeed; }
        }

        public ModifierKeys KeyboardZoomOutModifierKey
        {
            get { return myKeyboardZoomOutModifierKey; }
            set { myKeyboardZoomOutModifierKey = value; }
        }

        public ModifierKeys KeyboardZoomInModifierKey
        {
            set { myKeyboardZoomInModifierKey = value; }
            get { return myKeyboardZoomInModifierKey; }
        }

        public bool KeyboardZoomEnabled
        {
            set { myKeyboardZoomEnabledFlag = value; }
            get { return myKeyboardZoomEnabledFlag; }
        }

        public bool MouseWheelZoomEnabled
        {
            set { myMouseWheelZoomEnabledFlag = value; }
            get { return myMouseWheelZoomEnabledFlag; }
        }

        public ModifierKeys MouseWheelZoomModifierKey
        {
            set { myMouseWheelZoomModifierKey = value; }
            get { return myMouseWheelZoomModifierKey; }
        }

        public bool MouseWheelZoomReverseDirection
        {
            set { myMouseWheelZoomReverseDirection = value; }
            get { return myMouseWheelZoomReverseDirection; }
        }

        public ZoomStyleType MouseWheelZoomStyle
        {
            set { myMouseWheelZoomStyle = value; }
            get { return myMouseWheelZoomStyle; }
        }

        /// <summary>
        /// Both speed properties carry the same Description wording, so the property-grid text
        /// alone does not tell wheel speed from drag speed.
        /// </summary>
        [Description("Zoom camera speed.")]
        public double MouseWheelZoomSpeed
        {
            set { myMouseWheelZoomSpeed = value; }
            get { return myMouseWheelZoomSpeed; }
        }

        public bool MouseZoomEnabled
        {
            set { myMouseZoomEnabledFlag = value; }
            get { return myMouseZoomEnabledFlag; }
        }

        public MouseButtons MouseZoomButton
        {
            set { myMouseZoomButton = value; }
            get { return myMouseZoomButton; }
        }

        public ModifierKeys MouseZoomModifierKey
        {
            set { myMouseZoomModifierKey = value; }
            get { return myMouseZoomModifierKey; }
        }

        /// <summary>
        /// Reverse flags exist only for drag and wheel zoom; keyboard direction comes from the
        /// choice of key.
        /// </summary>
        public bool MouseZoomReverseDirection
        {
            set { myMouseZoomReverseDirection = value; }
            get { return myMouseZoomReverseDirection; }
        }

        public ZoomStyleType MouseZoomStyle
        {
            set { myMouseZoomStyle = value; }
            get { return myMouseZoomStyle; }
        }

        [Description("Zoom camera speed.")]
        public double MouseZoomSpeed
        {
            set { myMouseZoomSpeed = value; }
            get { return myMouseZoomSpeed; }
        }
    }
}
