namespace Evneno.PDF
{
    /// <summary>
    /// The root face object that each driver's face (T1_Face, TT_Face) extends. The dictionary
    /// parser may address it by name; the root face takes no names of its own.
    /// </summary>
    internal class FT_Face : FieldSetterByName
    {
        internal long num_faces;
        internal long face_index;

        internal long face_flags;
        internal long style_flags;

        internal long num_glyphs;

        internal string family_name;
        internal string style_name;

        internal int num_fixed_sizes;
        internal FT_Bitmap_Size[] available_sizes;

        internal int num_charmaps;
        internal FT_CharMap[] charmaps;

        internal FT_BBox bbox = new FT_BBox();

        internal ushort units_per_EM;
        internal short ascender;
        internal short descender;
        internal short height;

        internal short max_advance_width;
        internal short max_advance_height;

        internal short underline_position;
        internal short underline_thickness;

        internal FT_GlyphSlot glyph;
        internal FT_Size size;
        internal FT_CharMap charmap;

        internal FT_Driver driver;
        internal FT_Memory memory;
        internal FT_Stream stream;

        internal FT_Face_Internal iinternal;

        /// <summary>
        /// Ignores all names; a driver face that takes keys overrides it.
        /// </summary>
        internal override void SetField(string name, object value, int index)
        {
        }
    }
}
