/*
 * Factory delegate type creating a new FT_Size object.
 */
namespace Evneno.PDF
{
    internal delegate FT_Size SizeObjectCreator();
}
