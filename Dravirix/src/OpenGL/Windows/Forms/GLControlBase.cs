using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Dravirix.Windows.Kernel;
using Dravirix.Windows.User;
using Dravirix.Windows.GDI;
using Dravirix.Math;
using Dravirix.OpenGL.Compatibility;


namespace Dravirix.OpenGL.Windows.Forms
{
    /// <summary>
    /// Implements an GL control.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The GLControlBase class implements a GL control. The control
    /// provides Windows control integration for GL commands. The
    /// GLControlBase class allows display of GL output
    /// in the middle of a form, along with other controls.
    /// </para>
    /// </remarks>
    public class GLControlBase : UserControl
    {
		/// <summary>
		/// Specifies whether the control object loaded.
		/// </summary>
		protected bool myLoadedFlag;

		/// <summary>
		/// The device context of the control.
		/// </summary>
		protected IntPtr myDeviceContext;

		/// <summary>
		/// The open gl context of the control.
		/// </summary>
		protected IntPtr myOpenGlContext;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

        /// <summary>
        /// Initializes a new instance of the <see cref="GLControlBase"/> class.
        /// </summary>
        public GLControlBase()
        {
			//
			// Initialize variables.
			//
			this.myLoadedFlag = false;

			//
			// Set the basic styles.
			//
			this.SetStyle(ControlStyles.Opaque, true);
			// Windows paints no background, and all painting happens in WM_PAINT, so GDI does not
			// draw over or flicker behind the GL frame.
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			// GDI double buffering stays off because GL presents its own back buffer. An offscreen
			// GDI buffer would be painted over the GL output.
			this.DoubleBuffered = false;

			InitializeComponent();
        }

        /// <summary>
        /// Gets the device context to which OpenGL send its commands.
        /// </summary>
        /// <value>
        /// The device context to which OpenGL sends it's commands.
        /// </value>
        public IntPtr DeviceContext
        {
            get { return this.myDeviceContext; }
        }

        /// <summary>
        /// Gets the renderer string of the OpenGL implementation.
        /// </summary>
        /// <value>
        /// The renderer string that identifies the OpenGL implementation.
        /// </value>
        public string OpenglRenderer
        {
            get { return GL.GetString(StringName.Renderer); }
        }

        /// <summary>
        /// Gets the vendor string of the OpenGL implementation.
        /// </summary>
        /// <value>
        /// The vendor string that identifies the OpenGL implementation.
        /// </value>
        public string OpenglVendor
        {
            get { return GL.GetString(StringName.Vendor); }
        }

        /// <summary>
        /// Gets the version string of the OpenGL implementation.
        /// </summary>
        /// <value>
        /// The version string that identifies the OpenGL implementation.
        /// </value>
        public string OpenglVersion
        {
            get { return GL.GetString(StringName.Version); }
        }

		public void MakeCurrent()
		{
            // WGL is skipped when this context is already current. Only the context is compared,
            // not the device context.
            IntPtr context = WGL.GetCurrentContext();
            if (myOpenGlContext != context)
                if (!WGL.MakeCurrent(myDeviceContext, myOpenGlContext))
                    throw new Win32Exception(System.Runtime.InteropServices.Marshal.GetLastWin32Error());
		}

        /// <summary>
        /// Swaps the Control's buffers.
        /// </summary>
        /// <remarks>
        /// The OpenGL rendering context has an associated back buffer. The buffers are
        /// swap so the screen is what was in the back buffer and the back buffer becomes
        /// the old front buffer.
        /// </remarks>
        public void SwapBuffers()
        {
            GDI32.SwapBuffers(this.myDeviceContext);
            // The context is released after every swap. Each GL call made outside a draw must
            // first call MakeCurrent, which is why every conversion below starts with it.
            WGL.MakeCurrent(IntPtr.Zero, IntPtr.Zero);
        }

		#region Control Specific Methods

