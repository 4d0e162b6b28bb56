/*
 * Factory delegate type that creates a new FT_CMap object.
 */
namespace Evneno.PDF
{
    internal delegate FT_CMap FT_CMap_Class_Creator();
}
