/*
 * Delegate type called to finish a glyph; returns nothing.
 */
namespace Evneno.PDF
{
    internal delegate void FT_Glyph_DoneFunc(FT_Glyph glyph);
}
