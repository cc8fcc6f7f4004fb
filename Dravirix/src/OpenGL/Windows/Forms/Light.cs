using Dravirix.Math;
using System.Drawing;
using System.Drawing.Design;
using System.Xml.Serialization;
namespace Dravirix.OpenGL.Windows.Forms
{
    /// <summary>
    /// Stores the configuration details regarding a OpenGL light that will be applied to a scene.
    /// </summary>
    public class Light
    {
        #region Public Constructors

        /// <summary>
        /// Initialises a new instance of the Light object.
        /// </summary>
        public Light()
        {
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Stores whether the light source is active or not.
        /// </summary>
        private bool myActiveFlag;

        /// <summary>
        /// Stores the colour of the light source.
        /// </summary>       
        private Color myColor;

        #endregion
    }
}
