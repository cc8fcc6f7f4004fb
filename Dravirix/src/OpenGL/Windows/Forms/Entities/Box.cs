/*
 * Describes a rectangular box entity and draws it with immediate-mode OpenGL calls. The caller
 * either gives a centre and sizes directly, or passes corners. The corner constructors check that
 * the front corners form a rectangle, rotate them into an axis-aligned frame to measure width and
 * depth, and keep those rotations in myLocalRotationMatrix. DoDraw applies the inherited
 * transformation, then that local matrix, then a translation to myLocation. It then emits the box
 * with its front face at z=0 reaching back to z=-height, filled, outlined or both as DrawStyle
 * selects. The property setters only store values that the next draw reads.
 */
using System;
using System.Drawing;
using Dravirix.Math;
using Dravirix.OpenGL.Compatibility;

namespace Dravirix.OpenGL.Windows.Forms.Entities
{
  public class Box:Entity
  {
    /// <summary>
    /// Point the box's X/Y footprint is centred on; the corner constructors set it to the centre of
    /// the front rectangle, mapped back into the caller's coordinates.
    /// </summary>
    Vector3 myLocation;
    double myWidth;
    double myDepth;
		double myHeight;
    Color myFillColour;
		Color myLineColour;
    DrawStyle myDrawStyle;
    LineStyle myLineStyle;
    float myLineWidth;
    /// <summary>
    /// Extra transform applied between the inherited transformation and the translation in DoDraw;
    /// identity for the size-based constructors, built from the two alignment rotations by the
    /// corner constructors.
    /// </summary>
    Matrix4 myLocalRotationMatrix;
    /// <summary>
    /// Defaults are a white fill, black lines, filled style, solid lines of width 1 and no local
    /// rotation; the corner constructors set the same values themselves instead of chaining here.
    /// </summary>
    public Box(Vector3 location,double width,double depth,double height)
    {
      myWidth=width;
      myDepth=depth;
			myHeight=height;
			myLocation=location;
      myFillColour=Color.White;
			myLineColour=Color.Black;
			myDrawStyle=DrawStyle.Fill;
      myLineStyle=LineStyle.Solid;
      myLineWidth=1.0f;
      myLocalRotationMatrix=Matrix4.Identity;
    }
    public Box(Vector3 location,double width,double depth,double height,Color fillColour)
      :this(location,width,depth,height)
    {
      myFillColour=fillColour;
    }
    //This is a special case unfortunately since the box points are generated in an anti-clockwise fashion rather than clockwise!
    public Box(Vector3 frontTopLeft,Vector3 frontTopRight,Vector3 frontBottomRight,Vector3 frontBottomLeft,double height)
    {
      // a and d are the top and bottom edges, b and c the right and left edges; the corners form a
      // rectangle only if opposite edges are equal vectors and adjacent edges are perpendicular,
      // each within 0.00001. Example: FTL(0,2,0), FTR(4,2,0), FBR(4,0,0), FBL(0,0,0) give
      // a=d=(-4,0,0), b=c=(0,2,0) and a·b=0, so the checks pass.
      Vector3 a=frontTopLeft-frontTopRight;
      Vector3 b=frontTopRight-frontBottomRight;
      Vector3 c=frontTopLeft-frontBottomLeft;
      Vector3 d=frontBottomLeft-frontBottomRight;
      if (System.Math.Abs((a-d).Length())>0.00001)
        throw new Exception("Points must form a rectangle");
      if (System.Math.Abs((b-c).Length())>0.00001)
        throw new Exception("Points must form a rectangle");
      if (System.Math.Abs(Vector3.Dot(a,b))>0.00001)
        throw new Exception("Points must form a rectangle");

      //Calculate the angle between the top vector and up vector
      Vector3 axisVector=frontTopLeft-frontBottomLeft;
      // The acos argument is the cosine between the left edge and +Y, and the result is turned
      // from radians into degrees, the unit passed to CreateFromAxisAngle.
      axisVector.Normalise();
      Vector3 upVector=new Vector3(0.0,1.0,0.0);
      // The cross product of +Y and the left edge is perpendicular to both, so turning about it
      // changes only the edge's tilt relative to +Y.
      Vector3 rotateAxis=Vector3.Cross(upVector,axisVector);
      double angle=180/(System.Math.PI)*System.Math.Acos(Vector3.Dot(upVector,axisVector)/axisVector.Length());
      // When the left edge points straight down, the cross product is the zero vector, so X is
      // used as the axis instead; only an exact 180 is caught.
      if(angle==180) rotateAxis=new Vector3(1.0,0.0,0.0); //rotate all the way around!
      Matrix4 rotationMatrix=Matrix4.CreateFromAxisAngle(rotateAxis,-angle);
      // All four corners go through the same rotation, so the rectangle keeps its shape and side
      // lengths.
      Vector3 edgeFTL=Vector3.Transform(frontTopLeft,rotationMatrix);
      Vector3 edgeFTR=Vector3.Transform(frontTopRight,rotationMatrix);
      Vector3 edgeFBR=Vector3.Transform(frontBottomRight,rotationMatrix);
      Vector3 edgeFBL=Vector3.Transform(frontBottomLeft,rotationMatrix);
      //Now calculate the angle bewteen the left and right vector
      Vector3 axisVector2=edgeFTR-edgeFTL;
      Vector3 upVector2=new Vector3(1.0,0.0,0.0);
      Vector3 rotateAxis2=Vector3.Cross(upVector2,axisVector2);
      double angle2=180/(System.Math.PI)*System.Math.Acos(Vector3.Dot(upVector2,axisVector2)/axisVector2.Length());
      Matrix4 rotationMatrix2=Matrix4.CreateFromAxisAngle(rotateAxis2,-angle2);
      Vector3 edgeFTL2=Vector3.Transform(edgeFTL,rotationMatrix2);
      Vector3 edgeFTR2=Vector3.Transform(edgeFTR,rotationMatrix2);
      Vector3 edgeFBR2=Vector3.Transform(edgeFBR,rotationMatrix2);
      Vector3 edgeFBL2=Vector3.Transform(edgeFBL,rotationMatrix2);
      //From here we can get the Width and Depth of the box
      double boxWidth=edgeFTR2.X-edgeFTL2.X;
      double boxDepth=edgeFTL2.Y-edgeFBL2.Y;
      //Figure out the location
      Vector3 boxCenter=new Vector3(edgeFTL2.X+(edgeFTR2.X-edgeFTL2.X)/2.0,edgeFBL2.Y+(edgeFTL2.Y-edgeFBL2.Y)/2.0,edgeFTL2.Z);
      // The same two rotations with positive angles carry the centre from the aligned frame back
      // to the caller's coordinates.
      Matrix4 inverseMatrix=Matrix4.CreateFromAxisAngle(rotateAxis,angle)*Matrix4.CreateFromAxisAngle(rotateAxis2,angle2);
      Vector3 realBoxCenter=Vector3.Transform(boxCenter,inverseMatrix);
      //Use that information to set up the rest of the class
      myLocation=realBoxCenter;
      myLocalRotationMatrix=Matrix4.Identity;
      // The two positive-angle rotations are placed between a translation by the centre and one by
      // its negation; DoDraw applies this before translating to myLocation, so the box drawn
      // axis-aligned there is turned by these rotations.
      myLocalRotationMatrix=myLocalRotationMatrix*Matrix4.CreateTranslation(realBoxCenter.X,realBoxCenter.Y,realBoxCenter.Z);
      myLocalRotationMatrix=myLocalRotationMatrix*Matrix4.CreateFromAxisAngle(new Vector3(rotateAxis.X,rotateAxis.Y,rotateAxis.Z),angle);
      myLocalRotationMatrix=myLocalRotationMatrix*Matrix4.CreateFromAxisAngle(new Vector3(rotateAxis2.X,rotateAxis2.Y,rotateAxis2.Z),angle2);
      myLocalRotationMatrix=myLocalRotationMatrix*Matrix4.CreateTranslation(-realBoxCenter.X,-realBoxCenter.Y,-realBoxCenter.Z);
      myWidth=boxWidth;
      myDepth=boxDepth;
      // Height comes straight from the argument; in DoDraw it is the distance from the front face
      // at z=0 back to z=-height.
      myHeight=height;
      myFillColour=Color.White;
      myLineColour=Color.Black;
      myDrawStyle=DrawStyle.Fill;
      myLineStyle=LineStyle.Solid;
      myLineWidth=1.0f;
    }
    //This is also a special case unfortunately since the box points are generated in an anti-clockwise fashion rather than clockwise!
    public Box(Vector3 frontTopLeft,Vector3 frontTopRight,Vector3 frontBottomRight,Vector3 frontBottomLeft,Vector3 backTopLeft ,Vector3 backTopRight ,Vector3 backBottomRight,Vector3 backBottomLeft)
    {
      // Same rectangle checks as the four-corner constructor, plus one more: e, running from the
      // front top-left corner to the back top-left corner, must be perpendicular to the top edge
      // a.
      Vector3 a=frontTopLeft-frontTopRight;
      Vector3 b=frontTopRight-frontBottomRight;
      Vector3 c=frontTopLeft-frontBottomLeft;
      Vector3 d=frontBottomLeft-frontBottomRight;
      Vector3 e=frontTopLeft-backTopLeft;
      if (System.Math.Abs((a-d).Length())>0.00001)
        throw new Exception("Points must form a rectangle");
      if (System.Math.Abs((b-c).Length())>0.00001)
        throw new Exception("Points must form a rectangle");
      if (System.Math.Abs(Vector3.Dot(a,b))>0.00001)
        throw new Exception("Points must form a rectangle");
      if (System.Math.Abs(Vector3.Dot(a,e))>0.00001)
        throw new Exception("Points must form a rectangle");

      //Calculate the angle between the top vector and up vector
      Vector3 axisVector=frontTopLeft-frontBottomLeft;
      // From here the steps match the four-corner constructor: align the left edge with +Y, then
      // the top edge with +X, then measure the sizes and map the centre back.
      axisVector.Normalise();
      Vector3 upVector=new Vector3(0.0,1.0,0.0);
      Vector3 rotateAxis=Vector3.Cross(upVector,axisVector);
      double angle=180/(System.Math.PI)*System.Math.Acos(Vector3.Dot(upVector,axisVector)/axisVector.Length());
      if(angle==180) rotateAxis=new Vector3(1.0,0.0,0.0); //rotate all the way around!
      Matrix4 rotationMatrix=Matrix4.CreateFromAxisAngle(rotateAxis,-angle);
      Vector3 edgeFTL=Vector3.Transform(frontTopLeft,rotationMatrix);
      Vector3 edgeFTR=Vector3.Transform(frontTopRight,rotationMatrix);
      Vector3 edgeFBR=Vector3.Transform(frontBottomRight,rotationMatrix);
      Vector3 edgeFBL=Vector3.Transform(frontBottomLeft,rotationMatrix);
      //Now calculate the angle bewteen the left and right vector
      Vector3 axisVector2=edgeFTR-edgeFTL;
      Vector3 upVector2=new Vector3(1.0,0.0,0.0);
      Vector3 rotateAxis2=Vector3.Cross(upVector2,axisVector2);
      double angle2=180/(System.Math.PI)*System.Math.Acos(Vector3.Dot(upVector2,axisVector2)/axisVector2.Length());
      Matrix4 rotationMatrix2=Matrix4.CreateFromAxisAngle(rotateAxis2,-angle2);
      Vector3 edgeFTL2=Vector3.Transform(edgeFTL,rotationMatrix2);
      Vector3 edgeFTR2=Vector3.Transform(edgeFTR,rotationMatrix2);
      Vector3 edgeFBR2=Vector3.Transform(edgeFBR,rotationMatrix2);
      Vector3 edgeFBL2=Vector3.Transform(edgeFBL,rotationMatrix2);
      //From here we can get the Width and Depth of the box
      double boxWidth=edgeFTR2.X-edgeFTL2.X;
      double boxDepth=edgeFTL2.Y-edgeFBL2.Y;
      //Figure out the location
      Vector3 boxCenter=new Vector3(edgeFTL2.X+(edgeFTR2.X-edgeFTL2.X)/2.0,edgeFBL2.Y+(edgeFTL2.Y-edgeFBL2.Y)/2.0,edgeFTL2.Z);
      Matrix4 inverseMatrix=Matrix4.CreateFromAxisAngle(rotateAxis,angle)*Matrix4.CreateFromAxisAngle(rotateAxis2,angle2);
      Vector3 realBoxCenter=Vector3.Transform(boxCenter,inverseMatrix);
      //Use that information to set up the rest of the class
      myLocation=realBoxCenter;
      myLocalRotationMatrix=Matrix4.Identity;
      myLocalRotationMatrix=myLocalRotationMatrix*Matrix4.CreateTranslation(realBoxCenter.X,realBoxCenter.Y,realBoxCenter.Z);
      myLocalRotationMatrix=myLocalRotationMatrix*Matrix4.CreateFromAxisAngle(new Vector3(rotateAxis.X,rotateAxis.Y,rotateAxis.Z),angle);
      myLocalRotationMatrix=myLocalRotationMatrix*Matrix4.CreateFromAxisAngle(new Vector3(rotateAxis2.X,rotateAxis2.Y,rotateAxis2.Z),angle2);
      myLocalRotationMatrix=myLocalRotationMatrix*Matrix4.CreateTranslation(-realBoxCenter.X,-realBoxCenter.Y,-realBoxCenter.Z);
      myWidth=boxWidth;
      myDepth=boxDepth;
      // Height is the distance between the front and back top-left corners; for example,
      // FTL(0,2,0) and BTL(0,2,-3) give 3.
      myHeight=Vector3.Distance(frontTopLeft,backTopLeft);
      myFillColour=Color.White;
      myLineColour=Color.Black;
      myDrawStyle=DrawStyle.Fill;
      myLineStyle=LineStyle.Solid;
      myLineWidth=1.0f;
    }
		public Vector3 Location
		{
			get
			{
				return myLocation;
			}
			set
			{
				myLocation=value;
			}
		}
		public double Depth
		{
			get
			{
				return myDepth;
			}
			set
			{
				myDepth=value;
			}
		}
		public double Width
		{
			get
			{
				return myWidth;
			}
			set
			{
				myWidth=value;
			}
		}
		public double Height
		{
			get
			{
				return myHeight;
			}
			set
			{
				myHeight=value;
			}
		}
    public float LineWidth
    {
      get
      {
        return myLineWidth;
      }
      set
      {
        myLineWidth=value;
      }
    }
    public DrawStyle DrawStyle
    {
      get
      {
        return myDrawStyle;
      }
      set
      {
        myDrawStyle=value;
      }
    }
    public LineStyle LineStyle
    {
      get
      {
        return myLineStyle;
      }
      set
      {
        myLineStyle=value;
      }
    }
		public Color LineColour
		{
			get
			{
				return myLineColour;
			}
			set
			{
				myLineColour=value;
			}
		}
		public Color FillColour
		{
			get
			{
				return myFillColour;
			}
			set
			{
				myFillColour=value;
			}
		}
    /// <summary>
    /// A box counts as transparent only if a part that will be drawn has alpha below 255, so a
    /// line-only box with a translucent fill reports false. DrawStyle is tested bitwise, so a style
    /// with both the Fill and Line bits checks both colours.
    /// </summary>
    public override bool IsTransparent
    {
      get
      {
        if ((myDrawStyle&DrawStyle.Fill)==DrawStyle.Fill&&(myFillColour.A!=255))
          return true;
        if ((myDrawStyle&DrawStyle.Line)==DrawStyle.Line&&(myLineColour.A!=255))
          return true;
        return false;
      }
    }
    protected override void DoDraw()
    {
      // Invisible boxes and DrawStyle.None return before any name or matrix is pushed, so the
      // OpenGL stacks stay balanced.
      if (myVisibleFlag==false)
        return;
      if (myDrawStyle==DrawStyle.None)
        return;
      // The box's index in its parent collection goes on the OpenGL name stack so selection-mode
      // hits can be mapped back to this entity; it is popped at the end.
      GL.PushName((uint)myParentCollection.IndexOf(this));
      // Source-alpha blending lets translucent colours show what lies behind; blending is switched
      // off at the end whatever its earlier state.
      GL.Enable(EnableCap.Blend);
      GL.BlendFunc(BlendingFactorSrc.SrcAlpha,BlendingFactorDest.OneMinusSrcAlpha);
      // Order matters: the inherited transformation comes first, then the local rotation, then the
      // translation to myLocation, and PopMatrix undoes all three.
      GL.PushMatrix();
      GL.MultMatrix(myTransformationMatrix.ToArray());
      GL.MultMatrix(myLocalRotationMatrix);
      GL.Translate(myLocation.X,myLocation.Y,myLocation.Z);
			if ((myDrawStyle&DrawStyle.Fill)==DrawStyle.Fill)
			{
        GL.Color4(myFillColour);
				// Six quads, each with its outward normal: front at z=0, back at z=-height, then
				// the faces at ±depth/2 in Y and the sides at ±width/2 in X.
				GL.Begin(BeginMode.Quads);
				GL.Normal3(0,0,1);
        GL.Vertex3(-myWidth/2,-myDepth/2,0);
				GL.Vertex3(myWidth/2,-myDepth/2,0);
				GL.Vertex3(myWidth/2,myDepth/2,0);
				GL.Vertex3(-myWidth/2,myDepth/2,0);
				GL.Normal3(0,0,-1);
				GL.Vertex3(-myWidth/2,-myDepth/2,-myHeight);
				GL.Vertex3(-myWidth/2,myDepth/2,-myHeight);
				GL.Vertex3(myWidth/2,myDepth/2,-myHeight);
				GL.Vertex3(myWidth/2,-myDepth/2,-myHeight);
				GL.Normal3(0,1,0);
				GL.Vertex3(-myWidth/2,myDepth/2,-myHeight);
				GL.Vertex3(-myWidth/2,myDepth/2,0);
				GL.Vertex3(myWidth/2,myDepth/2,0);
				GL.Vertex3(myWidth/2,myDepth/2,-myHeight);
				GL.Normal3(0,-1,0);
				GL.Vertex3(-myWidth/2,-myDepth/2,-myHeight);
				GL.Vertex3(myWidth/2,-myDepth/2,-myHeight);
				GL.Vertex3(myWidth/2,-myDepth/2,0);
				GL.Vertex3(-myWidth/2,-myDepth/2,0);
				GL.Normal3(1,0,0);
				GL.Vertex3(myWidth/2,-myDepth/2,-myHeight);
				GL.Vertex3(myWidth/2,myDepth/2,-myHeight);
				GL.Vertex3(myWidth/2,myDepth/2,0);
				GL.Vertex3(myWidth/2,-myDepth/2,0);
				GL.Normal3(-1,0,0);
				GL.Vertex3(-myWidth/2,-myDepth/2,-myHeight);
				GL.Vertex3(-myWidth/2,-myDepth/2,0);
				GL.Vertex3(-myWidth/2,myDepth/2,0);
				GL.Vertex3(-myWidth/2,myDepth/2,-myHeight);
				GL.End();
			}

      if ((myDrawStyle&DrawStyle.Line)==DrawStyle.Line)
      {
        // The current line width is read first and restored after the outline, so myLineWidth does
        // not leak into later drawing.
        float[] wasLineWidth=new float[1];
        GL.GetFloat(GetPName.LineWidth,wasLineWidth);
        GL.LineWidth(myLineWidth);
        // Solid turns stippling off; Dotted and Dashed each set their own stipple pattern with
        // repeat factor 1; any other value leaves the stipple state as it was.
        if (myLineStyle==LineStyle.Solid)
        {
          GL.Disable(EnableCap.LineStipple);
        }
        else if (myLineStyle==LineStyle.Dotted)
        {
          GL.LineStipple(1,(short)0x0101);
          GL.Enable(EnableCap.LineStipple);
        }
        else if (myLineStyle==LineStyle.Dashed)
        {
          GL.LineStipple(1,(short)0x00FF);
          GL.Enable(EnableCap.LineStipple);
        }
        GL.Color4(myLineColour);
        // Twelve edges as 24 vertices, each consecutive pair forming one segment: the four edges
        // running along Z, and the four edges round the front face and four round the back, in
        // mixed order.
        GL.Begin(BeginMode.Lines);
				GL.Vertex3(myWidth/2,myDepth/2,-myHeight);
				GL.Vertex3(myWidth/2,myDepth/2,0);
				GL.Vertex3(myWidth/2,myDepth/2,0);
				GL.Vertex3(-myWidth/2,myDepth/2,0);
				GL.Vertex3(-myWidth/2,myDepth/2,0);
				GL.Vertex3(-myWidth/2,myDepth/2,-myHeight);
				GL.Vertex3(-myWidth/2,myDepth/2,-myHeight);
				GL.Vertex3(myWidth/2,myDepth/2,-myHeight);
				GL.Vertex3(-myWidth/2,-myDepth/2,-myHeight);
				GL.Vertex3(-myWidth/2,-myDepth/2,0);
				GL.Vertex3(-myWidth/2,-myDepth/2,0);
				GL.Vertex3(myWidth/2,-myDepth/2,0);
				GL.Vertex3(myWidth/2,-myDepth/2,0);
				GL.Vertex3(myWidth/2,-myDepth/2,-myHeight);
				GL.Vertex3(myWidth/2,-myDepth/2,-myHeight);
				GL.Vertex3(-myWidth/2,-myDepth/2,-myHeight);
				GL.Vertex3(-myWidth/2,-myDepth/2,0);
				GL.Vertex3(-myWidth/2,myDepth/2,0);
				GL.Vertex3(myWidth/2,-myDepth/2,0);
				GL.Vertex3(myWidth/2,myDepth/2,0);
				GL.Vertex3(-myWidth/2,-myDepth/2,-myHeight);
				GL.Vertex3(-myWidth/2,myDepth/2,-myHeight);
				GL.Vertex3(myWidth/2,-myDepth/2,-myHeight);
				GL.Vertex3(myWidth/2,myDepth/2,-myHeight);
        GL.End();
        // Stippling is always left disabled after the outline.
        GL.Disable(EnableCap.LineStipple);
        GL.LineWidth(wasLineWidth[0]);
      }
      GL.PopMatrix();
      GL.Disable(EnableCap.Blend);
      GL.PopName();
    }
  }
}
