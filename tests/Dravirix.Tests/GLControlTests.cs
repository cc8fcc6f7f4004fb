using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using Microsoft.VisualStudio.TestTools.UnitTesting;

using Dravirix.Math;
using Dravirix.OpenGL;
using Dravirix.OpenGL.Windows.Forms;
using Dravirix.OpenGL.Windows.Forms.Entities;

namespace Dravirix.Tests
{
	/// <summary>
	/// The OpenGL view controls on screen (run under Xvfb): drawing, picking, screen and world
	/// conversion, and text.
	/// </summary>
	[TestClass]
	public class GLControlTests
	{
		/// <summary>
		/// Shows the control alone in a 200 x 200 client area and paints it once.
		/// </summary>
		private static Form Show(GLControl control)
		{
			Form form = new Form();
			form.ClientSize = new Size(200, 200);
			control.Dock = DockStyle.Fill;
			form.Controls.Add(control);
			form.Show();
			Paint(control);
			return form;
		}

		/// <summary>
		/// Repaints the control and lets the window system catch up.
		/// </summary>
		private static void Paint(Control control)
		{
			for (int i = 0; i < 5; i++)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			control.Refresh();
			Application.DoEvents();
		}

		/// <summary>
		/// What the screen shows at a point of the control.
		/// </summary>
		private static Color ScreenPixel(Control control, int x, int y)
		{
			Point at = control.PointToScreen(new Point(x, y));
			using (Bitmap bitmap = new Bitmap(1, 1))
			{
				using (Graphics graphics = Graphics.FromImage(bitmap))
					graphics.CopyFromScreen(at, Point.Empty, new Size(1, 1));
				return bitmap.GetPixel(0, 0);
			}
		}

		/// <summary>
		/// How many pixels of a control's rectangle are mostly white.
		/// </summary>
		private static int WhitePixels(Control control, System.Drawing.Rectangle area)
		{
			using (Bitmap bitmap = new Bitmap(area.Width, area.Height))
			{
				using (Graphics graphics = Graphics.FromImage(bitmap))
					graphics.CopyFromScreen(control.PointToScreen(area.Location), Point.Empty, area.Size);
				int count = 0;
				for (int x = 0; x < area.Width; x++)
				{
					for (int y = 0; y < area.Height; y++)
					{
						Color c = bitmap.GetPixel(x, y);
						if (c.R > 128 && c.G > 128 && c.B > 128)
							count++;
					}
				}
				return count;
			}
		}

		/// <summary>
		/// A red square drawn in the DrawScene event shows in the middle of the view on a black
		/// background, and the axis symbol's blue panel sits in the bottom-left corner; orthographic
		/// projection and a rotation of the scene both change what is shown.
		/// </summary>
		[TestMethod]
		public void GLControlDrawsTheSceneAndAxisSymbolAndRotates()
		{
			GLControl control = new GLControl();
			control.DrawScene += delegate
			{
				GL.Begin(BeginMode.Quads);
				GL.Color3(1.0, 0.0, 0.0);
				GL.Vertex3(-10.0, -10.0, 0.0);
				GL.Vertex3(10.0, -10.0, 0.0);
				GL.Vertex3(10.0, 10.0, 0.0);
				GL.Vertex3(-10.0, 10.0, 0.0);
				GL.End();
			};
			using (Form form = Show(control))
			{
				Assert.AreEqual(Color.FromArgb(255, 0, 0).ToArgb(), ScreenPixel(control, 100, 100).ToArgb(), "square in the middle");
				Assert.AreEqual(Color.Black.ToArgb(), ScreenPixel(control, 190, 10).ToArgb(), "background");
				Assert.AreEqual(Color.CornflowerBlue.ToArgb(), ScreenPixel(control, 5, 195).ToArgb(), "axis symbol panel");

				// Orthographic with the default box of 2 across: the square fills the view.
				control.Camera.ProjectionMode = ProjectionType.Orthographic;
				control.Camera.Orthographic.Near = 1;
				control.Camera.Orthographic.Far = 1000;
				Paint(control);
				Assert.AreEqual(Color.FromArgb(255, 0, 0).ToArgb(), ScreenPixel(control, 190, 10).ToArgb(), "orthographic square");

				// Turning the square 90 degrees about the vertical axis leaves it edge on.
				control.Camera.ProjectionMode = ProjectionType.Perspective;
				control.RotateScene(Vector3.Zero, new Dravirix.Math.Quaternion(0, System.Math.Sqrt(0.5), 0, System.Math.Sqrt(0.5)));
				Paint(control);
				Assert.AreEqual(Color.Black.ToArgb(), ScreenPixel(control, 70, 100).ToArgb(), "square edge on");
			}
		}

		/// <summary>
		/// SelectEntities names the entity under the point by its index, a folder's child by the
		/// folder's index followed by the child's, and nothing where no entity is drawn.
		/// </summary>
		[TestMethod]
		public void GLControlExPicksTheEntityUnderThePoint()
		{
			GLControlEx control = new GLControlEx();
			control.Entities.Add(new Line(new Vector3(-20, 0, 0), new Vector3(20, 0, 0), Color.Yellow, 3));
			Folder folder = new Folder();
			control.Entities.Add(folder);
			folder.Entities.Add(new Line(new Vector3(-20, 20, 0), new Vector3(20, 20, 0), Color.Yellow, 3));
			folder.Entities.Add(new Sphere(new Vector3(0, -20, 0), 3, Color.Green));
			using (Form form = Show(control))
			{
				List<HitResult> line = control.SelectEntities(new Point(130, 100));
				Assert.AreEqual(1, line.Count);
				Assert.AreEqual(0u, line[0].Name);

				Vector3 sphere = control.WorldToScreen(new Vector3(0, -20, 0));
				List<HitResult> child = control.SelectEntities(new Point((int)sphere.X, (int)sphere.Y));
				Assert.AreEqual(1, child.Count);
				Assert.AreEqual(1u, child[0].Name);
				CollectionAssert.AreEqual(new uint[] { 1 }, child[0].Names);

				Assert.AreEqual(0, control.SelectEntities(new Point(150, 150)).Count);
			}
		}

