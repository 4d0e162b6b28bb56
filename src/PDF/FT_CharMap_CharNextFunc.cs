/*
 * Delegate type returning the character code that follows a given one in a charmap.
 */
namespace Evneno.PDF
{
    internal delegate long FT_CharMap_CharNextFunc(FT_CharMap charmap, long charcode);
}
