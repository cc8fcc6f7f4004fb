using System.ComponentModel;
using Dravirix.Math;
using System.Linq;

namespace Dravirix.OpenGL.Windows.Forms
{
    /// <summary>
    /// Defines the camera position, target and projection settings used to view the scene.
    /// </summary>
    public class Camera 
    {
		#region Public Constructors

        /// <summary>
        /// Initializes a new instance of this Camera object.
        /// </summary>
		public Camera()
        {
            // Defaults put the camera 100 units along +Z looking at the origin with +Y up, in
            // perspective mode.
            myProjectionType = ProjectionType.Perspective;
            myUpVector = new Vector3(0.0,1.0,0.0);
            myLocation = new Vector3(0.0, 0.0, 100.0);
            myTarget = new Vector3(0.0, 0.0, 0.0);
            myOrthographicSettings = new OrthographicSettings();
            myPerspectiveSettings = new PerspectiveSettings();
        }

		#endregion

        #region Public Properties

        /// <summary>
        /// Gets and sets the upvector of the camera position.
        /// </summary>
        /// <value>the location of the upvector of the camera.</value>
		public Vector3 UpVector
        {
            get
            {
                return myUpVector;
            }
            set
            {
                myUpVector = value;                
            }
        }

        /// <summary>
        /// Gets and sets the location of the camera position.
        /// </summary>
        /// <value>the location of the camera.</value>
		public Vector3 Location
        {
            get
            {
                return myLocation;
            }
            set
            {
                myLocation = value;                
            }
        }

