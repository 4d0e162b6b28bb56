/*
 * Delegate type called to finish a cmap; returns nothing.
 */
namespace Evneno.PDF
{
    internal delegate void FT_CMap_DoneFunc(FT_CMap cmap);
}
