/*
 * Delegate type advancing a character code by reference through a cmap; returns a uint.
 */
namespace Evneno.PDF
{
    internal delegate uint FT_CMap_CharNextFunc(FT_CMap cmap, ref uint achar_code);
}