        /// <summary>
        /// Raises the Load event.
        /// </summary>
        /// <remarks>
        /// The <see cref="OnLoad"/> sets up the OpenGL context for the control.
        /// </remarks> 
        /// <param Name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            //
            // We have been loaded.
            //
            myLoadedFlag = true;
			
			//
			// Get the device context for the rendering panel.
			//
            myDeviceContext = User32.GetDC(Handle);
			
            //
            // First we set a default pixel format for the rendering context.
            //
            PIXELFORMATDESCRIPTOR pixelFormatDescriptor = PIXELFORMATDESCRIPTOR.Default;
            // ChoosePixelFormat returns the closest supported format index, or 0 if none matches.
            // In that case SetPixelFormat fails below and throws.
            int graphicsModeA = GDI32.ChoosePixelFormat(myDeviceContext, ref pixelFormatDescriptor);

            //
            // Make sure that we have a gl library loaded. If we don't the
            // set of the pixel format won't do much.
            //
            IntPtr glHandle = Kernel32.LoadLibrary("opengl32.dll");
            // A window's pixel format can be set only once, and it must be set before
            // CreateContext can build a context for this device context.
            if (!GDI32.SetPixelFormat(myDeviceContext, graphicsModeA, ref pixelFormatDescriptor))
                throw new Win32Exception(System.Runtime.InteropServices.Marshal.GetLastWin32Error());

           	myOpenGlContext = WGL.CreateContext(myDeviceContext);

            //
            // The system was not able to create the OpenGL rendering context.
            // Error condition.
            //
            if (myOpenGlContext == IntPtr.Zero)
                throw new Win32Exception(System.Runtime.InteropServices.Marshal.GetLastWin32Error());

            // The base Load event is raised only after the context exists, so Load handlers may
            // call MakeCurrent.
            base.OnLoad(e);	
        }

       /// <summary>
        /// Raises the <c>HandleDestroyed</c> event.
        /// </summary>
        /// <param Name="e">/// An <see cref="EventArgs"/> that contains the event data.
        /// </param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            //
            // Disables rendering to the Control for the current thread.
            //
            IntPtr currentContext = WGL.GetCurrentContext();
            IntPtr currentDevice = WGL.GetCurrentDC();

            // Whatever context is current on this thread is released before the delete, even if it
            // belongs to another control.
            if (currentContext != IntPtr.Zero)
            {
                if (!WGL.MakeCurrent(IntPtr.Zero, IntPtr.Zero))
                      throw new Win32Exception(System.Runtime.InteropServices.Marshal.GetLastWin32Error());
            }

            //
            // The rendering context is destroyed.
            //
            if (myOpenGlContext != IntPtr.Zero && !WGL.DeleteContext(myOpenGlContext))
                throw new Win32Exception(System.Runtime.InteropServices.Marshal.GetLastWin32Error());

            // ReleaseDC returns 1 when the device context from GetDC is released. Any other value
            // throws, and base.OnHandleDestroyed is then skipped.
            if (myDeviceContext != IntPtr.Zero)
            {
                int test = User32.ReleaseDC(this.Handle, myDeviceContext);
                if (test != 1)
                    throw new Exception();
            }