		/// <summary>
		/// A world point projected to the screen comes back through the ray and plane conversion,
		/// and the depth-buffer conversion finds the drawn surface under the cursor.
		/// </summary>
		[TestMethod]
		public void ScreenAndWorldConvertBothWays()
		{
			GLControlEx control = new GLControlEx();
			control.InitialiseOpenGL += delegate { GL.Enable(EnableCap.DepthTest); };
			control.Entities.Add(new Dravirix.OpenGL.Windows.Forms.Entities.Rectangle(new Vector3(0, 0, 10), 40, 40, Color.Gray));
			using (Form form = Show(control))
			{
				Vector3 screen = control.WorldToScreen(new Vector3(5, 8, 0));
				Assert.IsTrue(screen.X > 100 && screen.Y < 100, "world X right and Y up is screen right and up");

				Vector3 world;
				Assert.IsTrue(control.ScreenToWorld(new PointF((float)screen.X, (float)screen.Y), new Plane(new Vector3(0, 0, 1), 0), out world));
				Assert.AreEqual(5, world.X, 0.05);
				Assert.AreEqual(8, world.Y, 0.05);
				Assert.AreEqual(0, world.Z, 1e-6);

				Assert.IsTrue(control.ScreenToWorld(new Point(100, 100), out world));
				Assert.AreEqual(10, world.Z, 0.2, "depth of the rectangle");
			}
		}

		/// <summary>
		/// Outline text and bitmap text both put white glyph pixels in the view; a character with
		/// no glyph (code above 255) is left out instead of stopping the drawing.
		/// </summary>
		[TestMethod]
		public void TextWriterWritesOutlineAndBitmapText()
		{
			GLControl control = new GLControl();
			control.AxisSymbol.Visible = false;
			Font font = new Font(FontFamily.GenericSansSerif, 12);
			control.DrawScene += delegate
			{
				GL.Color3(1.0, 1.0, 1.0);
				Dravirix.OpenGL.TextWriter.GetOutlineWriter(control.DeviceContext, font).Write("MMM\u03a9", 10, new Vector3(-20, 10, 0));
				GL.WindowPos2(20, 20);
				Dravirix.OpenGL.TextWriter.GetBitmapWriter(control.DeviceContext, font).Write("MMMM\u03a9", 1, Vector3.Zero);
			};
			using (Form form = Show(control))
			{
				Assert.IsTrue(WhitePixels(control, new System.Drawing.Rectangle(0, 0, 200, 100)) > 200, "outline text in the top half");
				Assert.IsTrue(WhitePixels(control, new System.Drawing.Rectangle(20, 160, 60, 20)) > 20, "bitmap text at the raster position");
			}
		}

		/// <summary>
		/// A label of two lines whose text holds a character with no glyph (code above 255) draws
		/// the rest.
		/// </summary>
		[TestMethod]
		public void LabelDrawsItsLinesLeavingOutCharactersWithoutGlyphs()
		{
			GLControlEx control = new GLControlEx();
			control.AxisSymbol.Visible = false;
			Dravirix.OpenGL.Windows.Forms.Entities.Label label = new Dravirix.OpenGL.Windows.Forms.Entities.Label(new Vector3(0, 0, 0), "MM\u03a9" + Environment.NewLine + "MM");
			label.TextColour = Color.White;
			control.Entities.Add(label);
			control.Camera.Location = new Vector3(0, 0, 5);
			using (Form form = Show(control))
				Assert.IsTrue(WhitePixels(control, new System.Drawing.Rectangle(0, 0, 200, 200)) > 200, "label text");
		}

		/// <summary>
		/// The select buffer overload taking one variable lets the hits that selection writes later
		/// fill that variable only, not the memory after it.
		/// </summary>
		[TestMethod]
		public void SelectBufferIntoOneVariableWritesNothingPastIt()
		{
			GLControl control = new GLControl();
			control.AxisSymbol.Visible = false;
			int[] sentinels = new int[2];
			control.DrawScene += delegate
			{
				SelectTarget target = new SelectTarget();
				target.Sentinel = 12345;
				GL.SelectBuffer(3, out target.Hits);
				GL.RenderMode(RenderingMode.Select);
				GL.InitNames();
				GL.PushName(7);
				GL.Begin(BeginMode.Quads);
				GL.Vertex3(-10.0, -10.0, 0.0);
				GL.Vertex3(10.0, -10.0, 0.0);
				GL.Vertex3(10.0, 10.0, 0.0);
				GL.Vertex3(-10.0, 10.0, 0.0);
				GL.End();
				GL.RenderMode(RenderingMode.Render);
				sentinels[0] = target.Sentinel;
				sentinels[1] = target.After;
			};
			using (Form form = Show(control))
				CollectionAssert.AreEqual(new int[] { 12345, 0 }, sentinels);
		}

		/// <summary>
		/// One select buffer variable with the memory that follows it.
		/// </summary>
		private struct SelectTarget
		{
			public int Hits;
			public int Sentinel;
			public int After;
		}
	}
}
