/*
 * A Windows Forms OpenGL view that draws a scene supplied by its subscribers through a camera, an
 * accumulated rotation matrix and a zoom rectangle, and turns mouse, wheel and key input into
 * panning, zooming and rotating. Input handlers change myZoomArea through ShiftScene or Zoom and
 * AdjustZoomArea, or change myRotationMatrix through the RotateScene family, and then call
 * Invalidate. OnPaint later calls Draw, which rebuilds the projection from the camera and zoom
 * area, applies the look-at and rotation matrices, and raises DrawScene between the origin and
 * axis symbols. SelectEntities and ViewCentre reuse Draw in OpenGL selection mode to collect hit
 * records. GL calls need this control's context made current first, and the zoom area is measured
 * against the viewport GL reports, so OnResize rescales it before it resets GL.Viewport.
 */
using System;
using Dravirix.Windows;
using System.Drawing;
using System.Windows.Forms;
using Dravirix.Math;

namespace Dravirix.OpenGL.Windows.Forms
{
    /// <summary>
    /// All view state lives in protected fields, so derived controls can read and change it. Each
    /// change that should appear on screen ends with Invalidate instead of drawing directly.
    /// </summary>
    public class GLControl : GLControlBase
    {
        /// <summary>
        /// The constructor creates the three settings objects once, and they are exposed only
        /// through get-only properties, so callers change their members rather than replace them.
        /// </summary>
        protected PanSettings myPanSettings;
        protected RotateSettings myRotateSettings;
        protected ZoomSettings myZoomSettings;
        protected Camera myCamera;
        protected AxisSymbol myAxisSymbol;
        protected OriginSymbol myOriginSymbol;
        /// <summary>
        /// The accumulated model rotation. Each RotateScene variant multiplies its result onto it,
        /// Draw multiplies it onto the modelview after the look-at matrix, and Reset sets it back
        /// to identity.
        /// </summary>
        protected Dravirix.Math.Matrix4 myRotationMatrix;
        /// <summary>
        /// The current zoom window as {left, right, bottom, top} in viewport pixels, with y
        /// measured up from the bottom as in OpenGL. Four zeros mean no zoom, and every reader
        /// tests for that case first. SetupProjection turns a non-zero area into a pick matrix, so
        /// that region fills the viewport.
        /// </summary>
        protected double[] myZoomArea;
        /// <summary>
        /// Backing field for LimitZoom. When it is true, AdjustZoomArea keeps the zoom window from
        /// growing beyond the viewport size.
        /// </summary>
        protected bool myLimitScaleToOneFlag;
        /// <summary>
        /// Set to Panning, Rotating or Zooming while the matching input is handled, and set back to
        /// Normal on mouse up and on key up.
        /// </summary>
        protected State myState;
        /// <summary>
        /// Holds the rectangle only while SelectEntities runs. It is Empty at all other times.
        /// </summary>
        protected RectangleF mySelectionRectangle;
        /// <summary>
        /// The press location. A mouse-drag zoom in cursor-location style zooms about this point,
        /// not about the moving cursor.
        /// </summary>
        protected Point myLastMouseDownLocation;
        /// <summary>
        /// Pivot for rotations, in world coordinates. Vector3.Zero means no pivot is chosen:
        /// keyboard rotation computes the view centre when it finds zero, and mouse up, or key up
        /// with no button held, clears it back to zero.
        /// </summary>
        protected Dravirix.Math.Vector3 myRotationCentreWorldLocation;
        /// <summary>
        /// The previous mouse position. OnMouseMove takes its deltas from this value and updates it
        /// at the end of every move, whether or not a drag was handled.
        /// </summary>
        protected Point myLastMouseLocation;

        private System.ComponentModel.IContainer components;

        public event EventHandler<EventArgs> DrawScene;

        public event EventHandler<EventArgs> BeforeZoom;
        public event EventHandler<EventArgs> AfterZoom;

        public event EventHandler<EventArgs> BeforeShiftScene;
        public event EventHandler<EventArgs> AfterShiftScene;

        public event EventHandler<EventArgs> BeforeShiftCamera;
        public event EventHandler<EventArgs> AfterShiftCamera;

        public event EventHandler<EventArgs> InitialiseOpenGL;

        /// <summary>
        /// Sets defaults only and makes no GL calls, because no context is current until OnLoad.
        /// The zoom area starts as four zeros (no zoom) and the rotation as identity.
        /// </summary>
        public GLControl()
            : base()
        {
            myCamera = new Camera();

            myPanSettings = new PanSettings();
            myZoomSettings = new ZoomSettings();
            myRotateSettings = new RotateSettings();

            // Colours for the axis symbol and size for the origin symbol. Draw draws both symbols
            // only in normal render mode.
            myAxisSymbol = new AxisSymbol(System.Drawing.Color.Red, System.Drawing.Color.Green, System.Drawing.Color.Blue, System.Drawing.Color.Black, System.Drawing.Color.CornflowerBlue, true);
            myOriginSymbol = new OriginSymbol(1, true);

            myRotationMatrix = Dravirix.Math.Matrix4.Identity;
            myZoomArea = new double[4];
            myLimitScaleToOneFlag = false;

            myState = Dravirix.OpenGL.Windows.Forms.State.Normal;
            mySelectionRectangle = RectangleF.Empty;
        }

        /// <summary>
        /// The context is made current before InitialiseOpenGL is raised, so handlers can issue GL
        /// setup calls directly.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.MakeCurrent();

            this.OnInitialiseOpenGL();
        }

        #region Properties

        public RectangleF SelectionRectangle
        {
            get { return mySelectionRectangle; }
        }

        public State State
        {
            get { return myState; }
        }

        /// <summary>
        /// Read by AdjustZoomArea on every zoom, pan-free selection and nested zoom; changing it
        /// does not alter an area that is already set.
        /// </summary>
        public bool LimitZoom
        {
            get { return myLimitScaleToOneFlag; }
            set { myLimitScaleToOneFlag = value; }
        }

        #endregion

        #region Events

        /// <summary>
        /// Each raiser invokes its event only when there are subscribers. Zoom raises the zoom
        /// pair, ShiftScene the scene pair and ShiftCamera the camera pair.
        /// </summary>
        protected virtual void OnBeforeZoom()
        {
            if (BeforeZoom != null)
                BeforeZoom(this, EventArgs.Empty);
        }
        protected virtual void OnAfterZoom()
        {
            if (AfterZoom != null)
                AfterZoom(this, EventArgs.Empty);
        }
        protected virtual void OnBeforeShiftScene()
        {
            if (BeforeShiftScene != null)
                BeforeShiftScene(this, EventArgs.Empty);
        }
        protected virtual void OnAfterShiftScene()
        {
            if (AfterShiftScene != null)
                AfterShiftScene(this, EventArgs.Empty);
        }
        protected virtual void OnBeforeShiftCamera()
        {
            if (BeforeShiftCamera != null)
                BeforeShiftCamera(this, EventArgs.Empty);
        }
        protected virtual void OnAfterShiftCamera()
        {
            if (AfterShiftCamera != null)
                AfterShiftCamera(this, EventArgs.Empty);
        }
        /// <summary>
        /// Subscribers draw the scene here, with the projection and modelview already set. During
        /// SelectEntities and ViewCentre the same handlers run in selection mode, so the GL names
        /// they push become the hit records.
        /// </summary>
        protected virtual void OnDrawScene()
        {
            if (DrawScene != null)
                DrawScene(this, EventArgs.Empty);
        }
        #endregion

