/*
 * Factory delegate type that creates a new FT_Glyph object.
 */
namespace Evneno.PDF
{
    internal delegate FT_Glyph FT_Glyph_Creator();
}
