/*
 * Holds rotation options as stored properties: an overall switch, a mouse-drag binding with a
 * rotation centre mode, centre point and speed, and a keyboard binding. Nothing is validated or
 * cross-checked, so a value set here is kept as given until replaced.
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
    public class RotateSettings
    {
        private bool myEnabledFlag;

        private bool myMouseRotateEnabledFlag;
        private MouseButtons myMouseRotateButton;
        private ModifierKeys myMouseRotateModifierKey;
        private RotationCenterType myMouseRotationCentreType;
        private Vector3 myMouseRotationCentre;
        private double myMouseRotationSpeed;

        private bool myKeyboardEnabledFlag;
        private int myKeyboardStepSize;
        private ModifierKeys myKeyboardModifierKey;
        private Keys myUpKey;
        private Keys myDownKey;
        private Keys myLeftKey;
        private Keys myRightKey;

        /// <summary>
        /// Mouse rotation defaults to the middle button with no modifier, which is what separates
        /// it from the Ctrl pan and Shift zoom defaults on the same button; speed defaults to 100.
        /// Keyboard rotation starts disabled but already has the arrow keys and no modifier, the
        /// same keys pan uses with Ctrl.
        /// </summary>
        public RotateSettings()
        {
            myEnabledFlag = true;

            myMouseRotateEnabledFlag = true;
            myMouseRotateButton = MouseButtons.Middle;
            myMouseRotateModifierKey = ModifierKeys.None;
            myMouseRotationCentreType = RotationCenterType.ViewportCenter;
            myMouseRotationCentre = new Vector3();
            myMouseRotationSpeed = 100;

            myKeyboardEnabledFlag = false;
            myKeyboardModifierKey = ModifierKeys.None;
            myKeyboardStepSize = 10;
            myUpKey = Keys.Up;
            myDownKey = Keys.Down;
            myLeftKey = Keys.Left;
            myRightKey = Keys.Right;
        }
                
        /// <summary>
        /// Defaults to 10 like the pan step; any int is accepted.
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

        /// <summary>
        /// MouseRotationCenter and MouseRotationCenterType are set separately, and neither setter
        /// changes the other, so a stored point is kept even while the mode is ViewportCenter.
        /// </summary>
        [Description("Rotation center point.")]
        public Vector3 MouseRotationCenter
        {
            set { myMouseRotationCentre = value;}
            get { return myMouseRotationCentre; }
        }

        [Description("Rotation center mode.")]
        public RotationCenterType MouseRotationCenterType
        {
            set { myMouseRotationCentreType = value; }
            get { return myMouseRotationCentreType; }
        }

        public ModifierKeys MouseRotationModifierKey
        {
            set { myMouseRotateModifierKey = value; }
            get { return myMouseRotateModifierKey; }
        }

        public MouseButtons MouseRotationButton
        {
            set { myMouseRotateButton = value; }
            get { return myMouseRotateButton; }
        }

        public bool MouseRotationEnabled
        {
            set { myMouseRotateEnabledFlag = value; }
            get { return myMouseRotateEnabledFlag; }
        }

        public bool Enabled
        {
            set { myEnabledFlag = value; }
            get { return myEnabledFlag; }
        }

        /// <summary>
        /// Stored as a double with no range check; the default of 100 is ten times the zoom speeds'
        /// default of 10.
        /// </summary>
        [Description("Rotation speed")]
        public double MouseRotationSpeed
        {
            set { myMouseRotationSpeed = value; }
            get { return myMouseRotationSpeed; }
        }
    }
}
