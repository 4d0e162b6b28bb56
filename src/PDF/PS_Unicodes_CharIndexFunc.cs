/*
 * Delegate type mapping a Unicode value to a glyph index.
 */
namespace Evneno.PDF
{
    internal delegate uint PS_Unicodes_CharIndexFunc(PS_Unicodes unicodes, uint unicode);
}
