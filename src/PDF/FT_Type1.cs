/*
 * Holds the state for turning Type 1 charstrings into outlines. T1_Decoder carries an operand
 * stack, nested input zones, subroutine tables with their lengths, flex points, the font matrix
 * and offset, and blend data, and it owns a T1_Builder. The builder accumulates the current
 * outline, pen position, side bearing, advance and bounding box. T1_Builder_Funcs packs eight
 * builder delegates into one object.
 */
using System;

namespace Evneno.PDF
{
    using text = System.String;
    using size_t = System.Int32;
    using FT_Byte = System.Byte;
    using FT_Short = System.Int16;
    using FT_UShort = System.UInt16;
    using FT_Long = System.Int64;
    using FT_Error = System.Int32;
    using FT_UInt = System.UInt32;
    using FT_UInt64 = System.UInt64;
    using FT_Fixed = System.Int64;

    internal class T1_Decoder_Zone
    {
        internal RavenColorPtr cursor;
        internal RavenColorPtr bbase;
        internal RavenColorPtr limit;
    }

    internal class T1_Decoder
    {
        internal T1_Builder builder = new T1_Builder();
        /// <summary>
        /// The operand stack is fixed at 32 entries and nothing in this class grows it; top is held
        /// separately as a RavenPtr&lt;long&gt;.
        /// </summary>
        internal long[] stack = new long[32];
        internal RavenPtr<long> top;
        /// <summary>
        /// Nine slots (8 + 1), all created in the constructor, so each slot's cursor, base and
        /// limit can be set without allocating; zone is held separately as a RavenPtr.
        /// </summary>
        internal T1_Decoder_Zone[] zones = new T1_Decoder_Zone[8 + 1];
        internal RavenPtr<T1_Decoder_Zone> zone;
        internal FT_Service_PsCMaps psnames;
        internal uint num_glyphs;
        internal string[] glyph_names;
        internal int lenIV;
        internal uint num_subrs;
        internal RavenColorPtr[] subrs;
        /// <summary>
        /// subrs and subrs_len are parallel arrays: subrs_len gives the length of the charstring at
        /// the same index in subrs. num_subrs is stored separately.
        /// </summary>
        internal long[] subrs_len;
        internal FT_Matrix font_matrix;
        internal FT_Vector font_offset;
        internal FT_Vector[] flex_vectors = new FT_Vector[7];
        internal int flex_state;
        internal int num_flex_vectors;
        internal PS_Blend blend;
        internal FT_Render_Mode hint_mode;
        internal T1_Decoder_Callback parse_callback;
        internal T1_Decoder_Funcs funcs;
        internal long[] buildchar;
        internal uint len_buildchar;
        internal bool seac;

        internal T1_Decoder()
        {
            for (int a = 0; a < zones.Length; a++)
            {
                zones[a] = new T1_Decoder_Zone();

            }
        }
    }

    internal class T1_Builder_Funcs
    {

        private T1_Builder_Funcs_init init;
        private T1_Builder_Funcs_done done;
        private T1_Builder_Check_Points_Func check_points;
        private T1_Builder_Add_Point_Func add_point;
        private T1_Builder_Add_Point1_Func add_point1;
        private T1_Builder_Add_Contour_Func add_contour;
        private T1_Builder_Start_Point_Func start_point;
        private T1_Builder_Close_Contour_Func close_contour;
        /// <summary>
        /// Stores the eight delegates in their private fields in parameter order.
        /// </summary>
        internal T1_Builder_Funcs(

            T1_Builder_Funcs_init init_,
            T1_Builder_Funcs_done done_,
            T1_Builder_Check_Points_Func check_points_,
            T1_Builder_Add_Point_Func add_point_,
            T1_Builder_Add_Point1_Func add_point1_,
            T1_Builder_Add_Contour_Func add_contour_,
            T1_Builder_Start_Point_Func start_point_,
            T1_Builder_Close_Contour_Func close_contour_)
        {

            init = init_;
            done = done_;
            check_points = check_points_;
            add_point = add_point_;
            add_point1 = add_point1_;
            add_contour = add_contour_;
            start_point = start_point_;
            close_contour = close_contour_;
        }
    }

    internal class T1_Builder
    {
        internal FT_Memory memory;
        internal FT_Face face;

        internal FT_GlyphSlot glyph;
        internal FT_GlyphLoader loader;

        internal FT_Outline bbase;
        internal FT_Outline current;

        internal long pos_x;
        internal long pos_y;

        internal T1_ParseState parse_state;

        internal bool load_points;
        internal bool no_recurse;

        internal bool metrics_only;

        /// <summary>
        /// left_bearing, advance and bbox are given initial objects when the builder is
        /// constructed, so they exist before any glyph is processed.
        /// </summary>
        internal FT_Vector left_bearing = new FT_Vector();
        internal FT_Vector advance = new FT_Vector();
        internal FT_BBox bbox = new FT_BBox();

        internal object hints_funcs;
        internal object hints_globals;

        internal T1_Builder_Funcs funcs;


    }

}
