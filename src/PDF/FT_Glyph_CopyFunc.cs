/*
 * Delegate type copying one glyph into another, returning an int.
 */
namespace Evneno.PDF
{
    internal delegate int FT_Glyph_CopyFunc(FT_Glyph source, FT_Glyph target);
}
