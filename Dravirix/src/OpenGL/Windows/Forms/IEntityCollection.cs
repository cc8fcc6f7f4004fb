/*
 * Declares entity lookup by index and membership, the owning GLControlEx panel, and moving an
 * entity to front or back.
 */
using Dravirix.OpenGL.Windows.Forms.Entities;

namespace Dravirix.OpenGL.Windows.Forms
{
    public interface IEntityCollection
    {
        int IndexOf(Entity item);
        bool Contains(Entity item);
        GLControlEx Panel { get; }
        void MoveToFront(Entity item);
        void MoveToBack(Entity item);
    }
}
