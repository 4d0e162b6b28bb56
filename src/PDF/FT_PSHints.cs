/*
 * Defines the in-memory records of a PostScript stem hinter: recorded stem hints and hint masks on
 * the input side (PS_Hint, PS_Mask, PS_Hints) and, on the fitting side, hint tables, glyph points
 * and contours, standard widths, blue zones and per-face globals. The types hold data and
 * delegates only. The work is done by functions kept in PSH_Globals_Funcs, T1_Hints_Funcs and
 * T2_Hints_Funcs, which PS_Hinter_Module and PSHinter_Service carry as fields. Several
 * constructors and field initializers create their nested objects up front, so a new PSH_Glyph,
 * PSH_Globals, PSH_Blue_Table or PS_Hints can be filled in without null checks on those members.
 */
using System;

namespace Evneno.PDF
{
    using text = System.String;

    using FT_FWord = System.Int16;
    using FT_UFWord = System.UInt16;
    using FT_Char = System.SByte;
    using FT_Byte = System.Byte;
    using FT_Bytes = System.Byte[];
    using FT_Tag = System.UInt32;
    using FT_String = System.String;
    using FT_Short = System.Int16;
    using FT_UShort = System.UInt16;
    using FT_Int = System.Int32;
    using FT_UInt = System.UInt32;
    using FT_Long = System.Int64;
    using FT_ULong = System.UInt64;
    using FT_Bool = System.Boolean;
    using FT_Offset = System.UInt32;
    using FT_PtrDist = System.Int64;
    using FT_Error = System.Int32;

    using FT_Fixed = System.Int64;

    /// <summary>
    /// The org_pos and org_len fields are int, while cur_pos and cur_len are long, so the cur_ pair
    /// can hold values outside the int range that the org_ pair cannot.
    /// </summary>
    internal class PSH_Hint
    {
        internal int org_pos;
        internal int org_len;
        internal long cur_pos;
        internal long cur_len;
        internal FT_UInt flags;
        internal PSH_Hint parent;
        internal int order;
    }

    internal class PSH_Zone
    {
        internal FT_Long scale;
        internal FT_Long delta;
        internal FT_Long min;
        internal FT_Long max;
    }

    /// <summary>
    /// num_hints and max_hints are plain counters beside the hints and sort arrays; nothing in this
    /// class keeps them equal to either array's length, so code that walks the table must bound
    /// itself by the counters it maintains.
    /// </summary>
    internal class PSH_Hint_Table
    {
        internal FT_UInt max_hints;
        internal FT_UInt num_hints;
        internal PSH_Hint[] hints;
        internal PSH_Hint[] sort;
        internal RavenPtr<PSH_Hint> sort_global;

        internal FT_UInt num_zones;
        internal PSH_Zone[] zones;
        /// <summary>
        /// A single PSH_Zone reference kept next to the zones array; nothing here ties it to an
        /// element of zones, and num_zones is likewise independent of zones.Length.
        /// </summary>
        internal PSH_Zone zone;

        internal PS_Mask_Table hint_masks;
        internal PS_Mask_Table counter_masks;

    }

    internal class PSH_Contour
    {
        internal RavenPtr<PSH_Point> start;
        internal FT_UInt count;
    }

    internal class PSH_Point
    {

        /// <summary>
        /// Shallow copy of all thirteen fields. prev, next, contour and hint are copied as
        /// references, so the copy keeps pointing at the same neighbours, contour and hint as p
        /// instead of owning new ones; flags, directions, angles and coordinates are value copies.
        /// </summary>
        internal void CopyFrom(PSH_Point p)
        {
            prev = p.prev;
            next = p.next;
            contour = p.contour;
            flags = p.flags;
            flags2 = p.flags2;
            dir_in = p.dir_in;
            dir_out = p.dir_out;
            angle_in = p.angle_in;
            angle_out = p.angle_out;
            hint = p.hint;
            org_u = p.org_u;
            org_v = p.org_v;
            cur_u = p.cur_u;
        }


        internal PSH_Point prev;
        internal PSH_Point next;
        internal PSH_Contour contour;
        internal FT_UInt flags;
        internal FT_UInt flags2;
        internal FT_Char dir_in;
        internal FT_Char dir_out;
        internal FT_Long angle_in;
        internal FT_Long angle_out;
        internal PSH_Hint hint;
        internal FT_Long org_u;
        internal FT_Long org_v;
        internal FT_Long cur_u;

    }

    internal class PSH_Glyph
    {

        internal FT_UInt num_points;
        internal FT_UInt num_contours;

        internal PSH_Point[] points;
        internal PSH_Contour[] contours;

        internal FT_Memory memory;

        internal FT_Outline outline;

