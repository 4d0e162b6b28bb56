/*
 * Delegate type that fetches an auto-hinter's global hints for a face into the passed arrays.
 */
namespace Evneno.PDF
{
    internal delegate void FT_AutoHinter_GlobalGetFunc(FT_AutoHinter hinter, FT_Face face, object[] global_hints, long[] global_len);
}