            base.OnHandleDestroyed(e);
        }


        /// <summary>
        /// Raises the <see cref="Control.Paint"/> event.
        /// </summary>
        /// <param Name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            //
            // Are we in design mode?
            //
            if (this.DesignMode)
            {
                // In the designer no GL context is created, so the control is filled with
                // BackColor instead.
                e.Graphics.Clear(this.BackColor);
            }

            //
            // Pass the paint event.
            //
            base.OnPaint(e);
        }

		/// <summary>
		/// The <c>Resize</c> event handler.
		/// </summary>
		/// <param Name="e">An <c>EventArgs</c> that contains the event data.</param>
		protected override void OnResize(EventArgs e)
		{
			//
			// Don't do anything if we haven't been loaded yet.
			//
			if (!this.myLoadedFlag)
				return;

			//
			// Pass the resize event.
			//
			base.OnResize(e);
		}

		#endregion

		/// <summary>
		/// WndProc
		/// </summary>
		/// <param name="m"></param>
		protected override void WndProc(ref Message m)
		{
			// WM_ERASEBKGND is swallowed without calling the base handler. This stops Windows from
			// clearing the window between GL frames.
			if (m.Msg == 0x0014) // Trap WM_ERASEBKGND
			{
				return;
			}

			base.WndProc(ref m);
		}

        #region GLControl Specific Methods

		/// <summary>
		/// Convert the given screen coordinate to world coordinates 
		/// using the depth found at that point.
		/// </summary>
		/// <param Name="p"></param>
		/// <param Name="intersectionPoint"></param>
		/// <returns></returns>
		public bool ScreenToWorld(Point p, out Vector3 intersectionPoint)
		{
			MakeCurrent();

			//
			// Get the depth at the point
			//
			double depth = ViewDepth(p);

			// These conversions use whatever viewport and matrices are current. They match the
			// scene only if the drawing code leaves them as they were when it drew.
			int[] view = new int[4];
			GL.GetInteger(GetPName.Viewport,view);

			double[] projection = new double[16];
			GL.GetDouble(GetPName.ProjectionMatrix, projection);                
                
			double[] modelview = new double[16];
			GL.GetDouble(GetPName.ModelviewMatrix, modelview);

			double outX = 0;
			double outY = 0;
			double outZ = 0;

			// The viewport height (view[3]) flips window Y, which grows downward, to GL's upward
			// Y. Depth is a window depth in the range 0 to 1.
			GLU.UnProject(p.X, view[3] - p.Y, depth, modelview, projection, view, out outX, out outY, out outZ);
			intersectionPoint = new Vector3(outX, outY, outZ);
			return true;
		}

		/// <summary>
		/// Convert the given screen coordinate to world coordinates 
		/// using the specified depth.
		/// </summary>
		/// <param Name="p"></param>
		/// <param Name="depth">/// The depth to assume for the world point.</param>
		/// <param Name="intersectionPoint"></param>
		/// <returns></returns>
		public bool ScreenToWorld(PointF p, double depth, out Vector3 intersectionPoint)
		{
			MakeCurrent();

			int[] view = new int[4];
			GL.GetInteger(GetPName.Viewport,view);
			
			double[] projection = new double[16];
			GL.GetDouble(GetPName.ProjectionMatrix, projection);                
			
			double[] modelview = new double[16];
			GL.GetDouble(GetPName.ModelviewMatrix, modelview);

			double outX = 0;
			double outY = 0;
			double outZ = 0;

			GLU.UnProject(p.X, view[3] - p.Y, depth, modelview, projection, view, out outX, out outY, out outZ);
			intersectionPoint = new Vector3(outX, outY, outZ);

			return true;
		}


		/// <summary>
		/// Calculates the intersection of the ray through the given screen point and a plane.
		/// </summary>
		/// <returns>True if the ray intersects the plane; otherwise false.</returns>
		/// <param Name="p"></param>
		/// <param Name="plane">The plane to test the ray against.</param>
		/// <param Name="intersectionPoint"></param>
		public bool ScreenToWorld(PointF p, Plane plane, out Vector3 intersectionPoint)
		{
			MakeCurrent();

			int[] view = new int[4];
			GL.GetInteger(GetPName.Viewport,view);
			
			double[] projection = new double[16];
			GL.GetDouble(GetPName.ProjectionMatrix, projection);                
			
			double[] modelview = new double[16];
			GL.GetDouble(GetPName.ModelviewMatrix, modelview);

			double outX = 0;
			double outY = 0;
			double outZ = 0;

			//
			// Get the near position
			//
			GLU.UnProject(p.X, view[3] - p.Y, 0, modelview, projection, view, out outX, out outY, out outZ);
			// Unprojecting at window depth 0 and then 1 gives the points on the near and far
			// planes under the cursor. The ray between them is the pick ray.
			Vector3 near = new Vector3(outX, outY, outZ);

			//
			// Get the far position
			//
			GLU.UnProject(p.X, view[3] - p.Y, 1, modelview, projection, view, out outX, out outY, out outZ);
			Vector3 far = new Vector3(outX, outY, outZ);

			// The direction is normalised, so the distance from Intersects is in world units along
			// the ray.
			Vector3 v = new Vector3(far.X - near.X, far.Y - near.Y, far.Z - near.Z);
			v = Vector3.Normalize(v);
			Ray ray = new Ray(near, v);

			//
			// Get the distance along the ray
			//
			double? distance = ray.Intersects(plane);
			// When there is no hit, a zero vector is returned with false, so callers must check
			// the result before using the point.
			if (!distance.HasValue)
			{
                intersectionPoint = new Vector3(0, 0, 0);
                return false;
			}

			//
			// Find the points
			//
			outX = ray.Position.X + (ray.Direction.X * distance.Value);
			outY = ray.Position.Y + (ray.Direction.Y * distance.Value);
			outZ = ray.Position.Z + (ray.Direction.Z * distance.Value);

			intersectionPoint =  new Vector3(outX, outY, outZ);

			return true;
		}

		/// <summary>
		/// Converts the given world coordinate to a screen coordinates using the 'Projection'
		/// matrix.  The top left of the window is assumed to be 0,0
		/// </summary>
		/// <param Name="worldPoint"></param>
		/// <returns></returns>
		public Vector3 WorldToScreen(Vector3 worldPoint)
		{
			MakeCurrent();

			//
			// Get Device setting to get dimensions
			//
			int[] view = new int[4];
			GL.GetInteger(GetPName.Viewport, view);
                
			//
			// Fetch the projection matrix
			//
			double[] projection = new double[16];
			GL.GetDouble(GetPName.ProjectionMatrix, projection);                
                
			double[] modelview = new double[16];
			GL.GetDouble(GetPName.ModelviewMatrix, modelview);

			double outX = 0;
			double outY = 0;
			double outZ = 0;

			GLU.Project(worldPoint.X, worldPoint.Y, worldPoint.Z, modelview, projection, view, out outX, out outY, out outZ);
			// The result is flipped back so that (0,0) is the top left of the window. Z stays a
			// window depth between 0 and 1.
			return new Vector3(outX, view[3] - outY, outZ);
		}

        /// <summary>
        /// Returns the depth of the centre of the view.
        /// </summary>
        /// <returns></returns>
        protected double ViewDepth()
        {
            //
            // Get the middle point of the screen.
            //
            Point p = new Point(Width / 2, Height / 2);

            //
            // Find the depth.
            //
            return ViewDepth(p);
        }

        /// <summary>
        /// Returns the depth of a pixel
        /// </summary>
        /// <param name="p">The location to check the depth</param>
        /// <returns>The depth of the matieral at that point.</returns>
        protected double ViewDepth(Point p)
        {
            float depth = 0;

            //
            // Create a circle outwards from the centre until we reach the edge
            //
            int dist = 0;

            int testSize = 50;

            // Searches outward in square rings of 50x50 pixel tiles around p and stops at the
            // first ring that has any drawn depth. The ring count is the larger side divided by
            // 50, so an 800x600 control tries at most 16 rings. If both sides are under 50, no
            // ring runs and 0 is returned.
            for (int testOffset = Width > Height ? (Width / testSize) : (Height / testSize); dist < testOffset; dist++)
            {
                depth = 0;

                int count = 0;
                int endies = -dist;
                int cursor = -dist;
                // Ring dist spans test tiles per side: dist 0 gives 1 tile, dist 1 gives 3 (8
                // tiles around the centre). At dist 0 the top and bottom rows are the same tile,
                // so it is read twice.
                int test = (dist * 2) + 1;

                for (int i = 0; i < test; i++)
                {
                    int x = endies + i;
                    int y = cursor + 0;
                    int sx = p.X - (testSize / 2) + x * testSize;
                    // Window Y is flipped to GL's bottom-left origin. The 25 pixel shift centres
                    // tile (0,0) on p, so the tile covering p spans sx to sx+49.
                    int sy = Height - p.Y - (testSize / 2) + y * testSize;
                    float[] zbuffer = new float[testSize * testSize];

                    GL.ReadPixels(sx, sy, testSize, testSize, PixelFormat.DepthComponent, PixelType.Float, zbuffer);

                    for (int j = 0; j < zbuffer.Length; j++)
                    {
                        // 1.0 is the cleared far plane and 0.0 is also treated as empty. Only the
                        // first drawn pixel of each tile is added, then the tile is left.
                        if (zbuffer[j] != 1.0f && zbuffer[j] != 0.0f)
                        {
                            count++;
                            depth += zbuffer[j];
                            break;
                        }
                    }
                }

                for (int i = 0; i < test; i++)
                {
                    int x = endies + i;
                    int y = cursor + test - 1;
                    int sx = p.X - (testSize / 2) + x * testSize;
                    int sy = Height - p.Y - (testSize / 2) + y * testSize;
                    float[] zbuffer = new float[testSize * testSize];

                    GL.ReadPixels(sx, sy, testSize, testSize, PixelFormat.DepthComponent, PixelType.Float, zbuffer);

                    for (int j = 0; j < zbuffer.Length; j++)
                    {
                        if (zbuffer[j] != 1.0f && zbuffer[j] != 0.0f)
                        {
                            count++;
                            depth += zbuffer[j];
                            break;
                        }
                    }
                }

                // The side columns skip their end tiles (test - 2), because the top and bottom
                // rows already read the corners.
                for (int i = 0; i < (test - 2); i++)
                {
                    int x = endies + 0;
                    int y = cursor + i + 1;
                    int sx = p.X - (testSize / 2) + x * testSize;
                    int sy = Height - p.Y - (testSize / 2) + y * testSize;
                    float[] zbuffer = new float[testSize * testSize];

                    GL.ReadPixels(sx, sy, testSize, testSize, PixelFormat.DepthComponent, PixelType.Float, zbuffer);

                    for (int j = 0; j < zbuffer.Length; j++)
                    {
                        if (zbuffer[j] != 1.0f && zbuffer[j] != 0.0f)
                        {
                            count++;
                            depth += zbuffer[j];
                            break;
                        }
                    }
                }

                for (int i = 0; i < (test - 2); i++)
                {
                    int x = endies + (test - 1);
                    int y = cursor + i + 1;
                    int sx = p.X - (testSize / 2) + x * testSize;
                    int sy = Height - p.Y - (testSize / 2) + y * testSize;
                    float[] zbuffer = new float[testSize * testSize];

                    GL.ReadPixels(sx, sy, testSize, testSize, PixelFormat.DepthComponent, PixelType.Float, zbuffer);

                    for (int j = 0; j < zbuffer.Length; j++)
                    {
                        if (zbuffer[j] != 1.0f && zbuffer[j] != 0.0f)
                        {
                            count++;
                            depth += zbuffer[j];
                            break;
                        }
                    }
                }

                // The result is the mean of one sample per hit tile in this ring. For example,
                // hits 0.4 and 0.6 give 0.5.
                if (count > 0)
                {
                    depth /= count;
                    break;
                }

                // With no hit, depth is set to the far plane so that running out of rings returns
                // 1. The next ring resets it to 0 before summing.
                depth = 1;
            }

            return depth;
        }
        #endregion

        #region Component Designer generated code
		
		/// <summary> 
		/// Clean up all the resources being used.
		/// </summary>
		/// <param Name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			//
			// Control
			//
			this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Name = "GLControl";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
