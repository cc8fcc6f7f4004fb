/*
 * Adapts a caller-supplied delegate into an entity: DoDraw calls it with the item itself as
 * sender, skipping the call while the inherited visibility flag is false, and IsTransparent always
 * reports opaque.
 */
namespace Dravirix.OpenGL.Windows.Forms.Entities
{
    public class UserDrawnItem : Entity
    {
        private DrawMethod myDrawMethod;

        public delegate void DrawMethod(object sender);

        public UserDrawnItem(DrawMethod draw)
        {
            myDrawMethod = draw;
        }

        public override bool IsTransparent
        {
            get
            {
                return false;
            }
        }

        protected override void DoDraw()
        {
            if (!myVisibleFlag)
            {
                return;
            }

            myDrawMethod(this);
        }
    }
}
