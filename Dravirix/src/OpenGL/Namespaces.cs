// Namespaces the OpenGL files import but whose members none of them use.

namespace Dravirix.Drawing
{
}

namespace Dravirix.OpenGL.Windows.Forms.Events
{
}
