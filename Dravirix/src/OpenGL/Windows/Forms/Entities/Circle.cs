/*
 * Draws a circle entity as a filled disc, an outline or both, in its local XY plane and centred on
 * myLocation after the inherited transformation. With AlwaysFaceCamera set, it multiplies in the
 * inverse of the current modelview's Rotation so the disc is turned toward the viewer. The
 * property setters only store values that the next draw reads.
 */
using System;
using System.Drawing;
using Dravirix.Math;
using Dravirix.OpenGL.Compatibility;

namespace Dravirix.OpenGL.Windows.Forms.Entities
{
  public class Circle:Entity
  {
    Vector3 myLocation;
    double myRadius;
    Color myFillColour;
    Color myLineColour;
    DrawStyle myDrawStyle;
    LineStyle myLineStyle;
    float myLineWidth;
    /// <summary>
    /// Read only in DoDraw; false by default.
    /// </summary>
    bool myAlwaysFaceCameraFlag;
    public Circle(Vector3 location,double radius)
    {
      myLocation=location;
      myRadius=radius;
      myFillColour=Color.White;
      myLineColour=Color.Black;
      myDrawStyle=DrawStyle.Fill;
      myLineStyle=LineStyle.Solid;
      myLineWidth=1.0f;
      myAlwaysFaceCameraFlag=false;
    }
    public Circle(Vector3 location,double radius,Color fillColour)
      :this(location,radius)
    {
      myFillColour=fillColour;
    }
    public bool AlwaysFaceCamera
    {
      get
      {
        return myAlwaysFaceCameraFlag;
      }
      set
      {
        myAlwaysFaceCameraFlag=value;
      }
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
    public double Radius
    {
      get
      {
        return myRadius;
      }
      set
      {
        myRadius=value;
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
    public override bool IsTransparent
    {
      get
      {
        // Transparent only when a part selected by DrawStyle has alpha below 255, tested bitwise
        // as in Box.
        if ((myDrawStyle&DrawStyle.Fill)==DrawStyle.Fill&&(myFillColour.A!=255))
          return true;
        if ((myDrawStyle&DrawStyle.Line)==DrawStyle.Line&&(myLineColour.A!=255))
          return true;
        return false;
      }
    }
    protected override void DoDraw()
    {
      if (myVisibleFlag==false)
        return;
      if (myDrawStyle==DrawStyle.None)
        return;
      GL.PushName((uint)myParentCollection.IndexOf(this));
      GL.Enable(EnableCap.Blend);
      GL.BlendFunc(BlendingFactorSrc.SrcAlpha,BlendingFactorDest.OneMinusSrcAlpha);
      GL.PushMatrix();
      GL.MultMatrix(myTransformationMatrix.ToArray());
      // Translating before the facing rotation makes that rotation pivot on the circle's centre
      // rather than the parent origin.
      GL.Translate(myLocation.X,myLocation.Y,myLocation.Z);
      if (myAlwaysFaceCameraFlag)
      {
        // The modelview is read back as 16 doubles; the inverse of its Rotation part is multiplied
        // in so the disc, drawn in the XY plane, is turned back toward the viewer.
        double[] currentmodelviewmatrix=new double[16];
        GL.GetDouble(GetPName.ModelviewMatrix,currentmodelviewmatrix);
        Matrix4 m=new Matrix4(currentmodelviewmatrix);
        m=m.Rotation;
        m=Matrix4.Invert(m);
        GL.MultMatrix(m);
      }
      if ((myDrawStyle&DrawStyle.Fill)==DrawStyle.Fill)
      {
			  GL.Color4(myFillColour);
  		  GL.Begin(BeginMode.TriangleFan);
  		  // The fan starts at the centre; the loop n=0..300 gives 301 rim points, the last at
  		  // angle 2π and equal to the first, so the fan closes. Example: n=75 gives angle π/2 and
  		  // the point (0, radius).
  		  GL.Vertex2(0,0);
  		  for (int n=0;n<=300;n++)
  		  {
  		    double angle=2*System.Math.PI*n/300;
  		    double x=System.Math.Cos(angle);
  		    double y=System.Math.Sin(angle);
  		    GL.Vertex2(x*myRadius,y*myRadius);
  		  }
  		  GL.End();
      }
      if ((myDrawStyle&DrawStyle.Line)==DrawStyle.Line)
      {
        float[] wasLineWidth=new float[1];
        GL.GetFloat(GetPName.LineWidth,wasLineWidth);
        GL.LineWidth(myLineWidth);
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
  		  GL.Begin(BeginMode.LineLoop);
  		  // The same 301 rim points are joined into a closed outline.
  		  for (int n=0;n<=300;n++)
  		  {
  		    double angle=2*System.Math.PI*n/300;
  		    double x=System.Math.Cos(angle);
  		    double y=System.Math.Sin(angle);
  		    GL.Vertex2(x*myRadius,y*myRadius);
  		  }
  		  GL.End();
        // Stippling is turned off and the saved line width restored, so later entities draw with
        // their own settings.
        GL.Disable(EnableCap.LineStipple);
        GL.LineWidth(wasLineWidth[0]);
      }
      GL.PopMatrix();
      GL.Disable(EnableCap.Blend);
      GL.PopName();
    }
  }
}
