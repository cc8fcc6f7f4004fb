/*
 * Draws a flat ring segment, the area between an inner and outer radius cut from a start angle
 * across a sweep, through a GLU quadric, filled, outlined or both according to DrawStyle. Each
 * draw applies the entity transform and then moves to Location, so Location is measured in the
 * transformed frame. The fill pass and the line pass each set their own colour and quadric style
 * before making the same GLU call. The line pass saves and restores the line width and turns
 * stippling off when it ends.
 */
using System;
using System.Drawing;

using Dravirix.OpenGL.Compatibility;
using Dravirix.Math;


namespace Dravirix.OpenGL.Windows.Forms.Entities
{
	public class PartialDisk : Entity
	{
		private Vector3 myLocation;
		private double myInnerRadius;
		private double myOuterRadius;
		private int mySlices;
		private double myStartAngle;
		private double mySweepAngle;

		private Color myFillColour;
		private Color myLineColour;
		private DrawStyle myDrawStyle;
		private LineStyle myLineStyle;
		private float myLineWidth;

		/// <summary>
		/// One handle is shared by every PartialDisk, and each constructor replaces it with a new
		/// quadric, so all instances draw with the one created last.
		/// </summary>
		private static IntPtr quadObj;


		public PartialDisk(Vector3 location, double innerRadius, double outerRadius, double startAngle, double sweepAngle)
		{
			myLocation = location;
			myInnerRadius = innerRadius;
			myOuterRadius = outerRadius;
			myStartAngle = startAngle;
			mySweepAngle = sweepAngle;

			myFillColour = Color.White;
			myLineColour = Color.Black;
			myDrawStyle = DrawStyle.Fill;
			myLineStyle = LineStyle.Solid;
			myLineWidth = 1.0f;
			// Defaults: white fill, black solid outline one unit wide, fill only, 20 slices.
			mySlices = 20;

			quadObj = Dravirix.OpenGL.Compatibility.GLU.NewQuadric();
		}


		public PartialDisk(Vector3 location, double innerRadius, double outerRadius, double startAngle, double sweepAngle, Color fillColour)
			: this(location, innerRadius, outerRadius, startAngle, sweepAngle)
		{
			myFillColour = fillColour;
		}

		public double StartAngle
		{
			get { return myStartAngle; }
			set { myStartAngle = value; }
		}

		public double SweepAngle
		{
			get { return mySweepAngle; }
			set { mySweepAngle = value; }
		}

		public double OuterRadius
		{
			get { return myOuterRadius; }
			set { myOuterRadius = value; }
		}

		public double InnerRadius
		{
			get { return myInnerRadius; }
			set { myInnerRadius = value; }
		}

		public Vector3 Location
		{
			get { return myLocation; }
			set { myLocation = value; }
		}

		public int Slices
		{
			get { return mySlices; }
			set { mySlices = value; }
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

			// With neither flag set there is nothing to draw, so blending, the name stack and the
			// matrix push are all skipped.
			if (myDrawStyle == DrawStyle.None)
				return;

			GL.Enable(EnableCap.Blend);
			GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
			
			GL.PushName((uint)myParentCollection.IndexOf(this));

			GL.PushMatrix();
			GL.MultMatrix(myTransformationMatrix.ToArray());
			GL.Translate(myLocation.X, myLocation.Y, myLocation.Z);

			// Fill and Line are flags that can both be set; the fill is drawn first so the outline
			// lands on top of it.
			if ((myDrawStyle & DrawStyle.Fill) == DrawStyle.Fill)
			{
				GL.Color4(myFillColour);
				Dravirix.OpenGL.Compatibility.GLU.QuadricDrawStyle(quadObj, Dravirix.OpenGL.Compatibility.QuadricDrawStyle.Fill);

				Dravirix.OpenGL.Compatibility.GLU.QuadricNormal(quadObj, Dravirix.OpenGL.Compatibility.QuadricNormal.Smooth);
				Dravirix.OpenGL.Compatibility.GLU.QuadricOrientation(quadObj, Dravirix.OpenGL.Compatibility.QuadricOrientation.Outside);
				// Slices is passed both as the slice count and as the ring count.
				Dravirix.OpenGL.Compatibility.GLU.PartialDisk(quadObj, myInnerRadius, myOuterRadius, mySlices, mySlices, myStartAngle, mySweepAngle);
			}
			
			if ((myDrawStyle & DrawStyle.Line) == DrawStyle.Line)
			{
				float[] orig = new float[1];

				// The current width is saved here and restored at the end of the pass so the
				// outline width does not carry over.
				GL.GetFloat(GetPName.LineWidth, orig);
				GL.LineWidth(myLineWidth);

				// Solid turns stippling off explicitly instead of relying on earlier state; dotted
				// draws one pixel in every eight, dashed eight on and eight off.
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
				Dravirix.OpenGL.Compatibility.GLU.QuadricDrawStyle(quadObj, Dravirix.OpenGL.Compatibility.QuadricDrawStyle.Line);
				Dravirix.OpenGL.Compatibility.GLU.QuadricNormal(quadObj, Dravirix.OpenGL.Compatibility.QuadricNormal.Smooth);
				Dravirix.OpenGL.Compatibility.GLU.QuadricOrientation(quadObj, Dravirix.OpenGL.Compatibility.QuadricOrientation.Outside);

				Dravirix.OpenGL.Compatibility.GLU.PartialDisk(quadObj, myInnerRadius, myOuterRadius, mySlices, mySlices, myStartAngle, mySweepAngle);

				GL.Disable(EnableCap.LineStipple);

				GL.LineWidth(orig[0]);
			}

			// Pops run in reverse order of the pushes so the matrix and name stacks are back to
			// their earlier depth for the next entity.
			GL.PopMatrix();
			GL.PopName();

			GL.Disable(EnableCap.Blend);
		}
	}
}
