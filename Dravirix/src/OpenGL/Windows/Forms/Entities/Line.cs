/*
 * Draws one straight segment between two points in a single colour, with a chosen width and a
 * solid, dotted or dashed pattern, under the entity's accumulated transform.
 */
using System;
using System.Drawing;

using Dravirix.Math;


namespace Dravirix.OpenGL.Windows.Forms.Entities
{
	public class Line : Entity
	{

		private Vector3 myVertex1;
		private Vector3 myVertex2;
		private float myWidth;
		private Color myColour;
		private LineStyle myLineStyle;
		

		public Line(Vector3 v1, Vector3 v2, Color colour)
		{
			myVertex1 = v1;
			myVertex2 = v2;
			myColour = colour;
			myWidth = 1.0f;
			myLineStyle = LineStyle.Solid;
		}

		public Line(Vector3 v1, Vector3 v2, Color colour, float width)
		{
			myVertex1 = v1;
			myVertex2 = v2;
			myColour = colour;
			myWidth = width;
			myLineStyle = LineStyle.Solid;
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

		public LineStyle LineStyle
		{
			get { return myLineStyle; }
			set { myLineStyle = value; }
		}

		public float Width
		{
			get { return myWidth; }
			set { myWidth = value; }

		}

		public Color Colour
		{
			get { return myColour; }
			set { myColour = value; }
		}

		/// <summary>
		/// Any alpha below 255 counts, so a colour with alpha 254 already reports transparent.
		/// </summary>
		public override bool IsTransparent
		{
			get
			{
				if (myColour.A < 255)
					return true;
				else
					return false;
			}
		}

		protected override void DoDraw()
		{
			if (myVisibleFlag == false)
				return;

			GL.Enable(EnableCap.Blend);
			GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
			
			// The entity's index in its collection goes on the selection name stack, so drawing
			// relies on the line already belonging to a collection; the name is popped after
			// drawing.
			GL.PushName((uint)myParentCollection.IndexOf(this));

			GL.PushMatrix();
			GL.MultMatrix(myTransformationMatrix.ToArray());

			float[] orig = new float[1];

			// The current width is saved here and restored after drawing so this line's width does
			// not carry over to later drawing.
			GL.GetFloat(GetPName.LineWidth, orig);
			GL.LineWidth(myWidth);

			if ( myLineStyle == LineStyle.Dotted)
			{
				GL.LineStipple(1, 0xAAAA); //0xAAAA = 1010101010101010
				GL.Enable(EnableCap.LineStipple);
			}
			else if (myLineStyle == LineStyle.Dashed)
			{
				// Same bit pattern with a repeat factor of 3, so each bit covers three pixels and
				// gives dashes instead of single-pixel dots.
				GL.LineStipple(3, 0xAAAA); //0xAAAA = 1010101010101010
				GL.Enable(EnableCap.LineStipple);
			}

			GL.Begin(BeginMode.Lines);
			GL.Color4(myColour);
			GL.Vertex3(myVertex1.X, myVertex1.Y, myVertex1.Z);
			GL.Vertex3(myVertex2.X, myVertex2.Y, myVertex2.Z);
			GL.End();

			// Stippling is switched off after each line so a dotted or dashed pattern does not
			// leak onto later drawing.
			GL.Disable(EnableCap.LineStipple);

			GL.LineWidth(orig[0]);

			GL.PopMatrix();
			GL.PopName();

			GL.Disable(EnableCap.Blend);
		}
	}
}