        internal PSH_Globals globals;

        internal FT_Bool vertical;

        /// <summary>
        /// Fixed at two tables, both created in the constructor, so hint_tables[0] and
        /// hint_tables[1] are non-null on a new glyph.
        /// </summary>
        internal PSH_Hint_Table[] hint_tables = new PSH_Hint_Table[2];

        internal int major_dir;
        internal int minor_dir;

        internal FT_Bool do_horz_hints;
        internal FT_Bool do_vert_hints;

        internal FT_Bool do_horz_snapping;
        internal FT_Bool do_vert_snapping;
        internal FT_Bool do_stem_adjust;
        internal PSH_Glyph()
        {
            hint_tables[0] = new PSH_Hint_Table();
            hint_tables[1] = new PSH_Hint_Table();
        }
    }


    internal class PSH_Width
    {
        internal FT_Int org;
        internal FT_Long cur;
        internal FT_Long fit;
    }

    internal class PSH_Widths
    {
        internal FT_UInt count;
        /// <summary>
        /// Sixteen entries are created up front so slots 0 through 15 can be written without
        /// allocating. count is stored separately and is not bounded to 16 by this class; an index
        /// of 16 or more throws IndexOutOfRangeException.
        /// </summary>
        internal PSH_Width[] widths = new PSH_Width[16];

        internal PSH_Widths()
        {
            for (int a = 0; a < widths.Length; a++)
            {
                widths[a] = new PSH_Width();
            }
        }
    }

    /// <summary>
    /// scale_mult and scale_delta are plain longs, while stdw is created together with the
    /// dimension, so its sixteen width entries are ready to be written for each glyph.
    /// </summary>
    internal class PSH_Dimension
    {
        internal FT_Long scale_mult;
        internal FT_Long scale_delta;

        /* updated for every new hinted glyph */

        internal PSH_Widths stdw = new PSH_Widths();

    }

    internal class PSH_Blue_Zone
    {
        internal FT_Int org_ref;
        internal FT_Int org_delta;
        internal FT_Int org_top;
        internal FT_Int org_bottom;
        internal FT_Long cur_ref;
        internal FT_Long cur_delta;
        internal FT_Long cur_bottom;
        internal FT_Long cur_top;

        /// <summary>
        /// Copies all eight fields. They are int and long values, so afterwards the two zones are
        /// independent and changing one leaves the other untouched.
        /// </summary>
        internal void CopyFrom(PSH_Blue_Zone z)
        {
            org_ref = z.org_ref;
            org_delta = z.org_delta;
            org_top = z.org_top;
            org_bottom = z.org_bottom;
            cur_ref = z.cur_ref;
            cur_delta = z.cur_delta;
            cur_bottom = z.cur_bottom;
            cur_top = z.cur_top;
        }
    };

    internal class PSH_Blue_Table
    {
        internal FT_UInt count;
        /// <summary>
        /// Sixteen zones are created with the table, so any slot can be written through CopyFrom
        /// without a null check; count says how many are in use.
        /// </summary>
        internal PSH_Blue_Zone[] zones = new PSH_Blue_Zone[16];

        internal PSH_Blue_Table()
        {
            for (int a = 0; a < zones.Length; a++)
            {
                zones[a] = new PSH_Blue_Zone();
            }
        }
    }

    internal class PSH_Blues
    {
        internal PSH_Blue_Table normal_top = new PSH_Blue_Table();
        internal PSH_Blue_Table normal_bottom = new PSH_Blue_Table();

        /* either point to normal_bottom/normal_top */
        /* or are set to the lower blue value when  */
        /* the font has no top/bottom blue zones    */
        internal PSH_Blue_Table family_top = new PSH_Blue_Table();
        /// <summary>
        /// Created as its own table, distinct from normal_bottom, just as family_top is distinct
        /// from normal_top; the two only become the same object if a reference is reassigned.
        /// </summary>
        internal PSH_Blue_Table family_bottom = new PSH_Blue_Table();

        internal FT_Long blue_scale;
        internal FT_Int blue_shift;
        internal FT_Int blue_threshold;
        internal FT_Int blue_fuzz;
        internal FT_Bool no_overshoots;
    }

    internal class PSH_Globals
    {
        internal FT_Memory memory;
        /// <summary>
        /// Two dimensions, both created in the constructor, so dimension[0] and dimension[1] are
        /// non-null on a new PSH_Globals.
        /// </summary>
        internal PSH_Dimension[] dimension =
            new PSH_Dimension[2];

        /* blue zones management */
        internal PSH_Blues blues = new PSH_Blues();

        internal PSH_Globals()
        {
            dimension[0] = new PSH_Dimension();
            dimension[1] = new PSH_Dimension();
        }

    }