        internal Dravirix.Math.Matrix4 RotationMatrix
        {
            get { return myRotationMatrix; }
        }

        public OriginSymbol OriginSymbol
        {
            get { return myOriginSymbol; }
            set { myOriginSymbol = value; }
        }

        public AxisSymbol AxisSymbol
        {
            get { return myAxisSymbol; }
            set { myAxisSymbol = value; }
        }

        /// <summary>
        /// Acts only when zoom and wheel zoom are both enabled and the held modifiers equal the
        /// configured key exactly.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (myZoomSettings.Enabled && myZoomSettings.MouseWheelZoomEnabled && ModifierKeys == myZoomSettings.MouseWheelZoomModifierKey)
            {
                // Delta / 120 is integer division: one notch forward (120) at MouseWheelZoomSpeed
                // 10 gives 10, one notch back gives -10, and a delta smaller than 120 in size
                // gives 0. ZoomIn(-10) widens the view by 10%, so it zooms out.
                double speed = e.Delta / 120 * myZoomSettings.MouseWheelZoomSpeed;
                if (myZoomSettings.MouseWheelZoomReverseDirection)
                    speed = -speed;

                // AtCentre zooms about the viewport centre, and AtCursorLocation zooms about the
                // point under the wheel.
                if (myZoomSettings.MouseWheelZoomStyle == ZoomStyleType.AtCentre)
                {
                    ZoomIn(speed);
                }
                else if (myZoomSettings.MouseWheelZoomStyle == ZoomStyleType.AtCursorLocation)
                {
                    ZoomIn(e.Location, speed);
                }
            }

