/*
 * Delegate type returning a glyph name for an index from a data object.
 */
namespace Evneno.PDF
{
    internal delegate string PS_GetGlyphNameFunc(object data, uint string_index);
}
