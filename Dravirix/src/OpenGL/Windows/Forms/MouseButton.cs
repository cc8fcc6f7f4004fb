using System.Windows.Forms;
namespace Dravirix.OpenGL.Windows.Forms
{
    /// <summary>
    /// Structure that stores configuration details for a mouse button used in the GLControlEx object.
    /// </summary>
    public struct MouseButton
    {
        #region Public Constructors

        /// <summary>
        /// Initialises a new instance of the MouseButton structure with and the specified mouse button and modifier key.
        /// </summary>
        /// <param name="button">the mouse button, such as MouseButtons.Left.</param>
        /// <param name="modifierKey">the keyboard modifier key to use.</param>
        public MouseButton(MouseButtons button, ModifierKeys modifierKey)
        {
            // A struct, so copies returned by a property getter are independent and setting Button
            // on such a copy leaves the stored value unchanged.
            myMouseButton = button;
            myModifierKey = modifierKey;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets and sets the mouse button this action relates to.
        /// </summary>
        public MouseButtons Button
        {
            get
            {
                return myMouseButton;
            }
            set
            {
                myMouseButton = value;
            }
        }

        /// <summary>
        /// Gets and sets the modifier key, such as Alt, Control or Shift.
        /// </summary>
        public ModifierKeys ModifierKey
        {
            get
            {
                return myModifierKey;
            }
            set
            {
                myModifierKey = value;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns a string representing the current mouse button.
        /// </summary>
        /// <returns>A string representing the MouseButton Structure.</returns>
        public override string ToString()
        {
            // Gives text such as "Left, Control", listing the button first and then the modifier.
            return myMouseButton.ToString() + ", " + myModifierKey.ToString();
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Stores the mouse button to activate on.
        /// </summary>
        private MouseButtons myMouseButton;

        /// <summary>
        /// Stores the modifier key to activate on.
        /// </summary>
        private ModifierKeys myModifierKey;

        #endregion
    }
}
