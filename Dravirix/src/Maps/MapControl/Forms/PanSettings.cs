/*
 * Holds the pan configuration for a map control as plain mutable values. It has a master Enabled
 * switch and two mouse bindings, primary and alternate, each with a button, a modifier key and a
 * direction-reversal flag; the alternate binding also has its own switch. A keyboard binding holds
 * four direction keys, a modifier and a step size. Each property reads or writes one field
 * directly, with no validation or change notification, so any combination of values can be
 * assigned.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Dravirix.Maps.MapControl.Forms
{
    public class PanSettings
    {
        /// <summary>
        /// Master switch; setting it does not change the mouse or keyboard flags, which keep their
        /// own values.
        /// </summary>
        private bool myEnabledFlag;

        private bool myMouseEnabledFlag;
        private MouseButtons myMouseButton;
        private Keys myMouseModifierKey;
        private bool myReverseMouseDirection;

        /// <summary>
        /// The alternate binding has its own copy of each primary mouse setting, so the two can
        /// hold different buttons, modifiers and directions.
        /// </summary>
        private bool myMouseAlternateEnabledFlag;
        private MouseButtons myMouseAlternateButton;
        private Keys myMouseAlternateModifierKey;
        private bool myReverseMouseAlternateDirection;

        private bool myKeyboardEnabledFlag;
        /// <summary>
        /// Stored as given; zero or negative step sizes are not rejected here.
        /// </summary>
        private int myKeyboardStepSize;
        private Keys myKeyboardModifierKey;
        private Keys myUpKey;
        private Keys myDownKey;
        private Keys myLeftKey;
        private Keys myRightKey;

        /// <summary>
        /// Every binding starts enabled except the alternate mouse binding. Primary mouse pan uses
        /// the middle button with Control, and the alternate uses the left button with Keys.None as
        /// its modifier. The keyboard uses the arrow keys with Control and a step of 10.
        /// </summary>
        public PanSettings()
        {
            myEnabledFlag = true;

            myMouseEnabledFlag = true;
            myMouseButton = MouseButtons.Middle;
            myMouseModifierKey = Keys.Control;
            myReverseMouseDirection = false;

            myMouseAlternateEnabledFlag = false;
            myMouseAlternateButton = MouseButtons.Left;
            myMouseAlternateModifierKey = Keys.None;
            myReverseMouseAlternateDirection = false;

            myKeyboardEnabledFlag = true;
            myKeyboardModifierKey = Keys.Control;
            myKeyboardStepSize = 10;
            myUpKey = Keys.Up;
            myDownKey = Keys.Down;
            myLeftKey = Keys.Left;
            myRightKey = Keys.Right;
        }

        // Properties -----------------------------------------

        public bool Enabled
        {
            get { return myEnabledFlag; }
            set { myEnabledFlag = value; }
        }

        public int KeyboardStepSize
        {
            get { return myKeyboardStepSize; }
            set { myKeyboardStepSize = value; }
        }

        /// <summary>
        /// Any Keys value is accepted, and nothing here stops two directions from sharing a key.
        /// </summary>
        public Keys UpKey
        {
            get { return myUpKey; }
            set { myUpKey = value; }
        }

        public Keys DownKey
        {
            get { return myDownKey; }
            set { myDownKey = value; }
        }

        public Keys LeftKey
        {
            get { return myLeftKey; }
            set { myLeftKey = value; }
        }

        public Keys RightKey
        {
            get { return myRightKey; }
            set { myRightKey = value; }
        }

        public Keys KeyboardModifierKey
        {
            get { return myKeyboardModifierKey; }
            set { myKeyboardModifierKey = value; }
        }

        public bool KeyboardEnabled
        {
            get { return myKeyboardEnabledFlag; }
            set { myKeyboardEnabledFlag = value; }
        }

        public bool MousePanEnabled
        {
            get { return myMouseEnabledFlag; }
            set { myMouseEnabledFlag = value; }
        }

        public MouseButtons MousePanButton
        {
            get { return myMouseButton; }
            set { myMouseButton = value; }
        }

        public Keys MousePanModifierKey
        {
            get { return myMouseModifierKey; }
            set { myMouseModifierKey = value; }
        }

        /// <summary>
        /// The System.ComponentModel Description attribute supplies the text that designers and
        /// property grids show for this property. The alternate property below carries the same
        /// text.
        /// </summary>
        [Description("Reverses the direction of panning.")]
        public bool MousePanReverseDirection
        {
            get { return myReverseMouseDirection; }
            set { myReverseMouseDirection = value; }
        }


        public bool MouseAlternatePanEnabled
        {
            get { return myMouseAlternateEnabledFlag; }
            set { myMouseAlternateEnabledFlag = value; }
        }

        public MouseButtons MouseAlternatePanButton
        {
            get { return myMouseAlternateButton; }
            set { myMouseAlternateButton = value; }
        }

        public Keys MouseAlternatePanModifierKey
        {
            get { return myMouseAlternateModifierKey; }
            set { myMouseAlternateModifierKey = value; }
        }

        [Description("Reverses the direction of panning.")]
        public bool MouseAlternatePanReverseDirection
        {
            get { return myReverseMouseAlternateDirection; }
            set { myReverseMouseAlternateDirection = value; }
        }
    }
}
