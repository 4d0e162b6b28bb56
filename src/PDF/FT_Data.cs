/*
 * Pairs a pointer with a length, and has no behavior.
 */
namespace Evneno.PDF
{
internal class FT_Data
{
    internal RavenColorPtr pointer ;
    internal int      length ;
} ;
}
