/*
 * Delegate type mapping a glyph name to a Unicode value.
 */
namespace Evneno.PDF
{
    internal delegate uint PS_Unicode_ValueFunc(string glyph_name);
}
