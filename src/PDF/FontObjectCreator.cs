/*
 * Factory delegate type creating a new FT_Face object.
 */
namespace Evneno.PDF
{
    internal delegate FT_Face FontObjectCreator();
}
