/*
 * Holds the four callbacks together, set by the constructor in one step; the fields are not
 * read-only, so each can be replaced later, and none is checked for null here.
 */
namespace Evneno.PDF
{
    /// <summary>
    /// The interface an auto-hinter module offers to the glyph loader.
    /// </summary>
    internal class FT_AutoHinter_Service
    {
        /// <summary>
        /// A caller must test a field for null before invoking it, since the constructor passes on
        /// whatever it is given.
        /// </summary>
        internal FT_AutoHinter_GlobalResetFunc reset_face;
        internal FT_AutoHinter_GlobalGetFunc get_global_hints;
        internal FT_AutoHinter_GlobalDoneFunc done_global_hints;
        internal FT_AutoHinter_GlyphLoadFunc load_glyph;

        /// <summary>
        /// Parameters come in the same order as the fields: reset, get, done, load.
        /// </summary>
        internal FT_AutoHinter_Service(
            FT_AutoHinter_GlobalResetFunc reset_face_,
            FT_AutoHinter_GlobalGetFunc get_global_hints_,
            FT_AutoHinter_GlobalDoneFunc done_global_hints_,
            FT_AutoHinter_GlyphLoadFunc load_glyph_)
        {
            reset_face = reset_face_;
            get_global_hints = get_global_hints_;
            done_global_hints = done_global_hints_;
            load_glyph = load_glyph_;
        }
    }
}
