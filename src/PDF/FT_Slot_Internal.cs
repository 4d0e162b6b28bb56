/*
 * Per-slot state: a glyph loader, flags, a transformed flag with its matrix and delta, and hints.
 */
namespace Evneno.PDF
{
using System;

internal class FT_Slot_Internal
{
    internal FT_GlyphLoader loader;
    internal uint flags;
    internal bool glyph_transformed ;
    internal FT_Matrix glyph_matrix;
    internal FT_Vector glyph_delta;
    internal Object glyph_hints ;

} ;
}