            base.OnMouseWheel(e);
        }

        /// <summary>
        /// Clearing the pivot makes the next keyboard rotation recompute the view centre.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            myState = Dravirix.OpenGL.Windows.Forms.State.Normal;

            myRotationCentreWorldLocation = Vector3.Zero;

            base.OnMouseUp(e);
        }

        /// <summary>
        /// On every press, whatever the button, the pivot is chosen by MouseRotationCenterType: the
        /// world point under the press, the world point under the window centre, or the configured
        /// fixed point. Any other type keeps the previous pivot.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            myLastMouseDownLocation = e.Location;

            if (myRotateSettings.MouseRotationCenterType == RotationCenterType.CursorLocation)
            {
                this.ScreenToWorld(myLastMouseDownLocation, out myRotationCentreWorldLocation);
            }
            else if (myRotateSettings.MouseRotationCenterType == RotationCenterType.SceneCenter)
            {
                this.ScreenToWorld(new Point(Width / 2, Height / 2), out myRotationCentreWorldLocation);
            }
            else if (myRotateSettings.MouseRotationCenterType == RotationCenterType.Point)
            {
                myRotationCentreWorldLocation = myRotateSettings.MouseRotationCenter;
            }

            base.OnMouseDown(e);
        }

        /// <summary>
        /// Pan, zoom and rotate are checked in three separate blocks, so one key press can trigger
        /// more than one action if their keys and modifiers coincide.
        /// </summary>
        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            if (myPanSettings.Enabled && myPanSettings.KeyboardEnabled && ModifierKeys == myPanSettings.MousePanModifierKey)
            {
                if (e.KeyCode == myPanSettings.UpKey)
                {
                    myState = Dravirix.OpenGL.Windows.Forms.State.Panning;
                    // The step is a fraction of the window: Height 600 with KeyboardStepSize 10
                    // gives 60 pixels, with integer division. Up passes delta.Y = -60, which
                    // ShiftScene turns into +60 on the bottom-up y axis.
                    Point delta = new Point(0, -(Height / myPanSettings.KeyboardStepSize));
                    this.ShiftScene(delta);
                }
                else if (e.KeyCode == myPanSettings.DownKey)
                {
                    myState = Dravirix.OpenGL.Windows.Forms.State.Panning;
                    Point delta = new Point(0, Height / myPanSettings.KeyboardStepSize);
                    this.ShiftScene(delta);
                }
                else if (e.KeyCode == myPanSettings.LeftKey)
                {
                    myState = Dravirix.OpenGL.Windows.Forms.State.Panning;
                    Point delta = new Point(-(Width / myPanSettings.KeyboardStepSize), 0);
                    this.ShiftScene(delta);
                }
                else if (e.KeyCode == myPanSettings.RightKey)
                {
                    myState = Dravirix.OpenGL.Windows.Forms.State.Panning;
                    Point delta = new Point(Width / myPanSettings.KeyboardStepSize, 0);
                    this.ShiftScene(delta);
                }
            }

            // Zoom in and zoom out are tested separately. Both zoom about the centre by
            // KeyboardZoomSpeed percent.
            if (myZoomSettings.Enabled && myZoomSettings.KeyboardZoomEnabled)
            {
                if (ModifierKeys == myZoomSettings.KeyboardZoomInModifierKey && e.KeyCode == myZoomSettings.KeyboardZoomInButton)
                {
                    myState = Dravirix.OpenGL.Windows.Forms.State.Zooming;
                    this.ZoomIn(myZoomSettings.KeyboardZoomSpeed);
                }
                if (ModifierKeys == myZoomSettings.KeyboardZoomOutModifierKey && e.KeyCode == myZoomSettings.KeyboardZoomOutButton)
                {
                    myState = Dravirix.OpenGL.Windows.Forms.State.Zooming;
                    this.ZoomOut(myZoomSettings.KeyboardZoomSpeed);
                }
            }

            if (myRotateSettings.Enabled && myRotateSettings.KeyboardEnabled)
            {

                if (ModifierKeys == myRotateSettings.KeyboardModifierKey && e.KeyCode == myRotateSettings.UpKey)
                {
                    // Reuses a pivot set by a mouse press that is still held. Otherwise it takes
                    // the world point under the window centre and keeps it until key up clears it.
                    if (myRotationCentreWorldLocation == Dravirix.Math.Vector3.Zero)
                    {
                        this.ScreenToWorld(new Point(Width / 2, Height / 2), out myRotationCentreWorldLocation);
                    }
                    // Up gives delta (0, step), which RotateScene turns into a rotation of -step
                    // about the screen x axis. Down, Right and Left use the opposite sign or the
                    // other axis.
                    Point delta = new Point(0, myRotateSettings.KeyboardStepSize);
                    this.RotateScene(myRotationCentreWorldLocation, delta);
                }

                if (ModifierKeys == myRotateSettings.KeyboardModifierKey && e.KeyCode == myRotateSettings.DownKey)
                {
                    if (myRotationCentreWorldLocation == Dravirix.Math.Vector3.Zero)
                    {
                        this.ScreenToWorld(new Point(Width / 2, Height / 2), out myRotationCentreWorldLocation);
                    }
                    Point delta = new Point(0, -myRotateSettings.KeyboardStepSize);
                    this.RotateScene(myRotationCentreWorldLocation, delta);
                }

                if (ModifierKeys == myRotateSettings.KeyboardModifierKey && e.KeyCode == myRotateSettings.RightKey)
                {
                    if (myRotationCentreWorldLocation == Dravirix.Math.Vector3.Zero)
                    {
                        this.ScreenToWorld(new Point(Width / 2, Height / 2), out myRotationCentreWorldLocation);
                    }
                    Point delta = new Point(-myRotateSettings.KeyboardStepSize, 0);
                    this.RotateScene(myRotationCentreWorldLocation, delta);
                }
                if (ModifierKeys == myRotateSettings.KeyboardModifierKey && e.KeyCode == myRotateSettings.LeftKey)
                {
                    if (myRotationCentreWorldLocation == Dravirix.Math.Vector3.Zero)
                    {
                        this.ScreenToWorld(new Point(Width / 2, Height / 2), out myRotationCentreWorldLocation);
                    }
                    Point delta = new Point(myRotateSettings.KeyboardStepSize, 0);
                    this.RotateScene(myRotationCentreWorldLocation, delta);
                }
            }

            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// The pivot survives a key release while a mouse button is still down, so a drag in
        /// progress keeps rotating about its press point.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            myState = Dravirix.OpenGL.Windows.Forms.State.Normal;

            if (Control.MouseButtons == MouseButtons.None)
                myRotationCentreWorldLocation = Vector3.Zero;

            base.OnKeyUp(e);
        }

        /// <summary>
        /// Pan, rotate and zoom are each checked in turn against their own button and exact
        /// modifier. All three take their delta from myLastMouseLocation, which is updated only at
        /// the end.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (myPanSettings.Enabled && myPanSettings.MousePanEnabled && e.Button == myPanSettings.MousePanButton && ModifierKeys == myPanSettings.MousePanModifierKey)
            {
                myState = Dravirix.OpenGL.Windows.Forms.State.Panning;

                // The default delta is previous minus current, so dragging 5 px right gives
                // delta.X = -5 and moves the zoom window left. ShiftScene negates y for GL's
                // bottom-up axis.
                int yDelta = myLastMouseLocation.Y - e.Location.Y;
                int xDelta = myLastMouseLocation.X - e.Location.X;

                if (myPanSettings.MousePanReverseDirection)
                {
                    yDelta = e.Location.Y - myLastMouseLocation.Y;
                    xDelta = e.Location.X - myLastMouseLocation.X;
                }

                Point delta = new Point(xDelta, yDelta);
                this.ShiftScene(delta);
            }

            if (myRotateSettings.Enabled && myRotateSettings.MouseRotationEnabled && e.Button == myRotateSettings.MouseRotationButton && ModifierKeys == myRotateSettings.MouseRotationModifierKey)
            {
                myState = Dravirix.OpenGL.Windows.Forms.State.Rotating;
                
                // Pixel motion is scaled by MouseRotationSpeed percent and truncated to int. A 7
                // px move at speed 50 gives 3, and at speeds below 100 a 1 px move gives 0.
                int yDelta = (int)((e.Location.Y - myLastMouseLocation.Y) * myRotateSettings.MouseRotationSpeed / 100.0);
                int xDelta = (int)((e.Location.X - myLastMouseLocation.X) * myRotateSettings.MouseRotationSpeed / 100.0);
                Point delta = new Point(xDelta, yDelta);
                // Holding X, Y or Z while dragging limits the rotation to that axis. With none
                // held, RotateScene rotates about screen-aligned axes.
                if (Keyboard.IsKeyDown(Keys.X))
                {
                    this.RotateSceneAroundX(myRotationCentreWorldLocation, delta);
                }
                else if (Keyboard.IsKeyDown(Keys.Y))
                {
                    this.RotateSceneAroundY(myRotationCentreWorldLocation, delta);
                }
                else if (Keyboard.IsKeyDown(Keys.Z))
                {
                    this.RotateSceneAroundZ(myRotationCentreWorldLocation, delta);
                }
                else
                {
                    this.RotateScene(myRotationCentreWorldLocation, delta);
                }
            }

            if (myZoomSettings.Enabled && myZoomSettings.MouseZoomEnabled && e.Button == myZoomSettings.MouseZoomButton && ModifierKeys == myZoomSettings.MouseZoomModifierKey)
            {
                myState = Dravirix.OpenGL.Windows.Forms.State.Zooming;

                // Only vertical motion zooms. Moving down (positive yDelta) zooms out and moving
                // up zooms in, by the fixed MouseZoomSpeed on each move however far the cursor
                // travelled. The reverse setting swaps the sign.
                double yDelta = e.Location.Y - myLastMouseLocation.Y;
                if (myZoomSettings.MouseZoomReverseDirection)
                {
                    yDelta = myLastMouseLocation.Y - e.Location.Y;
                }

                if (myZoomSettings.MouseZoomStyle == ZoomStyleType.AtCentre)
                {
                    if (yDelta > 0)
                    {
                        ZoomOut(myZoomSettings.MouseZoomSpeed);
                    }
                    else if (yDelta < 0)
                    {
                        ZoomIn(myZoomSettings.MouseZoomSpeed);
                    }
                }
                else if (myZoomSettings.MouseZoomStyle == ZoomStyleType.AtCursorLocation)
                {
                    // Zooms about the press location, not the current cursor.
                    if (yDelta > 0)
                    {
                        ZoomOut(myLastMouseDownLocation, myZoomSettings.MouseZoomSpeed);
                    }
                    else if (yDelta < 0)
                    {
                        ZoomIn(myLastMouseDownLocation, myZoomSettings.MouseZoomSpeed);
                    }
                }
            }

            // Updated after all three checks, so each handler above saw the same previous
            // position.
            myLastMouseLocation = e.Location;
            base.OnMouseMove(e);
        }

        public PanSettings PanSettings
        {
            get { return myPanSettings; }
        }

        public ZoomSettings ZoomSettings
        {
            get { return myZoomSettings; }
        }

        public RotateSettings RotateSettings
        {
            get { return myRotateSettings; }
        }

        /// <summary>
        /// Clears only the rotation and the zoom. The camera, symbols and settings are left as they
        /// are.
        /// </summary>
        public void Reset()
        {
            myRotationMatrix = Dravirix.Math.Matrix4.Identity;
            myZoomArea = new double[4];
            this.Invalidate();
        }

        public Camera Camera
        {
            get { return myCamera; }
            set { myCamera = value; }
        }

        protected void OnInitialiseOpenGL()
        {
            if(InitialiseOpenGL != null)
                InitialiseOpenGL(this, EventArgs.Empty);
        }

        /// <summary>
        /// Rebuilds the projection from scratch on every call: identity, then an optional pick
        /// matrix for the zoom area, then the camera's perspective or orthographic matrix. It
        /// leaves the projection matrix mode selected, which is why Draw switches to modelview
        /// next.
        /// </summary>
        protected void SetupProjection()
        {
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadIdentity();

            int[] viewport = new int[4];
            // The pick matrix needs the current viewport to map the zoom area's pixels onto clip
            // space.
            GL.GetInteger(GetPName.Viewport, viewport);

            if (myZoomArea[0] != 0 || myZoomArea[1] != 0 || myZoomArea[2] != 0 || myZoomArea[3] != 0)
            {
                // The pick matrix is centred on the middle of the zoom area, with the area's width
                // and height. Area {80, 720, 60, 540} gives centre (400, 300) and size 640 × 480,
                // so that region is stretched to fill the viewport.
                GL.MultMatrix(Dravirix.Math.Matrix4.CreatePick(myZoomArea[0] + (myZoomArea[1] - myZoomArea[0]) / 2.0, myZoomArea[2] + (myZoomArea[3] - myZoomArea[2]) / 2.0, myZoomArea[1] - myZoomArea[0], myZoomArea[3] - myZoomArea[2], viewport[0], viewport[1], viewport[2], viewport[3]));
            }

            if (myCamera.ProjectionMode == ProjectionType.Perspective)
            {
                // The aspect ratio comes from the control's size.
                GL.MultMatrix(Dravirix.Math.Matrix4.CreatePerspectiveFieldOfView(myCamera.Perspective.AngleOfView, (double)Width / (double)Height, myCamera.Perspective.Near, myCamera.Perspective.Far));
            }
            else
            {
                if (!myCamera.Orthographic.InvertYAxis)
                {
                    // Widens one dimension of the camera's orthographic box about its centre so
                    // its aspect matches the window and the scene is not stretched.
                    if (!myCamera.Orthographic.MatchViewport)
                    {
                        double aspectRatio = (double)Width / (double)Height;

                        double initialAspectRatio = (myCamera.Orthographic.Right - myCamera.Orthographic.Left) / (myCamera.Orthographic.Top - myCamera.Orthographic.Bottom);

                        double zoomWidth;
                        double zoomHeight;

                        double zoomTop = 0;
                        double zoomBottom = 0;
                        double zoomLeft = 0;
                        double zoomRight = 0;

                        if (aspectRatio > initialAspectRatio)
                        {// Edges are the same.

                            // Box left -10, right 10, bottom -5, top 5 (aspect 2) in a 900 × 300
                            // window (aspect 3) gives zoomWidth = 3 × 10 = 30, zoomLeft = -10 + 10
                            // - 15 = -15 and zoomRight = 15. Top and bottom are unchanged.
                            zoomWidth = aspectRatio * (myCamera.Orthographic.Top - myCamera.Orthographic.Bottom);
                            zoomLeft = myCamera.Orthographic.Left + (myCamera.Orthographic.Right - myCamera.Orthographic.Left) / 2.0 - zoomWidth / 2.0;
                            zoomRight = zoomLeft + zoomWidth;
                            zoomTop = myCamera.Orthographic.Top;
                            zoomBottom = myCamera.Orthographic.Bottom;
                        }
                        else
                        {// Top an dbottom are the same.
                            // The same box in a 400 × 400 window (aspect 1) gives zoomHeight = 20,
                            // zoomBottom = -5 + 5 - 10 = -10 and zoomTop = 10. Left and right are
                            // unchanged.
                            zoomHeight = ((myCamera.Orthographic.Right - myCamera.Orthographic.Left) / aspectRatio);
                            zoomBottom = myCamera.Orthographic.Bottom + (myCamera.Orthographic.Top - myCamera.Orthographic.Bottom) / 2.0 - zoomHeight / 2.0;
                            zoomTop = zoomBottom + zoomHeight;
                            zoomLeft = myCamera.Orthographic.Left;
                            zoomRight = myCamera.Orthographic.Right;
                        }

                        GL.MultMatrix(Dravirix.Math.Matrix4.CreateOrthographicOffCenter(zoomLeft, zoomRight, zoomBottom, zoomTop, myCamera.Orthographic.Near, myCamera.Orthographic.Far));
                    }
                    else
                    {
                        // MatchViewport maps one world unit to one pixel, with the origin at the
                        // bottom-left corner.
                        GL.MultMatrix(Dravirix.Math.Matrix4.CreateOrthographicOffCenter(0, Width, 0, Height, myCamera.Orthographic.Near, myCamera.Orthographic.Far));
                    }
                }
                else
                {
                    // In the inverted branch, heights are Bottom - Top, and zoomBottom is derived
                    // from zoomTop rather than the other way round.
                    if (!myCamera.Orthographic.MatchViewport)
                    {
                        double aspectRatio = (double)Width / (double)Height;

                        double initialAspectRatio = (myCamera.Orthographic.Right - myCamera.Orthographic.Left) / (myCamera.Orthographic.Bottom - myCamera.Orthographic.Top);
                        double zoomWidth;
                        double zoomHeight;

                        double zoomTop = 0;
                        double zoomBottom = 0;
                        double zoomLeft = 0;
                        double zoomRight = 0;

                        if (aspectRatio > initialAspectRatio)
                        {
                            // Edges are the same.
                            zoomWidth = aspectRatio * (myCamera.Orthographic.Bottom - myCamera.Orthographic.Top);
                            zoomLeft = myCamera.Orthographic.Left + (myCamera.Orthographic.Right - myCamera.Orthographic.Left) / 2.0 - zoomWidth / 2.0;
                            zoomRight = zoomLeft + zoomWidth;
                            zoomTop = myCamera.Orthographic.Top;
                            zoomBottom = myCamera.Orthographic.Bottom;
                        }
                        else
                        {
                            // Top an dbottom are the same.
                            zoomHeight = ((myCamera.Orthographic.Right - myCamera.Orthographic.Left) / aspectRatio);
                            zoomTop = myCamera.Orthographic.Top + (myCamera.Orthographic.Bottom - myCamera.Orthographic.Top) / 2.0 - zoomHeight / 2.0;
                            zoomBottom = zoomTop + zoomHeight;
                            zoomLeft = myCamera.Orthographic.Left;
                            zoomRight = myCamera.Orthographic.Right;
                        }

                        GL.MultMatrix(Dravirix.Math.Matrix4.CreateOrthographicOffCenter(zoomLeft, zoomRight, zoomBottom, zoomTop, myCamera.Orthographic.Near, myCamera.Orthographic.Far));
                    }
                    else
                    {
                        // Passing Height as bottom and 0 as top puts y = 0 at the top edge, so y
                        // grows downward like window coordinates.
                        GL.MultMatrix(Dravirix.Math.Matrix4.CreateOrthographicOffCenter(0, Width, Height, 0, myCamera.Orthographic.Near, myCamera.Orthographic.Far));
                    }
                }
            }
        }

        /// <summary>
        /// The render mode is read first, so the origin and axis symbols are drawn only in Render
        /// mode. In selection mode only DrawScene handlers draw, so the symbols produce no hits. It
        /// always returns true.
        /// </summary>
        protected bool Draw()
        {
            int[] renderMode = new int[1];
            GL.GetInteger(GetPName.RenderMode, renderMode);

            // Both colour and depth are cleared on every draw, including the selection passes.
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);

            this.SetupProjection();

            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadIdentity();

            // The camera look-at matrix and then the accumulated rotation are multiplied onto an
            // identity modelview, so scene handlers draw in rotated world coordinates.
            GL.MultMatrix(Dravirix.Math.Matrix4.CreateLookAt(myCamera.Location, myCamera.Target, myCamera.UpVector));
            GL.MultMatrix(myRotationMatrix);

            if (renderMode[0] == (int)RenderingMode.Render)
            {
                // The origin symbol is drawn before the scene and the axis symbol after it. Both
                // receive the rotation matrix.
                myOriginSymbol.Draw(myRotationMatrix);
            }

            this.OnDrawScene();

            if (renderMode[0] == (int)RenderingMode.Render)
            {
                myAxisSymbol.Draw(myRotationMatrix);
            }

            return true;
        }

        /// <summary>
        /// Draw targets whichever context is current, so this control's context is made current
        /// first. SwapBuffers then shows the finished frame.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Don't paint while in design mode. 
            if (!DesignMode)
            {
                this.MakeCurrent();
                this.Draw();
                this.SwapBuffers();
            }

            base.OnPaint(e);
        }

        /// <summary>
        /// Nothing happens, not even the base handler, while myLoadedFlag is false. A zero width or
        /// height returns before any GL work, which also keeps a zero out of the aspect-ratio
        /// divisions. The zoom area is rescaled against the old viewport, which GL still reports
        /// because GL.Viewport is updated only afterwards.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (!myLoadedFlag)
                return;

            if (this.Width == 0 || this.Height == 0)
            {
                base.OnResize(e);
                return;
            }

            this.MakeCurrent();

            if (myZoomArea[0] != 0 || myZoomArea[1] != 0 || myZoomArea[2] != 0 || myZoomArea[3] != 0)
            {
                int[] view = new int[4];
                GL.GetInteger(GetPName.Viewport, view);

                // An old viewport 800 wide and a new Width of 1000 give aspectChangeX = 1.25.
                double aspectChangeX = (double)this.Width / (double)view[2];
                double aspectChangeY = (double)this.Height / (double)view[3];

                // With a pixel-matched orthographic view, the left and bottom edges stay put and
                // only the extent scales: a width of 640 becomes 800.
                if (myCamera.ProjectionMode == ProjectionType.Orthographic && myCamera.Orthographic.MatchViewport)
                {
                    double newWidth = (myZoomArea[1] - myZoomArea[0]) * aspectChangeX;
                    double newHeight = (myZoomArea[3] - myZoomArea[2]) * aspectChangeY;
                    myZoomArea[0] = myZoomArea[0];
                    myZoomArea[1] = myZoomArea[0] + newWidth;
                    myZoomArea[2] = myZoomArea[2];
                    myZoomArea[3] = myZoomArea[2] + newHeight;
                }
                else
                {
                    double newWidth = (myZoomArea[1] - myZoomArea[0]) * aspectChangeX;
                    double newHeight = (myZoomArea[3] - myZoomArea[2]) * aspectChangeY;

                    // Otherwise the origin scales too. A left edge at 80 of 800 is 10%, so on a
                    // 1000-wide control it becomes 100, and the right edge becomes 100 + 800 =
                    // 900.
                    double halfWidthPercent = myZoomArea[0] / view[2];
                    double halfHeightPercent = myZoomArea[2] / view[3];

                    double x = this.Width * halfWidthPercent;
                    double width = x + newWidth;

                    double h = this.Height * halfHeightPercent;
                    double height = h + newHeight;

                    myZoomArea[0] = x;
                    myZoomArea[1] = width;
                    myZoomArea[2] = h;
                    myZoomArea[3] = height;

                }
            }

            // The viewport is set only after the rescale above has read the old one.
            GL.Viewport(0, 0, this.Width, this.Height);
            this.Invalidate();

            base.OnResize(e);
        }

        /// <summary>
        /// A 4 × 4 pixel rectangle centred on p, in window coordinates with y pointing down.
        /// </summary>
        public System.Collections.Generic.List<HitResult> SelectEntities(System.Drawing.Point p)
        {
            return this.SelectEntities(new RectangleF(p.X - 2, p.Y - 2, 4, 4));
        }

        /// <summary>
        /// rect is in window coordinates with a top-left origin, and AdjustZoomArea flips it to
        /// GL's bottom-up form. The projection, modelview, viewport size and matrix mode are saved
        /// before and restored after. The result holds one HitResult for each hit record that has
        /// at least one name.
        /// </summary>
        public unsafe System.Collections.Generic.List<HitResult> SelectEntities(System.Drawing.RectangleF rect)
        {
            mySelectionRectangle = rect;

            this.MakeCurrent();

            // List of objects that were seleted
            System.Collections.Generic.List<HitResult> toReturn = new System.Collections.Generic.List<HitResult>();

            // Viewport dimensions
            int[] viewport = new int[4];
            GL.GetInteger(GetPName.Viewport, viewport);

            // Projection matrix
            double[] projection = new double[16];
            GL.GetDouble(GetPName.ProjectionMatrix, projection);

            // Model view matrix
            double[] modelview = new double[16];
            GL.GetDouble(GetPName.ModelviewMatrix, modelview);

            // MatrixMode
            int[] mode = new int[1];
            GL.GetInteger(GetPName.MatrixMode, mode);

            // Hits will hold the number of hits on model, although the 
            // output buffer may hold hit data (depending on the value)
            // of hits. If hits is > 0, then there is hit data in the buffer.
            int hits = 0;
            // The first pass reserves 1000 uints. Overflow enlarges the buffer and retries, as
            // handled below.
            int selectBufferSize = 1000;
            bool loopAround = false;
            while (loopAround == false)
            {
                // Allocate memory to hold the names of the objects that are selected.
                uint* selectBuffer = (uint*)System.Runtime.InteropServices.Marshal.AllocHGlobal(selectBufferSize * sizeof(uint)).ToPointer();

                // Setup the select buffer
                GL.SelectBuffer(selectBufferSize, selectBuffer);

                // Switch into selection mode
                GL.RenderMode(RenderingMode.Select);

                // Initialize the names. This resets everything in the names stack.
                GL.InitNames();

                // Store some variables to restore after doing the "Draw"
                double[] tempZoomArea = new double[4];
                // Saving the zoom area lets AdjustZoomArea narrow the projection to rect, nested
                // inside the current zoom, for this one draw. The saved values are written back
                // right after, so the visible view is unchanged.
                tempZoomArea[0] = myZoomArea[0];
                tempZoomArea[1] = myZoomArea[1];
                tempZoomArea[2] = myZoomArea[2];
                tempZoomArea[3] = myZoomArea[3];
                this.AdjustZoomArea(rect);

                // Draw the Scene so that we can select the objects
                this.Draw();

                // Restore the variables to restore after doing the "Draw"
                myZoomArea[0] = tempZoomArea[0];
                myZoomArea[1] = tempZoomArea[1];
                myZoomArea[2] = tempZoomArea[2];
                myZoomArea[3] = tempZoomArea[3];

                // Get the number of hits.
                hits = GL.RenderMode(RenderingMode.Render);

                // Check if we have hits.
                if (hits >= 0)
                {
                    loopAround = true;

                    // Each record holds the name count, the minimum depth, the maximum depth, and
                    // then that many names. buffer walks through the records in order.
                    int buffer = 0;

                    for (int i = 0; i < hits; i++)
                    {
                        HitResult hitRes = null;

                        uint numberOfNames = selectBuffer[buffer];
                        buffer++;

                        uint depth1 = selectBuffer[buffer];
                        buffer++;

                        uint depth2 = selectBuffer[buffer];
                        buffer++;

                        for (int j = 0; j < numberOfNames; j++)
                        {
                            uint hit = selectBuffer[buffer];
                            buffer++;

                            // The first name creates the HitResult with both depths, and later
                            // names in the same record are added to its Names. A record with zero
                            // names leaves hitRes null and is skipped.
                            if (hitRes == null)
                                hitRes = new HitResult(hit, depth1, depth2);
                            else
                                hitRes.Names.Add(hit);
                        }

                        if (hitRes != null)
                            toReturn.Add(hitRes);
                    }
                }
                else
                {
                    // glRenderMode returns -1 when the select buffer overflowed. The size then
                    // doubles (1000, 2000, 4000 and so on) and the whole selection draw repeats.
                    selectBufferSize *= 2;
                }

                // Each pass allocates its own buffer, so each pass frees it, including a pass that
                // will be retried.
                System.Runtime.InteropServices.Marshal.FreeHGlobal(new IntPtr(selectBuffer));
            }

            // Restore the projection and modelview matrices
            GL.MatrixMode(MatrixMode.Projection);
            // Draw replaced both matrices. Loading the saved arrays puts back the state from
            // before the call.
            GL.LoadMatrix(projection);
            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadMatrix(modelview);

            // Restore the viewport dimensions
            GL.Viewport(0, 0, viewport[2], viewport[3]);

            // Restore the matrix mode to what ever it was before.
            GL.MatrixMode((MatrixMode)mode[0]);

            // Cleared so SelectionRectangle reads Empty outside a selection.
            mySelectionRectangle = RectangleF.Empty;

            return toReturn;
        }

        /// <summary>
        /// Runs a selection draw over the whole current view and converts each hit's minimum and
        /// maximum depth to world points under the window centre. It returns the middle of the
        /// bounding box of those points and leaves GL in Render mode.
        /// </summary>
        protected unsafe Vector3 ViewCentre()
        {
            Point mLoc = new Point(this.Width / 2, this.Height / 2);
            Vector3 highestWCLoc = new Vector3(double.MinValue, double.MinValue, double.MinValue); // Set starting point
            Vector3 lowestWCLoc = new Vector3(double.MaxValue, double.MaxValue, double.MaxValue);  // Set starting point


            uint* selectBuffer = stackalloc uint[80 * 4];
            GL.SelectBuffer(80 * 4, selectBuffer);
            GL.RenderMode(RenderingMode.Select);
            GL.InitNames();
            this.Draw();

            // Get the number of hits.
            int hits = GL.RenderMode(RenderingMode.Render);

            for (int i = 0; i < hits; i++)
            {
                uint depth1 = selectBuffer[(i * 4) + 1];
                uint depth2 = selectBuffer[(i * 4) + 2];

                // Maps the unsigned 32-bit depth range onto 0 to 1: 2^32 - 1 becomes 1.0 and 0
                // stays 0.0.
                double hitDepth1 = (depth1 / (System.Math.Pow(2, 32) - 1));
                double hitDepth2 = (depth2 / (System.Math.Pow(2, 32) - 1));

                Dravirix.Math.Vector3 location;
                this.ScreenToWorld(mLoc, hitDepth1, out location);
                // The running minimum and maximum are kept per component, so the box can mix
                // coordinates from different hits.
                lowestWCLoc = new Vector3(location.X < lowestWCLoc.X ? location.X : lowestWCLoc.X, location.Y < lowestWCLoc.Y ? location.Y : lowestWCLoc.Y, location.Z < lowestWCLoc.Z ? location.Z : lowestWCLoc.Z);
                highestWCLoc = new Vector3(location.X > highestWCLoc.X ? location.X : highestWCLoc.X, location.Y > highestWCLoc.Y ? location.Y : highestWCLoc.Y, location.Z > highestWCLoc.Z ? location.Z : highestWCLoc.Z);

                this.ScreenToWorld(mLoc, hitDepth2, out location);
                lowestWCLoc = new Vector3(location.X < lowestWCLoc.X ? location.X : lowestWCLoc.X, location.Y < lowestWCLoc.Y ? location.Y : lowestWCLoc.Y, location.Z < lowestWCLoc.Z ? location.Z : lowestWCLoc.Z);
                highestWCLoc = new Vector3(location.X > highestWCLoc.X ? location.X : highestWCLoc.X, location.Y > highestWCLoc.Y ? location.Y : highestWCLoc.Y, location.Z > highestWCLoc.Z ? location.Z : highestWCLoc.Z);

            }

            // The midpoint per component: lowest (0, 0, -4) and highest (2, 6, 0) give (1, 3, -2).
            return new Vector3(lowestWCLoc.X + ((highestWCLoc.X - lowestWCLoc.X) / 2), lowestWCLoc.Y + ((highestWCLoc.Y - lowestWCLoc.Y) / 2), lowestWCLoc.Z + ((highestWCLoc.Z - lowestWCLoc.Z) / 2));
        }

        /// <summary>
        /// Moves the location and the target by the same Z offset, so the view direction and the up
        /// vector are unchanged. The rotation and the zoom area are not touched.
        /// </summary>
        public void ShiftCamera(double deltaZ)
        {
            this.OnBeforeShiftCamera();

            myCamera.Location = new Vector3(myCamera.Location.X, myCamera.Location.Y, myCamera.Location.Z + deltaZ);
            myCamera.Target = new Vector3(myCamera.Target.X, myCamera.Target.Y, myCamera.Target.Z + deltaZ);
            this.Invalidate();

            this.OnAfterShiftCamera();
        }

        /// <summary>
        /// Pans by moving the zoom window, not the camera. Without a zoom, delta (10, 0) on an 800
        /// × 600 viewport gives {10, 810, 0, 600}. With a zoom 400 pixels wide, the move is scaled
        /// by 400 / 800 = 0.5 and added to the current left edge. Even delta (0, 0) leaves an area
        /// equal to the full viewport, whose pick matrix shows the same view as no zoom.
        /// </summary>
        public void ShiftScene(Point delta)
        {
            this.OnBeforeShiftScene();
            this.MakeCurrent();

            int[] view = new int[4];
            GL.GetInteger(GetPName.Viewport, view);

            double x, width, h, height;
            double maxWidth = view[2];
            double maxHeight = view[3];

            x = view[0] + delta.X;
            width = x + maxWidth;

            // GL's y axis runs upward, so a positive screen delta.Y lowers the bottom edge.
            h = view[1] - delta.Y;
            height = h + maxHeight;

            if (myZoomArea[0] != 0 || myZoomArea[1] != 0 || myZoomArea[2] != 0 || myZoomArea[3] != 0)
            {
                double deltaWidth = (myZoomArea[1] - myZoomArea[0]) / view[2];
                double deltaHeight = (myZoomArea[3] - myZoomArea[2]) / view[3];

                x = myZoomArea[0] + (x * deltaWidth);
                width = x + (maxWidth * deltaWidth);

                h = myZoomArea[2] + (h * deltaHeight);
                height = h + (maxHeight * deltaHeight);
            }

            myZoomArea = new double[4] { x, width, h, height };

            this.Invalidate();

            this.OnAfterShiftScene();
        }

        /// <summary>
        /// The angle is -(delta.Y + delta.X), so vertical and horizontal motion both count: delta
        /// (3, 2) gives -5. The rotation sits between a translation by the centre and its negation,
        /// so it turns about rotationCentre before being multiplied onto myRotationMatrix.
        /// </summary>
        public void RotateSceneAroundX(Vector3 rotationCentre, Point delta)
        {
            double xRotation = -(delta.Y + delta.X);

            Dravirix.Math.Matrix4 translationToZero = Dravirix.Math.Matrix4.Identity;
            translationToZero = translationToZero * Dravirix.Math.Matrix4.CreateTranslation(rotationCentre.X, rotationCentre.Y, rotationCentre.Z);

            Dravirix.Math.Matrix4 xMat = Dravirix.Math.Matrix4.Identity;
            xMat = xMat * Dravirix.Math.Matrix4.CreateRotationX((xRotation));
            
            Dravirix.Math.Matrix4 rotation = translationToZero * xMat;

            Dravirix.Math.Matrix4 translationBackToCenter = Dravirix.Math.Matrix4.Identity;
            translationBackToCenter = translationBackToCenter * Dravirix.Math.Matrix4.CreateTranslation(-rotationCentre.X, -rotationCentre.Y, -rotationCentre.Z);
            
            rotation = rotation * translationBackToCenter;

            myRotationMatrix *= rotation;

            this.Invalidate();

        }
        /// <summary>
        /// Same construction as the X variant, turning about the Y axis through rotationCentre by
        /// -(delta.Y + delta.X).
        /// </summary>
        public void RotateSceneAroundY(Vector3 rotationCentre, Point delta)
        {
            double yRotation = -(delta.Y + delta.X);

            Dravirix.Math.Matrix4 translationToZero = Dravirix.Math.Matrix4.Identity;
            translationToZero = translationToZero * Dravirix.Math.Matrix4.CreateTranslation(rotationCentre.X, rotationCentre.Y, rotationCentre.Z);
            
            Dravirix.Math.Matrix4 yMat = Dravirix.Math.Matrix4.Identity;
            yMat = yMat * Dravirix.Math.Matrix4.CreateRotationY((yRotation));
            
            Dravirix.Math.Matrix4 rotation = translationToZero * yMat;

            Dravirix.Math.Matrix4 translationBackToCenter = Dravirix.Math.Matrix4.Identity;
            translationBackToCenter = translationBackToCenter * Dravirix.Math.Matrix4.CreateTranslation(-rotationCentre.X, -rotationCentre.Y, -rotationCentre.Z);
            
            rotation = rotation * translationBackToCenter;

            myRotationMatrix *= rotation;

            this.Invalidate();

        }
        /// <summary>
        /// Same construction again, about the Z axis.
        /// </summary>
        public void RotateSceneAroundZ(Vector3 rotationCentre, Point delta)
        {
            double zRotation = -(delta.Y + delta.X);

            Dravirix.Math.Matrix4 translationToZero = Dravirix.Math.Matrix4.Identity;
            translationToZero = translationToZero * Dravirix.Math.Matrix4.CreateTranslation(rotationCentre.X, rotationCentre.Y, rotationCentre.Z);
            
            Dravirix.Math.Matrix4 zMat = Dravirix.Math.Matrix4.Identity;
            zMat = zMat * Dravirix.Math.Matrix4.CreateRotationZ(zRotation);
            
            Dravirix.Math.Matrix4 rotation = translationToZero * zMat;

            Dravirix.Math.Matrix4 translationBackToCenter = Dravirix.Math.Matrix4.Identity;
            translationBackToCenter = translationBackToCenter * Dravirix.Math.Matrix4.CreateTranslation(-rotationCentre.X, -rotationCentre.Y, -rotationCentre.Z);
            
            rotation = rotation * translationBackToCenter;

            myRotationMatrix *= rotation;

            this.Invalidate();
        }

        /// <summary>
        /// The caller supplies the quaternion, and it is placed between the same two translations
        /// so the turn happens about rotationCentre.
        /// </summary>
        public void RotateScene(Vector3 rotationCentre, Dravirix.Math.Quaternion rotation)
        {
            Dravirix.Math.Matrix4 translationToZero = Dravirix.Math.Matrix4.Identity;
            translationToZero = translationToZero * Dravirix.Math.Matrix4.CreateTranslation(rotationCentre.X, rotationCentre.Y, rotationCentre.Z);
            
            Dravirix.Math.Matrix4 rotationMat = Dravirix.Math.Matrix4.Identity;
            rotationMat = rotationMat * Dravirix.Math.Matrix4.CreateFromQuaternion(rotation);

            Dravirix.Math.Matrix4 firstMat = translationToZero * rotationMat;

            Dravirix.Math.Matrix4 translationBackToCenter = Dravirix.Math.Matrix4.Identity;
            translationBackToCenter = translationBackToCenter * Dravirix.Math.Matrix4.CreateTranslation(-rotationCentre.X, -rotationCentre.Y, -rotationCentre.Z);

            firstMat = firstMat * translationBackToCenter;

            myRotationMatrix *= firstMat;

            this.Invalidate();
        }

        /// <summary>
        /// A drag becomes two rotations: xRotation = -delta.Y about the screen x axis and yRotation
        /// = -delta.X about the screen y axis. Transforming UnitX and UnitY by the inverse of the
        /// accumulated rotation expresses those screen axes in model space, so a drag turns the
        /// scene the same way on screen however it was rotated before.
        /// </summary>
        public void RotateScene(Vector3 rotationCentre, Point delta)
        {
            double xRotation = 0;
            double yRotation = 0;
            
            xRotation = -delta.Y;
            yRotation = -delta.X;
            
            Dravirix.Math.Matrix4 rotation = myRotationMatrix.Rotation;
            rotation = Dravirix.Math.Matrix4.Invert(rotation);
            Dravirix.Math.Vector3 xAxis = Dravirix.Math.Vector3.Transform(Dravirix.Math.Vector3.UnitX, rotation);
            Dravirix.Math.Vector3 yAxis = Dravirix.Math.Vector3.Transform(Dravirix.Math.Vector3.UnitY, rotation);

            Dravirix.Math.Matrix4 translationToZero = Dravirix.Math.Matrix4.Identity;
            translationToZero = translationToZero * Dravirix.Math.Matrix4.CreateTranslation(rotationCentre.X, rotationCentre.Y, rotationCentre.Z);

            Dravirix.Math.Matrix4 xMat = Dravirix.Math.Matrix4.Identity;
            xMat = xMat * Dravirix.Math.Matrix4.CreateFromAxisAngle(xAxis, xRotation);
            Dravirix.Math.Matrix4 yMat = Dravirix.Math.Matrix4.Identity;
            yMat = yMat * Dravirix.Math.Matrix4.CreateFromAxisAngle(yAxis, yRotation);

            rotation = translationToZero * xMat * yMat;

            Dravirix.Math.Matrix4 translationBackToCenter = Dravirix.Math.Matrix4.Identity;
            translationBackToCenter = translationBackToCenter * Dravirix.Math.Matrix4.CreateTranslation(-rotationCentre.X, -rotationCentre.Y, -rotationCentre.Z);

            rotation = rotation * translationBackToCenter;

            myRotationMatrix *= rotation;

            this.Invalidate();
        }

        /// <summary>
        /// Zooms in by 10% about the viewport centre.
        /// </summary>
        public void ZoomIn()
        {
            ZoomIn(10);
        }
        
        /// <summary>
        /// Shrinks a rectangle centred on the viewport by speed percent and zooms to it: 800 × 600
        /// at speed 10 gives 720 × 540 at (40, 30). A negative speed grows the rectangle and zooms
        /// out. The centre uses integer halves of the viewport size.
        /// </summary>
        public void ZoomIn(double speed)
        {
            this.MakeCurrent();

            int[] view = new int[4];
            GL.GetInteger(GetPName.Viewport, view);

            double maxWidth = view[2];

            double maxHeight = view[3];

            double newWidth = maxWidth - (maxWidth * (speed / 100.0));
            double newHeight = maxHeight - (maxHeight * (speed / 100.0));
            System.Drawing.Rectangle newZoomArea = new Rectangle((int)(view[2] / 2 - (newWidth / 2.0)), (int)(view[3] / 2 - (newHeight / 2.0)), (int)(newWidth), (int)(newHeight));
            this.Zoom(newZoomArea);

        }

        public void ZoomOut()
        {
            ZoomOut(10);
        }
        
        /// <summary>
        /// Grows the rectangle instead: 800 × 600 at speed 10 gives 880 × 660 at (-40, -30), so
        /// more of the scene fits in the view.
        /// </summary>
        public void ZoomOut(double speed)
        {
            this.MakeCurrent();

            int[] view = new int[4];
            GL.GetInteger(GetPName.Viewport, view);

            double maxWidth = view[2];

            double maxHeight = view[3];

            double newWidth = maxWidth + (maxWidth * (speed / 100.0));
            double newHeight = maxHeight + (maxHeight * (speed / 100.0));
            System.Drawing.Rectangle newZoomArea = new Rectangle((int)(view[2] / 2 - (newWidth / 2.0)), (int)(view[3] / 2 - (newHeight / 2.0)), (int)(newWidth), (int)(newHeight));
            this.Zoom(newZoomArea);
        }

        public void ZoomIn(System.Drawing.Point centre)
        {
            ZoomIn(centre, 10);
        }
        
        /// <summary>
        /// The shrunken rectangle is shifted by speed percent of the centre's offset from the
        /// viewport middle. Centre (600, 300) on 800 × 600 at speed 10 gives an offset of (20, 0),
        /// so the rectangle is at (60, 30) with size 720 × 540. The point under the centre keeps
        /// its screen position: (600 - 60) / 720 × 800 = 600.
        /// </summary>
        public void ZoomIn(System.Drawing.Point centre, double speed)
        {
            this.MakeCurrent();

            int[] view = new int[4];
            GL.GetInteger(GetPName.Viewport, view);

            double maxWidth = view[2];
            double maxHeight = view[3];

            // Remove this view's boundaries.
            double xPercentDelta = ((centre.X - ((view[2] - view[0]) / 2.0))) * (speed / 100.0);
            double yPercentDelta = ((centre.Y - ((view[3] - view[1]) / 2.0))) * (speed / 100.0);

            double newWidth = maxWidth - (maxWidth * (speed / 100.0));
            double newHeight = maxHeight - (maxHeight * (speed / 100.0));
            System.Drawing.RectangleF newZoomArea = new RectangleF((float)(view[2] / 2 - (newWidth / 2.0) + xPercentDelta), (float)(view[3] / 2 - (newHeight / 2.0) + yPercentDelta), (float)newWidth, (float)newHeight);
            this.Zoom(newZoomArea);
        }

        public void ZoomOut(System.Drawing.Point centre)
        {
            ZoomOut(centre, 10);
        }

        /// <summary>
        /// Here the offset is subtracted. Centre (600, 300) at speed 10 gives a rectangle at (-60,
        /// -30) with size 880 × 660, and (600 + 60) / 880 × 800 = 600, so the centre point again
        /// stays in place.
        /// </summary>
        public void ZoomOut(System.Drawing.Point centre, double speed)
        {
            this.MakeCurrent();

            int[] view = new int[4];
            GL.GetInteger(GetPName.Viewport, view);

            double maxWidth = view[2];
            double maxHeight = view[3];

            // Remove this view's boundaries.
            double xPercentDelta = ((centre.X - ((view[2] - view[0]) / 2.0))) * (speed / 100.0);
            double yPercentDelta = ((centre.Y - ((view[3] - view[1]) / 2.0))) * (speed / 100.0);

            double newWidth = maxWidth + (maxWidth * (speed / 100.0));
            double newHeight = maxHeight + (maxHeight * (speed / 100.0));
            System.Drawing.RectangleF newZoomArea = new RectangleF((float)(view[2] / 2 - (newWidth / 2.0) - xPercentDelta), (float)(view[3] / 2 - (newHeight / 2.0) - yPercentDelta), (float)newWidth, (float)newHeight);
            this.Zoom(newZoomArea);
        }

        /// <summary>
        /// The ratio of viewport width to zoom-area width, for example 800 / 400 = 2 when zoomed in
        /// twofold. It returns 1 when the area has no width, as with no zoom. It makes the context
        /// current because it queries GL.
        /// </summary>
        public double ZoomWidthPercent
        {
            get
            {
                this.MakeCurrent();

                int[] view = new int[4];
                GL.GetInteger(GetPName.Viewport, view);

                double maxWidth = view[2];
                double zoomWidth = myZoomArea[1] - myZoomArea[0];

                if (zoomWidth == 0)
                    return 1;

                return maxWidth / zoomWidth;
            }
        }

        /// <summary>
        /// Same ratio for height: viewport height over the zoom area's top minus bottom, or 1 when
        /// that is zero.
        /// </summary>
        public double ZoomHeightPercent
        {
            get
            {
                this.MakeCurrent();

                int[] view = new int[4];
                GL.GetInteger(GetPName.Viewport, view);

                double maxHeight = view[3];
                double zoomHeight = myZoomArea[3] - myZoomArea[2];

                if (zoomHeight == 0)
                    return 1;

                return maxHeight / zoomHeight;
            }
        }

        /// <summary>
        /// zoomArea is in window coordinates with y pointing down, and it is composed with any zoom
        /// already in place. BeforeZoom and AfterZoom surround the change, and the redraw happens
        /// later, on paint.
        /// </summary>
        public void Zoom(RectangleF zoomArea)
        {
            this.OnBeforeZoom();
            this.AdjustZoomArea(zoomArea);
            this.Invalidate();
            this.OnAfterZoom();
        }

        /// <summary>
        /// Converts a window-space rectangle (y down from the top) into the {left, right, bottom,
        /// top} GL form. On 800 × 600, rect (80, 60, 640, 480) gives top = 600 - 60 = 540 and
        /// bottom = 540 - 480 = 60, so {80, 720, 60, 540}.
        /// </summary>
        private void AdjustZoomArea(RectangleF zoomArea)
        {
            this.MakeCurrent();

            int[] view = new int[4];
            GL.GetInteger(GetPName.Viewport, view);

            double x, width, h, height;
            double maxWidth = zoomArea.Width;
            double maxHeight = zoomArea.Height;

            x = zoomArea.Left;
            width = x + maxWidth;

            height = view[3] - zoomArea.Top;
            h = height - maxHeight;

            // Composes with the current zoom, where each pixel of the visible view spans
            // deltaWidth pixels of the area. Current {80, 720, 60, 540} gives deltaWidth 640 / 800
            // = 0.8, so the same rect again gives left 80 + 80 × 0.8 = 144 and right 144 + 640 ×
            // 0.8 = 656.
            if (myZoomArea[0] != 0 || myZoomArea[1] != 0 || myZoomArea[2] != 0 || myZoomArea[3] != 0)
            {
                double deltaWidth = (myZoomArea[1] - myZoomArea[0]) / view[2];
                double deltaHeight = (myZoomArea[3] - myZoomArea[2]) / view[3];

                x = myZoomArea[0] + (x * deltaWidth);
                width = x + (maxWidth * deltaWidth);

                h = myZoomArea[2] + (h * deltaHeight);
                height = h + (maxHeight * deltaHeight);

            }

            // If the area would exceed the viewport in either dimension, it is reset to exactly
            // the viewport size about the same centre. An 880 × 660 area at {-40, 840, -30, 630}
            // becomes {0, 800, 0, 600}.
            if (myLimitScaleToOneFlag)
            {
                maxWidth = width - x;
                maxHeight = height - h;

                if (maxWidth > view[2] || maxHeight > view[3])
                {
                    maxWidth = view[2];
                    maxHeight = view[3];
                    x = x + ((width - x) / 2) - (maxWidth / 2);
                    width = x + maxWidth;

                    h = h + ((height - h) / 2) - (maxHeight / 2);
                    height = h + maxHeight;
                }
            }

            // A new array replaces the field rather than being filled in place, so the temporary
            // copy that SelectEntities saved is unaffected.
            myZoomArea = new double[4] { x, width, h, height };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "OpenGLPanel";
            this.ResumeLayout(false);
        }
    }
}
