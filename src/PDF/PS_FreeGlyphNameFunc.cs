/*
 * Delegate type releasing a glyph name obtained with a data object.
 */
namespace Evneno.PDF
{
    internal delegate void PS_FreeGlyphNameFunc(object data, string name);
}
