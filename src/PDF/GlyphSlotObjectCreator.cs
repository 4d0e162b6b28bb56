/*
 * Factory delegate type creating a new FT_GlyphSlot object.
 */
namespace Evneno.PDF
{
    internal delegate FT_GlyphSlot GlyphSlotObjectCreator();
}