        /// <summary>
        /// Gets or sets a value that determines whether the view in this element uses an orthographic or perspective projection viewport.
        /// </summary>
        /// <value>Whether the view uses a perspective projection or orthographic projection.</value>
        [Description("Projection mode.")]
        public ProjectionType ProjectionMode
        {
            get
            {
                return myProjectionType;
            }
            set
            {
                myProjectionType = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the coordinates of the camera's target point in world space.
        /// </summary>
        /// <value>The location of the target the camera is pointing towards.</value>
        public Vector3 Target
        {
            get
            {
                return myTarget;
            }
            set
            {
                myTarget = value;
            }
        }

        /// <summary>
        /// Gets the OrthographicSettings object.
        /// </summary>
        public OrthographicSettings Orthographic
        {
            get
            {

                return myOrthographicSettings;
            }
        }

        /// <summary>
        /// Gets the Perspective Settings
        /// </summary>
        public PerspectiveSettings Perspective
        {
            get
            {
                return myPerspectiveSettings;
            }
        }

        #endregion

        #region Public Types

        /// <summary>
        /// Defines the perspective settings to use when in the prespective view.
        /// </summary>
        public class PerspectiveSettings
        {
            #region Public Constructors

            /// <summary>
            /// Initialises a new instance of the PerspectiveSettings object.
            /// </summary>
            public PerspectiveSettings()
            {
                // The near plane must stay above zero for a perspective projection; 1 to 1000 is
                // the default depth range.
                myPerspectiveNearClippingPlane = 1.0;
                myPerspectiveFarClippingPlane = 1000.0;
            }

            #endregion

            #region Public Properties

            /// <summary>
            /// Gets the Perspective Angle of View.
            /// </summary>
            public double AngleOfView
            {
                get
                {
                    // Fixed value; there is no setter, so the field of view cannot be changed
                    // through these settings.
                    return 45.0;
                }
            }

            /// <summary>
            /// Gets and sets the distance to the perspective far clipping plane.
            /// </summary>
            public double Far
            {
                get
                {
                    return myPerspectiveFarClippingPlane;
                }
                set
                {
                    myPerspectiveFarClippingPlane = value;
                }
            }

            /// <summary>
            /// Gets and sets the distance to the perspective near clipping plane
            /// </summary>
            public double Near
            {
                get
                {
                    return myPerspectiveNearClippingPlane;
                }
                set
                {
                    myPerspectiveNearClippingPlane = value;
                }
            }

            #endregion

            #region Private Fields

            private double myPerspectiveNearClippingPlane;
            private double myPerspectiveFarClippingPlane;

            #endregion
        }

        /// <summary>
        /// Defines the orthographic settings to use when in the othographic view.
        /// </summary>
		public class OrthographicSettings
        {
			#region Public Constructors

            /// <summary>
            /// Initializes a new instance of the OrthographicSettings object.
            /// </summary>
			public OrthographicSettings()
            {
                // The default orthographic box is the unit cube from -1 to 1 on every axis, near
                // plane included.
                myOrthographicLeftClippingPlane = -1.0;
                myOrthographicRightClippingPlane = 1.0;
                myOrthographicTopClippingPlane = 1.0;
                myOrthographicBottomClippingPlane = -1.0;
                myOrthographicNearClippingPlane = -1.0;
                myOrthographicFarClippingPlane = 1.0;
                myMatchViewportFlag = false;
                myInvertYAxisFlag = false;
            }

            #endregion

            #region Public Properties

            /// <summary>
            /// Gets and sets whether to match the orthographic viewport to the main viewport (as in, sync the zoom levels and settings).
            /// </summary>
            public bool MatchViewport
            {
                get
                {

                    return myMatchViewportFlag;
                }
                set
                {
                    myMatchViewportFlag = value;
                }
            }

            /// <summary>
            /// Gets and sets whether or not to invert the y-axis based upon the location of the camera.
            /// </summary>
            public bool InvertYAxis
            {
                get
                {
                    return myInvertYAxisFlag;
                }
                set
                {
                    myInvertYAxisFlag = value;
                }
            }

            /// <summary>
            /// Gets and sets the distance to the far clipping plane
            /// </summary>
            public double Far
            {
                get
                {
                    return myOrthographicFarClippingPlane;
                }
                set
                {
                    myOrthographicFarClippingPlane = value;
                }
            }

            /// <summary>
            /// Gets or sets the distance to the near clipping plane
            /// </summary>
            public double Near
            {
                get
                {
                    return myOrthographicNearClippingPlane;
                }
                set
                {
                    myOrthographicNearClippingPlane = value;
                }
            }

            /// <summary>
            /// Gets or sets the distance to the bottom clipping plane
            /// </summary>
            public double Bottom
            {
                get
                {
                    return myOrthographicBottomClippingPlane;
                }
                set
                {
                    myOrthographicBottomClippingPlane = value;
                }
            }

            /// <summary>
            /// Gets or sets the distance to the top clipping plane
            /// </summary>
            public double Top
            {
                get
                {
                    return myOrthographicTopClippingPlane;
                }
                set
                {
                    myOrthographicTopClippingPlane = value;
                }
            }

            /// <summary>
            /// Gets or sets the distance to the right clipping plane
            /// </summary>
            public double Right
            {
                get
                {
                    return myOrthographicRightClippingPlane;
                }
                set
                {
                    myOrthographicRightClippingPlane = value;
                }
            }

            /// <summary>
            /// Gets or sets the distance to the left clipping plane
            /// </summary>
            public double Left
            {
                get
                {
                    return myOrthographicLeftClippingPlane;
                }
                set
                {
                    myOrthographicLeftClippingPlane = value;
                }
            }

            #endregion
            #region Protected Fields

            /// <summary>
            /// stores whether to invert the y axis flag
            /// </summary>
            protected bool myInvertYAxisFlag;

            /// <summary>
            /// stores whether to match the viewport flag.
            /// </summary>
            protected bool myMatchViewportFlag;

            #endregion

            #region Private Fields

            private double myOrthographicLeftClippingPlane;
            private double myOrthographicRightClippingPlane;
            private double myOrthographicTopClippingPlane;
            private double myOrthographicBottomClippingPlane;
            private double myOrthographicNearClippingPlane;
            private double myOrthographicFarClippingPlane;

            #endregion
        }

        #endregion
        #region Private Fields

        /// <summary>
        /// stores the projection mode type to use when generating the scene.
        /// </summary>
        private ProjectionType myProjectionType;

        /// <summary>
        /// Stores the values that define the rotation vector from the eye position.
        /// </summary>
        private Vector3 myTarget;

        /// <summary>
        /// stores the camera position location.
        /// </summary>
        private Vector3 myLocation;

        /// <summary>
        /// stores the up vector during rotation.
        /// </summary>
        private Vector3 myUpVector;

        /// <summary>
        /// Stores the orthographic settings.
        /// </summary>
        private OrthographicSettings myOrthographicSettings;

        /// <summary>
        /// stores the perspective settings.
        /// </summary>
        private PerspectiveSettings myPerspectiveSettings;

        #endregion
    }
}
