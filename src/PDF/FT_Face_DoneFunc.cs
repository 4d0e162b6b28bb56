/*
 * Delegate type called to finish a face; returns nothing.
 */
namespace Evneno.PDF
{
    internal delegate void FT_Face_DoneFunc(FT_Face face);
}
