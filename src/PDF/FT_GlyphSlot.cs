namespace Evneno.PDF
{
    /// <summary>
    /// The root glyph slot of a face, the container a glyph is loaded into.
    /// </summary>
    internal class FT_GlyphSlot
    {
        internal FT_Face face;
        internal FT_Slot_Internal iinternal;
        internal FT_Outline outline;
    }
}
