/*
 * Holds the pan options, an overall switch plus a mouse binding and a keyboard binding, as plain
 * properties that store whatever value they are given, with no validation or change notification.
 * The defaults pan with the middle button plus Ctrl, or with Ctrl plus the arrow keys in steps of
 * 10.
 */
using System.Windows.Forms;
using Dravirix.OpenGL.Compatibility;
using Dravirix.Math;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Dravirix.OpenGL.Windows.Forms
{
    public class PanSettings
    {
        private bool myEnabledFlag;
        private bool myMouseEnabledFlag;
        private MouseButtons myMouseButton;
        private ModifierKeys myMouseModifierKey;
        private bool myReverseMouseDirection;
        private bool myKeyboardEnabledFlag;
        private int myKeyboardStepSize;
        private ModifierKeys myKeyboardModifierKey;
        private Keys myUpKey;
        private Keys myDownKey;
        private Keys myLeftKey;
        private Keys myRightKey;

        /// <summary>
        /// The mouse default shares the middle button with RotateSettings (no modifier) and
        /// ZoomSettings (Shift); only the modifier key tells the three gestures apart, so changing
        /// one modifier to match another makes two settings describe the same combination.
        /// </summary>
        public PanSettings()
        {
            myEnabledFlag = true;

            myMouseEnabledFlag = true;
            myMouseButton = MouseButtons.Middle;
            myMouseModifierKey = ModifierKeys.Ctrl;
            myReverseMouseDirection = false;

            myKeyboardEnabledFlag = true;
            myKeyboardModifierKey = ModifierKeys.Ctrl;
            myKeyboardStepSize = 10;
            myUpKey = Keys.Up;
            myDownKey = Keys.Down;
            myLeftKey = Keys.Left;
            myRightKey = Keys.Right;
        }

        /// <summary>
        /// Overall switch; setting it leaves the mouse and keyboard flags unchanged.
        /// </summary>
        public bool Enabled
        {
            get { return myEnabledFlag; }
            set { myEnabledFlag = value; }
        }

        /// <summary>
        /// Any int is stored, including zero or negative values.
        /// </summary>
        public int KeyboardStepSize
        {
            set { myKeyboardStepSize = value; }
            get { return myKeyboardStepSize; }
        }

        public Keys UpKey
        {
            set { myUpKey = value; }
            get { return myUpKey; }
        }

        public Keys DownKey
        {
            set { myDownKey = value; }
            get { return myDownKey; }
        }

        public Keys LeftKey
        {
            set { myLeftKey = value; }
            get { return myLeftKey; }
        }

        public Keys RightKey
        {
            set { myRightKey = value; }
            get { return myRightKey; }
        }

        public ModifierKeys KeyboardModifierKey
        {
            set { myKeyboardModifierKey = value; }
            get { return myKeyboardModifierKey; }
        }

        public bool KeyboardEnabled
        {
            set { myKeyboardEnabledFlag = value; }
            get { return myKeyboardEnabledFlag; }
        }

        public bool MousePanEnabled
        {
            set { myMouseEnabledFlag = value; }
            get { return myMouseEnabledFlag; }
        }

        public MouseButtons MousePanButton
        {
            set { myMouseButton = value; }
            get { return myMouseButton; }
        }

        public ModifierKeys MousePanModifierKey
        {
            set { myMouseModifierKey = value; }
            get { return myMouseModifierKey; }
        }

        /// <summary>
        /// The Description text comes from System.ComponentModel and is what property grids show
        /// for this property.
        /// </summary>
        [Description("Reverses the direction of panning.")]
        public bool MousePanReverseDirection
        {
            set { myReverseMouseDirection = value; }
            get { return myReverseMouseDirection; }
        }
    }
}
