/*
 * A two-by-two matrix held as four long entries.
 */
namespace Evneno.PDF
{
internal class FT_Matrix
{
    internal long xx;
    internal long xy;
    internal long yx;
    internal long yy;
} ;
}
