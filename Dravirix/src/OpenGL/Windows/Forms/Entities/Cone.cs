/*
 * Draws a cone entity with GLUT's solid and wire cone routines, filled, outlined or both, after
 * the inherited transformation and a translation to myLocation. Slices sets both the slice and
 * stack counts passed to GLUT, and is 20 by default. A selection name is pushed, blending is
 * enabled, and the line width is saved and restored around the outline.
 */
using System;
using System.Drawing;
using Dravirix.Math;
using Dravirix.OpenGL.Compatibility;

namespace Dravirix.OpenGL.Windows.Forms.Entities
{
  public class Cone:Entity
  {
    double myRadius;
    double myHeight;
    Vector3 myLocation;
    /// <summary>
    /// Passed to GLUT as both slices and stacks; higher values give a smoother surface with more
    /// geometry.
    /// </summary>
    int mySlices;
    Color myFillColour;
    Color myLineColour;
    DrawStyle myDrawStyle;
    LineStyle myLineStyle;
    float myLineWidth;
    public Cone(Vector3 location,double radius,double height)
    {
      myLocation=location;
      myHeight=height;
      myRadius=radius;
      myFillColour=Color.White;
      myLineColour=Color.Black;
      myDrawStyle=DrawStyle.Fill;
      myLineStyle=LineStyle.Solid;
      myLineWidth=1.0f;
      mySlices=20;
    }
    public Cone(Vector3 location,double radius,double height,Color fillColour)
      :this(location,radius,height)
    {
      myFillColour=fillColour;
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
    public int Slices
    {
      get
      {
        return mySlices;
      }
      set
      {
        mySlices=value;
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
    public override bool IsTransparent
    {
      get
      {
        // Only the fill alpha is checked, whatever DrawStyle is, so a line-only cone with a
        // translucent line colour reports false.
        if (myFillColour.A!=255)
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
      GL.Translate(myLocation.X,myLocation.Y,myLocation.Z);
      if ((myDrawStyle&DrawStyle.Fill)==DrawStyle.Fill)
      {
        GL.Color4(myFillColour);
        // GLUT builds the cone with its base in the local z=0 plane and its apex at z=height.
        GLUT.SolidCone(myRadius,myHeight,mySlices,mySlices);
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
        // The wire cone uses the same radius, height and counts, so the outline sits on the filled
        // surface.
        GLUT.WireCone(myRadius,myHeight,mySlices,mySlices);
        GL.Disable(EnableCap.LineStipple);
        GL.LineWidth(wasLineWidth[0]);
      }
      GL.PopMatrix();
      GL.Disable(EnableCap.Blend);
      GL.PopName();
    }
  }
}
