/*
 * Draws the GLUT teapot scaled by Size at Location, filled, as a wireframe or both according to
 * DrawStyle. The same GLUT call serves both passes, switched by its draw style argument, with
 * colour and line settings set before each pass. Location is applied after the entity transform,
 * so it is measured in the transformed frame.
 */
using System;
using System.Drawing;

using Dravirix.OpenGL.Compatibility;
using Dravirix.Math;


namespace Dravirix.OpenGL.Windows.Forms.Entities
{
	public class Teapot : Entity
	{

		private Vector3 myLocation;
		private double mySize;

		private Color myFillColour;
		private Color myLineColour;
		private DrawStyle myDrawStyle;
		private LineStyle myLineStyle;
		private float myLineWidth;



		/// <summary>
		/// Defaults: white fill, black solid outline one unit wide, fill only.
		/// </summary>
		public Teapot(Vector3 location, double size)
		{
			myLocation = location;
			mySize = size;

			myFillColour = Color.White;
			myLineColour = Color.Black;
			myDrawStyle = DrawStyle.Fill;
			myLineStyle = LineStyle.Solid;
			myLineWidth = 1.0f;
		}


		public Teapot(Vector3 location, double size, Color fillColour)
			: this(location, size)
		{
			myFillColour = fillColour;
		}

		public double Size
		{
			get { return mySize; }
			set { mySize = value; }
		}

		public Vector3 Location
		{
			get { return myLocation; }
			set { myLocation = value; }
		}

		public float LineWidth
		{
			get { return myLineWidth; }
			set { myLineWidth = value; }
		}

		public DrawStyle DrawStyle
		{
			get { return myDrawStyle; }
			set { myDrawStyle = value; }
		}

		public LineStyle LineStyle
		{
			get { return myLineStyle; }
			set { myLineStyle = value; }
		}

		public Color LineColour
		{
			get { return myLineColour; }
			set { myLineColour = value; }
		}

		public Color FillColour
		{
			get { return myFillColour; }
			set { myFillColour = value; }
		}

		/// <summary>
		/// Only the passes that will be drawn count: a translucent line colour is ignored while
		/// DrawStyle lacks the Line flag.
		/// </summary>
		public override bool IsTransparent
		{
			get
			{
				if ((myDrawStyle & DrawStyle.Fill) == DrawStyle.Fill)
					if (myFillColour.A < 255)
						return true;

				if ((myDrawStyle & DrawStyle.Line) == DrawStyle.Line)
					if (myLineColour.A < 255)
						return true;

				return false;
			}
		}

		protected override void DoDraw()
		{
			if (myVisibleFlag == false)
				return;

			if (myDrawStyle == DrawStyle.None)
				return;

			GL.Enable(EnableCap.Blend);
			GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
			
			// The index in the parent collection goes on the selection name stack, so the teapot
			// must already belong to a collection when drawn.
			GL.PushName((uint)myParentCollection.IndexOf(this));

			GL.PushMatrix();
			GL.MultMatrix(myTransformationMatrix.ToArray());
			GL.Translate(myLocation.X, myLocation.Y, myLocation.Z);

			// The solid pass runs first so the wireframe is drawn over it when both flags are set.
			if ((myDrawStyle & DrawStyle.Fill) == DrawStyle.Fill)
			{
				GL.Color4(myFillColour);
				Dravirix.OpenGL.Compatibility.GLUT.Teapot(14, mySize, QuadricDrawStyle.Fill);
			}
			
			if ((myDrawStyle & DrawStyle.Line) == DrawStyle.Line)
			{
				float[] orig = new float[1];

				// The current width is saved here and restored after the wire pass so it does not
				// carry over.
				GL.GetFloat(GetPName.LineWidth, orig);
				GL.LineWidth(myLineWidth);

				// Solid disables stippling explicitly; dotted draws one pixel in every eight,
				// dashed eight on and eight off.
				if (myLineStyle == LineStyle.Solid)
					GL.Disable(EnableCap.LineStipple);
				else if (myLineStyle == LineStyle.Dotted)
				{
					GL.LineStipple(1, 0x0101);  //0x0101 = 0000000100000001
					GL.Enable(EnableCap.LineStipple);
				}
				else if (myLineStyle == LineStyle.Dashed)
				{
					GL.LineStipple(1, 0x00FF);  //0x00FF = 0000000011111111
					GL.Enable(EnableCap.LineStipple);
				}

				GL.Color4(myLineColour);
				Dravirix.OpenGL.Compatibility.GLUT.Teapot(14, mySize, QuadricDrawStyle.Line);


				GL.Disable(EnableCap.LineStipple);

				GL.LineWidth(orig[0]);
			}

			// Pops mirror the pushes in reverse order so both stacks return to their earlier
			// depth.
			GL.PopMatrix();
			GL.PopName();

			GL.Disable(EnableCap.Blend);
		}
	}
}
