/*
 * Delegate type that frees glyph data obtained from an incremental source.
 */
namespace Evneno.PDF
{
    internal delegate void FT_Incremental_FreeGlyphDataFunc(object incremental, FT_Data data);
}
