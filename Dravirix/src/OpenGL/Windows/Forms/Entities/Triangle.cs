/*
 * Draws a triangle from three vertices given directly in the entity's local frame, as a filled
 * face, an outline or both according to DrawStyle. There is no Location offset, so moving it means
 * changing the vertices or the transform. The outline pass saves and restores the line width and
 * clears stippling afterwards.
 */
using System;
using System.Drawing;

using Dravirix.Math;


namespace Dravirix.OpenGL.Windows.Forms.Entities
{
	public class Triangle : Entity
	{
		private Vector3 myVertex1;
		private Vector3 myVertex2;
		private Vector3 myVertex3;

		private Color myFillColour;
		private Color myLineColour;
		private DrawStyle myDrawStyle;
		private LineStyle myLineStyle;
		private float myLineWidth;

		/// <summary>
		/// Defaults: white fill, black solid outline one unit wide, fill only.
		/// </summary>
		public Triangle(Vector3 v1, Vector3 v2, Vector3 v3)
		{
			myVertex1 = v1;
			myVertex2 = v2;
			myVertex3 = v3;

			myFillColour = Color.White;
			myLineColour = Color.Black;
			myDrawStyle = DrawStyle.Fill;
			myLineStyle = LineStyle.Solid;
			myLineWidth = 1.0f;
		}

		public Triangle(Vector3 v1, Vector3 v2, Vector3 v3, Color fillColour)
			: this(v1, v2, v3)
		{
			myFillColour = fillColour;
		}

		public Vector3 Vertex1
		{
			get { return myVertex1; }
			set { myVertex1 = value; }
		}

		public Vector3 Vertex2
		{
			get { return myVertex2; }
			set { myVertex2 = value; }
		}

		public Vector3 Vertex3
		{
			get { return myVertex3; }
			set { myVertex3 = value; }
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
			
			// The index in the parent collection goes on the selection name stack, so the triangle
			// must already belong to a collection when drawn.
			GL.PushName((uint)myParentCollection.IndexOf(this));

			GL.PushMatrix();
			GL.MultMatrix(myTransformationMatrix.ToArray());

			// The face is drawn first so the outline lands on top when both flags are set.
			if ((myDrawStyle & DrawStyle.Fill) == DrawStyle.Fill)
			{
				GL.Color4(myFillColour);

				GL.Begin(BeginMode.Triangles);
				GL.Vertex3(myVertex1.X, myVertex1.Y, myVertex1.Z);
				GL.Vertex3(myVertex2.X, myVertex2.Y, myVertex2.Z);
				GL.Vertex3(myVertex3.X, myVertex3.Y, myVertex3.Z);
				GL.End();
			}
			
			if ((myDrawStyle & DrawStyle.Line) == DrawStyle.Line)
			{
				float[] orig = new float[1];

				// The current width is saved here and restored after the outline so it does not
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

				// The outline is sent as separate line pairs, so each corner goes twice: edges
				// 1-2, 2-3 and 3-1 take six vertices for three edges.
				GL.Begin(BeginMode.Lines);
				GL.Vertex3(myVertex1.X, myVertex1.Y, myVertex1.Z);
				GL.Vertex3(myVertex2.X, myVertex2.Y, myVertex2.Z);

				GL.Vertex3(myVertex2.X, myVertex2.Y, myVertex2.Z);
				GL.Vertex3(myVertex3.X, myVertex3.Y, myVertex3.Z);

				GL.Vertex3(myVertex3.X, myVertex3.Y, myVertex3.Z);
				GL.Vertex3(myVertex1.X, myVertex1.Y, myVertex1.Z);
				GL.End();

				GL.Disable(EnableCap.LineStipple);

				GL.LineWidth(orig[0]);
			}

			// Pops mirror the pushes in reverse order so the matrix and name stacks are back to
			// their earlier depth for the next entity.
			GL.PopMatrix();
			GL.PopName();

			GL.Disable(EnableCap.Blend);
		}
	}
}
