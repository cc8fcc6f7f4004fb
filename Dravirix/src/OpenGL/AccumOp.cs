/*
 * Gives each accumulation operation a fixed integer code.
 */
namespace Dravirix.OpenGL {
    public enum AccumOp {
        Accum = 256,
        Load = 257,
        Return = 258,
        Mult = 259,
        Add = 260
    }
}
