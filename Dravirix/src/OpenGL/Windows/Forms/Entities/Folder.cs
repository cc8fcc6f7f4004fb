/*
 * Groups child entities under one transformation: drawing a folder applies its own matrix and then
 * draws each child, so child transforms compose with it, and the folder counts as transparent when
 * any child does.
 */
using System;
using Dravirix.OpenGL.Compatibility;

namespace Dravirix.OpenGL.Windows.Forms.Entities
{
  public class Folder:Entity
  {
    FolderEntityCollection myEntities;
    public Folder()
      :base()
    {
      myEntities=new FolderEntityCollection(this);
    }
    public FolderEntityCollection Entities
    {
      get
      {
        return myEntities;
      }
    }
    public override bool IsTransparent
    {
      get
      {
        // An empty folder reports false.
        foreach (Entity e in myEntities)
        {
          if (e.IsTransparent)
            return true;
        }
        return false;
      }
    }
    protected override void DoDraw()
    {
      if (myVisibleFlag==false)
        return;
      // Children push their own names inside this one, so a selection hit records the folder's
      // index and then the child's.
      GL.PushName((uint)myParentCollection.IndexOf(this));
			GL.PushMatrix();
      GL.MultMatrix(myTransformationMatrix.ToArray());
			foreach (Entity e in myEntities)
			{
        e.Draw();
			}
			GL.PopMatrix();
      GL.PopName();
    }
  }
}
