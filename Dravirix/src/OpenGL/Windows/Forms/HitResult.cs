using Dravirix.OpenGL.Windows.Forms.Entities;
using System.Collections.Generic;

namespace Dravirix.OpenGL.Windows.Forms
{
    /// <summary>
    /// Stores the hit result information for a selected entity.
    /// </summary>
    public class HitResult
    {
        #region Public Constructors

        /// <summary>
        /// Initializes an instance of the HitResult object.
        /// </summary>
        /// <param name="entity">The reference to the entity.</param>
        /// <param name="near">The z-depth test buffer value.</param>
        /// <param name="far">The z-depth test buffer value.</param>
        public HitResult(uint entity, uint near, uint far)
        {
            // Names starts empty; callers fill it after construction, since no constructor
            // argument supplies it.
            myName = entity;
            myZNear = near;
            myZFar = far;
            myNames = new List<uint>();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets all of the entity names.
        /// </summary>
        public List<uint> Names
        {
            get
            {
                return myNames;
            }
        }

        /// <summary>
        /// Gets the z-Far reference
        /// </summary>
        /// <value>The z-Far reference to the hit test result.</value>
        public uint ZFar
        {
            get
            {
                return myZFar;
            }
        }

        /// <summary>
        /// Gets the z-Near reference.
        /// </summary>
        /// <value>The z-Near reference to a point in the GL Context.</value>
        public uint ZNear
        {
            get
            {
                return myZNear;
            }
        }

        /// <summary>
        /// Gets the name / entity id.
        /// </summary>
        /// <value>The first named item in the shape.</value>
        public uint Name
        {
            get
            {
                return myName;
            }
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Stores the name of the shape that was tested.
        /// </summary>
        private uint myName;

        /// <summary>
        /// Stores the z-depth near value.
        /// </summary>
        private uint myZNear;

        /// <summary>
        /// Stores the z-depth far value.
        /// </summary>
        private uint myZFar;

        /// <summary>
        /// The list of all named items within selected shape.
        /// </summary>
        private List<uint> myNames;

        #endregion
    }
}
