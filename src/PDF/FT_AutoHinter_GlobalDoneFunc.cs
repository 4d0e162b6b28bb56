/*
 * Delegate type called to finish an auto-hinter's global data object.
 */
namespace Evneno.PDF
{
    internal delegate void FT_AutoHinter_GlobalDoneFunc(FT_AutoHinter hinter, object global);
}
