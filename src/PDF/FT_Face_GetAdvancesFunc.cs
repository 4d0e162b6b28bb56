/*
 * Delegate type filling an advances array for count glyphs starting at first, using flags.
 */
namespace Evneno.PDF
{
    internal delegate int FT_Face_GetAdvancesFunc(FT_Face face, uint first, uint count, int flags, long[] advances);
}
