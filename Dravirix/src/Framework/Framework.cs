/// <summary>
/// The namespace earthing files import. It holds no types the library uses.
/// </summary>
namespace Dravirix.Framework
{
}