    internal class PSH_Alignment
    {
        internal FT_Int align;
        internal FT_Long align_top;
        internal FT_Long align_bot;
    }

    internal class PSH_Globals_Funcs
    {

        internal PSH_Globals_NewFunc create;
        internal PSH_Globals_SetScaleFunc set_scale;
        internal PSH_Globals_DestroyFunc destroy;
    }

    internal class PSHinter_Service
    {
        internal PSHinter_Service_get_globals_funcs get_globals_funcs;
        internal PSHinter_Service_get_t1_funcs get_t1_funcs;
        internal PSHinter_Service_get_t2_funcs get_t2_funcs;
        /// <summary>
        /// Stores the three delegates in the fields of the same names, in parameter order.
        /// </summary>
        internal PSHinter_Service(

            PSHinter_Service_get_globals_funcs get_globals_funcs_,
            PSHinter_Service_get_t1_funcs get_t1_funcs_,
            PSHinter_Service_get_t2_funcs get_t2_funcs_)
        {
            get_globals_funcs = get_globals_funcs_;
            get_t1_funcs = get_t1_funcs_;
            get_t2_funcs = get_t2_funcs_;
        }



    }

    /// <summary>
    /// Has no members of its own. T1_Hints derives from it and PS_Hints derives from T1_Hints, so
    /// one PS_Hints object can be assigned both to T1_Hints_Funcs.hints and to
    /// T2_Hints_Funcs.hints.
    /// </summary>
    internal class T2_Hints
    {

    }

    internal class T1_Hints : T2_Hints
    {
    }

    internal class T1_Hints_Funcs
    {

        internal T1_Hints hints;
        internal T1_Hints_OpenFunc open;
        internal T1_Hints_CloseFunc close;
        internal T1_Hints_SetStemFunc stem;
        internal T1_Hints_SetStem3Func stem3;
        internal T1_Hints_ResetFunc reset;
        internal T1_Hints_ApplyFunc apply;
    }

    internal class T2_Hints_Funcs
    {

        internal T2_Hints hints;
        internal T2_Hints_OpenFunc open;
        internal T2_Hints_CloseFunc close;
        internal T2_Hints_StemsFunc stems;
        internal T2_Hints_MaskFunc hintmask;
        internal T2_Hints_CounterFunc counter;
        internal T2_Hints_ApplyFunc apply;
    }

    internal class PS_Hinter_Module : FT_Module
    {
        internal PS_Hints ps_hints;
        internal PSH_Globals_Funcs globals_funcs;
        internal T1_Hints_Funcs t1_funcs;
        internal T2_Hints_Funcs t2_funcs;
    }



    internal class PS_Hint
    {
        internal int pos;
        internal int len;
        internal uint flags;
    }

    internal class PS_Hint_Table
    {
        internal FT_UInt num_hints;
        internal FT_UInt max_hints;
        internal PS_Hint[] hints;

    }

    internal class PS_Mask
    {
        internal FT_UInt num_bits;
        internal FT_UInt max_bits;
        internal FT_Byte[] bytes;
        internal FT_UInt end_point;

        /// <summary>
        /// num_bits, max_bits and end_point are copied as values, but bytes is copied by reference.
        /// The new mask and m therefore share one byte array, and setting a bit through either is
        /// seen by both.
        /// </summary>
        internal PS_Mask(PS_Mask m)
        {
            num_bits = m.num_bits;
            max_bits = m.max_bits;
            bytes = m.bytes;
            end_point = m.end_point;

        }
        internal PS_Mask()
        {

        }
    }

    internal class PS_Mask_Table
    {
        internal FT_UInt num_masks;
        internal FT_UInt max_masks;
        internal PS_Mask[] masks;
    }

    internal class PS_Dimension
    {
        internal PS_Hint_Table hints =
          new PS_Hint_Table();

        internal PS_Mask_Table masks =
          new PS_Mask_Table();

        internal PS_Mask_Table counters =
          new PS_Mask_Table();
    }


    internal class PS_Hints : T1_Hints
    {
        /* memory manager for allocing new tables */
        internal FT_Memory memory;
        internal FT_Error error;
        /* used for IS_OPEN */
        internal FT_UInt magic;

        internal PS_Hint_Type hint_type;
        /// <summary>
        /// Two dimensions, both created in the constructor. Each PS_Dimension creates its own hint
        /// table and two mask tables, so a new PS_Hints has five-deep non-null structure ready to
        /// record stems and masks.
        /// </summary>
        internal PS_Dimension[] dimension =
          new PS_Dimension[2];
        internal PS_Hints()
        {
            dimension[0] = new PS_Dimension();
            dimension[1] = new PS_Dimension();
        }
    }
}
