/*
 * An x and y pair; the parameterless constructor leaves both components zero.
 */
namespace Evneno.PDF
{
internal class FT_UnitVector
{
    internal long x ;
    internal long y ;

    internal FT_UnitVector()
    {
    }

    internal FT_UnitVector( long x_, long y_ )
    {
        x = x_ ;
        y = y_ ;
    }
}
}
