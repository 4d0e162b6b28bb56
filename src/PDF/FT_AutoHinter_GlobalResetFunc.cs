/*
 * Delegate type that resets an auto-hinter's global state for a face.
 */
namespace Evneno.PDF
{
    internal delegate void FT_AutoHinter_GlobalResetFunc(FT_AutoHinter hinter, FT_Face face);
}
