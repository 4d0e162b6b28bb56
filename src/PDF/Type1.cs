/*
 * Declares data holders for Type 1 and TrueType faces, their parsed tables, character maps,
 * embedded bitmap strikes and the state of the TrueType bytecode hinting interpreter. Almost all
 * members are internal fields that other code fills and reads. The behaviour here is limited to
 * assigning fields by dictionary key, constructors that prefill code range tables, and copy
 * helpers. TT_Size keeps per-size hinting data such as definitions, scaled control values, storage
 * and a graphics state. TT_ExecContext carries matching fields plus the value stack, call stack
 * and instruction pointer. Graphics state and size metrics copy field by field into the target's
 * existing objects, so the target never aliases the source's vectors or arrays.
 */
using System;

namespace Evneno.PDF
{
    /// <summary>
    /// Lets callers assign a dictionary entry to an object by key without knowing its concrete
    /// type; index is there for positions within array-valued keys, but none of the overrides below
    /// read it.
    /// </summary>
    internal abstract class FieldSetterByName
    {
        internal abstract void SetField(string name, object value, int index);
    }

    ////////////////////////////////////////////////////////////////
    class T1_Encoding
    {
        /// <summary>
        /// num_chars is kept apart from the array lengths, so code that fills char_index and
        /// char_name must keep it in step with them.
        /// </summary>
        internal int num_chars;
        /// <summary>
        /// code_first and code_last record the span of character codes the encoding covers,
        /// independent of num_chars.
        /// </summary>
        internal int code_first;
        internal int code_last;
        internal ushort[] char_index;
        internal string[] char_name;
    }

    ////////////////////////////////////////////////////////////////

    class PS_FontExtra : FieldSetterByName
    {
        /// <summary>
        /// Embedding permission flags taken from the FSType key; the field stays zero if that key
        /// never arrives.
        /// </summary>
        internal ushort fs_type;

        /// <summary>
        /// Only FSType is recognised and every other name is ignored. Convert.ToUInt16 accepts any
        /// IConvertible, so an int, a long or a numeric string all work. It throws
        /// OverflowException outside 0 to 65535 and FormatException for a non-numeric string.
        /// </summary>
        internal override void SetField(string name, object value, int index)
        {
            if (name == "FSType")
                fs_type = Convert.ToUInt16(value);
        }

    }

    ////////////////////////////////////////////////////////////////

    class T1_Font : FieldSetterByName
    {
        /// <summary>
        /// These sub-objects are allocated with the font, so none is null on a fresh T1_Font, while
        /// font_name and the byte blocks and arrays below start null until filled.
        /// </summary>
        internal PS_FontInfo font_info = new PS_FontInfo();
        internal PS_FontExtra font_extra = new PS_FontExtra();
        internal PS_Private private_dict = new PS_Private();
        internal T1_Encoding encoding = new T1_Encoding();
        internal string font_name;
        internal T1_EncodingType encoding_type;
        internal FT_Matrix font_matrix = new FT_Matrix();
        internal FT_Vector font_offset = new FT_Vector();
        internal FT_BBox font_bbox = new FT_BBox();
        /// <summary>
        /// Raw byte blocks for subroutines, charstrings and glyph names; they stay null until
        /// assigned.
        /// </summary>
        internal byte[] subrs_block;
        internal byte[] charstrings_block;
        internal byte[] glyph_names_block;
        /// <summary>
        /// num_subrs and num_glyphs are separate from the lengths of subrs, subrs_len, glyph_names,
        /// charstrings and charstrings_len, so whoever fills those arrays must keep the counts
        /// consistent.
        /// </summary>
        internal int num_subrs;
        internal RavenColorPtr[] subrs;
        internal long[] subrs_len;
        internal int num_glyphs;
        internal string[] glyph_names;
        internal RavenColorPtr[] charstrings;
        internal long[] charstrings_len;
        internal byte paint_type;
        internal byte font_type;
        internal long font_id;
        internal long stroke_width;

        /// <summary>
        /// Maps top-level font dictionary keys to fields, and names other than these four fall
        /// through with no effect. FontName uses a direct cast, so a non-string value throws
        /// InvalidCastException. The numeric keys go through Convert, which throws
        /// OverflowException when the value does not fit.
        /// </summary>
        internal override void SetField(string name, object value, int index)
        {
            switch (name)
            {
                case "FontName":
                    // A null value is stored as null, because casting null to string succeeds.
                    font_name = (string)value;
                    break;
                case "PaintType":
                    // PaintType and FontType must lie in 0 to 255: Convert.ToByte(2) gives 2,
                    // Convert.ToByte(2.6) rounds to 3, and 300 throws.
                    paint_type = Convert.ToByte(value);
                    break;
                case "FontType":
                    font_type = Convert.ToByte(value);
                    break;
                case "StrokeWidth":
                    // StrokeWidth is converted to int and then widened into the long field, so any
                    // value beyond int range throws even though the field could hold it.
                    stroke_width = Convert.ToInt32(value);
                    break;
            }
        }
    }

    ////////////////////////////////////////////////////////////////

    class T1_Face : FT_Face
    {
        /// <summary>
        /// Parsed Type 1 data for this face, allocated with the face.
        /// </summary>
        internal T1_Font type1 = new T1_Font();
        /// <summary>
        /// Fixed room for two character map records; the slots start null.
        /// </summary>
        internal FT_CharMap[] charmaprecs = new FT_CharMap[2];

        /// <summary>
        /// psnames, psaux, afm_data and pshinter are typed as object, so users must cast them back
        /// to whatever type was stored.
        /// </summary>
        internal object psnames;
        internal object psaux;
        internal object afm_data;

        internal PS_Unicodes unicode_map;

        internal PS_Blend blend;

        internal int ndv_idx;
        internal int cdv_idx;
        /// <summary>
        /// len_buildchar is stored beside buildchar as its element count and is not derived from
        /// the array.
        /// </summary>
        internal uint len_buildchar;
        internal long[] buildchar;

        internal object pshinter;

        /// <summary>
        /// Accepts any name and value and discards them, so keys sent to the face itself change
        /// nothing.
        /// </summary>
        internal override void SetField(string name, object value, int index)
        {
        }
    }


    internal class AFM_TrackKern
    {

        /// <summary>
        /// One AFM track kerning entry for a given degree: kerning runs from min_kern at min_ptsize
        /// to max_kern at max_ptsize.
        /// </summary>
        internal int degree;
        internal long min_ptsize;
        internal long min_kern;
        internal long max_ptsize;
        internal long max_kern;
    }

    internal class AFM_KernPair
    {

        /// <summary>
        /// index1 and index2 name the two glyphs of the pair; x and y give the adjustment as a
        /// vector.
        /// </summary>
        internal int index1;
        internal int index2;
        internal int x;
        internal int y;
    }

    internal class AFM_FontInfo
    {

        internal bool IsCIDFont;
        internal FT_BBox FontBBox;
        internal long Ascender;
        internal long Descender;
        /// <summary>
        /// NumTrackKern and NumKernPair are stored counts, not taken from the array lengths, and
        /// must match the entries actually filled.
        /// </summary>
        internal AFM_TrackKern[] TrackKerns;
        internal int NumTrackKern;
        internal AFM_KernPair[] KernPairs;
        internal int NumKernPair;
    }


    ////////////////////////////////////////////////////////////////

    class TT_CMap : FT_CMap
    {
        /// <summary>
        /// Raw subtable bytes this character map reads, plus format-specific flags.
        /// </summary>
        internal RavenColorPtr data;
        internal int flags;
    }

    ////////////////////////////////////////////////////////////////

    class TT_Validator : FT_Validator
    {
        internal uint num_glyphs; /* for pointers checks */
    }


    ////////////////////////////////////////////////////////////////

    class TT_CMap4 : TT_CMap
    {
        internal uint cur_charcode;     /* current charcode */
        internal uint cur_gindex;   /* current glyph index */

        /// <summary>
        /// Iteration state over format 4 segments: cur_range indexes the segment among num_ranges,
        /// and cur_start to cur_end are its code bounds.
        /// </summary>
        internal uint num_ranges;
        internal uint cur_range;
        internal uint cur_start;
        internal uint cur_end;
        /// <summary>
        /// Signed because a format 4 idDelta may be negative; code 65 with delta -29 maps to glyph
        /// 36, with the sum taken modulo 65536.
        /// </summary>
        internal int cur_delta;
        internal RavenColorPtr cur_values;
    }

    class TT_CMap12 : TT_CMap
    {
        internal bool valid;
        internal ulong cur_charcode;    /* current charcode  */
        internal uint cur_gindex;   /* current glyph index */

        /// <summary>
        /// Format 12 stores sequential groups, each mapping a code span to consecutive glyph ids.
        /// cur_group indexes one of num_groups. A group 0x4E00 to 0x4E05 starting at glyph 100 maps
        /// 0x4E03 to glyph 103.
        /// </summary>
        internal ulong cur_group;
        internal ulong num_groups;
    }

    ////////////////////////////////////////////////////////////////

    class TT_CMap_Class : FT_CMap_Class
    {
		/// <summary>
		/// The TrueType cmap subtable format this class handles, for example 4 or 12.
		/// </summary>
		internal uint format;

        internal TT_CMap_ValidateFunc validate;
        internal TT_CMap_Info_GetFunc get_cmap_info;

        /// <summary>
        /// Forwards the ten generic callbacks unchanged to the base class and stores only the three
        /// TrueType-specific members. Delegates are kept exactly as given, so a null one stays
        /// null.
        /// </summary>
        internal TT_CMap_Class( FT_CMap_Class_Creator creator_,
                                FT_CMap_InitFunc init_,
                                FT_CMap_DoneFunc done_,
                                FT_CMap_CharIndexFunc char_index_,
                                FT_CMap_CharNextFunc char_next_,

                                FT_CMap_CharVarIndexFunc char_var_index_,
                                FT_CMap_CharVarIsDefaultFunc char_var_default_,
                                FT_CMap_VariantListFunc variant_list_,
                                FT_CMap_CharVariantListFunc charvariant_list_,
                                FT_CMap_VariantCharListFunc variantchar_list_,

                                uint format_,

                                TT_CMap_ValidateFunc validate_,
                                TT_CMap_Info_GetFunc get_cmap_info_ )

            : base( creator_,
                                init_,
                                done_,
                                char_index_,
                                char_next_,

                                char_var_index_,
                                char_var_default_,
                                variant_list_,
                                charvariant_list_,
                                variantchar_list_ )
        {
            format = format_;
            validate = validate_;
            get_cmap_info = get_cmap_info_;
        }

    }

    ////////////////////////////////////////////////////////////////

    class GX_Blend
    {
        /// <summary>
        /// num_axis gives how many entries of normalizedcoords are meaningful, one per variation
        /// axis.
        /// </summary>
        internal uint num_axis;
        internal long[] normalizedcoords;
        internal FT_MM_Var[] mmvar;
        internal uint mmvar_len;

        /* avar */
        internal bool avar_checked;
        internal GX_AVarSegment avar_segment;

        /* cvar */
        internal uint tuplecount;
        internal long[] tuplecoords;

        /* gvar */
        internal uint gv_glyphcnt;
        /// <summary>
        /// The gvar table stores glyphCount + 1 offsets, so glyph n's data runs from offset n to
        /// offset n + 1; offsets 0, 40, 40 give glyph 0 forty bytes and glyph 1 none.
        /// </summary>
        internal ulong[] glyphoffsets;
    }

    class GX_AVarSegment
    {
        /// <summary>
        /// Number of correspondence pairs for one axis.
        /// </summary>
        internal ushort pairCount;
        internal GX_AVarCorrespondence correspondence;
    }

    class GX_AVarCorrespondence
    {
        /// <summary>
        /// In 2.14 form, 1.0 is 16384, so a pair mapping fromCoord 8192 to toCoord 4096 moves the
        /// halfway point down to a quarter.
        /// </summary>
        internal long fromCoord;  /* 2.14 normalized user coordinates */
        internal long toCoord;    /* 2.14 normalized blended coordinates */
    }

    class TT_Call
    {
        /// <summary>
        /// Return record for a function call: Caller_Range and Caller_IP say where to resume,
        /// Cur_Count holds the repetitions left for a looped call, and Cur_Restart holds the
        /// function start to jump back to on each repeat.
        /// </summary>
        internal int Caller_Range;
        internal long Caller_IP;
        internal long Cur_Count;
        internal long Cur_Restart;
    };

    ////////////////////////////////////////////////////////////////

    class TT_ExecContext
    {

        /// <summary>
        /// Face and size this context works against during a run.
        /// </summary>
        internal TT_Face face;
        internal TT_Size size;
        internal FT_Memory memory;

        /* instructions state */

        internal int error;
        /// <summary>
        /// top indexes into stack and must stay within stackSize entries.
        /// </summary>
        internal long top;

        internal uint stackSize;
        internal long[] stack;

        internal long args;
        internal uint new_top;         /* new top after exec.      */

        /// <summary>
        /// The three zones that instructions address; each is either the glyph zone pts or the
        /// twilight zone, as selected by gep0 to gep2 in the graphics state.
        /// </summary>
        internal TT_GlyphZone zp0;       /* zone records */
        internal TT_GlyphZone zp1;
        internal TT_GlyphZone zp2;

        internal TT_GlyphZone twilight;      /* The twilight zone */

        internal FT_Size_Metrics metrics;
        internal TT_Size_Metrics tt_metrics;  /* size metrics */

        /// <summary>
        /// curRange selects the codeRangeTable entry that code refers to; IP is an offset into that
        /// code and must stay below codeSize.
        /// </summary>
        internal int curRange;
        internal RavenColorPtr code;      /* current code range */
        internal long IP;               /* current instruction pointer */
        internal long codeSize;

        internal byte opcode;          /* current opcode */
        internal int length;           /* length of current opcode */

        internal bool step_ins;        /* true if the interpreter must */
        /* increment IP after ins. exec */
        internal long cvtSize;
        internal long[] cvt;
        internal uint glyphSize;   /* glyph instructions buffer size */
        internal byte[] glyphIns; /* glyph instructions buffer */

        internal uint numFDefs;        /* number of function defs         */
        internal uint maxFDefs;        /* maximum number of function defs */
        internal TT_DefRecord[] FDefs;    /* table of FDefs entries     */

        internal uint numIDefs;        /* number of instruction defs   */
        internal uint maxIDefs;        /* maximum number of ins defs   */
        internal TT_DefRecord[] IDefs;    /* table of IDefs entries       */

        /// <summary>
        /// maxFunc and maxIns bound the function and instruction numbers in use, while maxFDefs and
        /// maxIDefs bound the capacity of FDefs and IDefs.
        /// </summary>
        internal uint maxFunc;         /* maximum function index       */
        internal uint maxIns;          /* maximum instruction index    */

        /// <summary>
        /// callTop is the number of active records in callStack and may not exceed callSize.
        /// </summary>
        internal int callTop, callSize; /* the call stack height and size */
        internal TT_Call[] callStack;       /* the call stack            */

        internal ushort maxPoints;          /* capacity of this context's `pts' */
        internal short maxContours;         /* record, expressed in points and  */
        /* contours.                        */

        internal ushort storeSize;     /* size of current storage */
        internal long[] storage; /* storage area            */

        /// <summary>
        /// Super-rounding parameters in 26.6 units. With period 64, phase 0 and threshold 32, a
        /// distance of 90 rounds to 64 ((90 + 32) &amp; -64) and a distance of 100 rounds to 128.
        /// </summary>
        internal long period;     /* used by S45ROUND        */
        internal long phase;      /* ditto                   */
        internal long threshold;  /* ditto                   */

        internal bool instruction_trap;        /* If `True', the interpreter will */
        /* exit after each instruction     */

        internal TT_GraphicsState GS = new TT_GraphicsState();        /* current graphics state     */
        /// <summary>
        /// default_GS starts null and must be set before it is copied. GS.CopyFrom(default_GS)
        /// writes into GS's own vector objects, so later changes to GS leave default_GS untouched.
        /// </summary>
        internal TT_GraphicsState default_GS;

        internal bool is_composite;    /* true if the glyph is composite  */
        internal bool pedantic_hinting;        /* true if pedantic interpretation */

        /* latest interpreter additions */

        internal long F_dot_P;    /* dot product of freedom and projection  */
        /* vectors                                */

        internal TT_Round_Func func_round;         /* current rounding function */

        /// <summary>
        /// func_project measures along the projection vector, func_dualproj along the dual vector
        /// and func_freeProj along the freedom vector. To change a point's projected position by d,
        /// it moves d / F_dot_P along the freedom vector; with F·P = 0.5, a change of 32 needs a
        /// move of 64.
        /// </summary>
        internal TT_Project_Func func_project,     /* current projection        */
                                 func_dualproj,    /* function                  */
                                 func_freeProj;    /* ditto                     */

        internal TT_Move_Func func_move,           /* current point moving      */
                              func_move_orig;   /* function                  */

        /// <summary>
        /// Control value access goes through delegates held in plain fields, and each must be
        /// assigned before anything invokes it, since calling a null delegate throws.
        /// </summary>
        internal TT_Get_CVT_Func func_read_cvt;    /* read a cvt entry          */
        internal TT_Set_CVT_Func func_write_cvt,   /* write a cvt entry         */
                                 func_move_cvt;     /* incr/decr a cvt entry     */

        internal bool grayscale;           /* true if we render a */
        /* bi-lvel glyph bitmap */

        internal TT_GlyphZone pts = new TT_GlyphZone();

        /// <summary>
        /// One slot for each possible code range.
        /// </summary>
        internal TT_CodeRange[] codeRangeTable = new TT_CodeRange[FT_Constants.TT_MAX_CODE_RANGES];     /* table of valid code ranges */

        /// <summary>
        /// Fills every codeRangeTable slot with a new TT_CodeRange, whose bbase is allocated as
        /// well, so callers only set size and base data; fields such as stack, cvt, face and the
        /// zone references start null.
        /// </summary>
        internal TT_ExecContext()
        {
            for( int a = 0; a<codeRangeTable.Length; a++ )
                codeRangeTable[ a ] = new TT_CodeRange();
        }
    }

    ////////////////////////////////////////////////////////////////

    class TT_Driver : FT_Driver
    {
        internal TT_ExecContext context; /* execution context             */
        internal TT_GlyphZone zone;  /* glyph points zone for non-simple */
        /* glyphs                           */

        internal object extension_component;
    }

    ////////////////////////////////////////////////////////////////

    class TT_DefRecord
    {
        internal int range;  /* in which code range is it located ? */
        internal long start; /* where does it start?                */
        internal uint opc; /* function #, or instruction code    */
        internal bool active;    /* is it active?                       */
    }

    class TT_CodeRange
    {
        /// <summary>
        /// size is the byte length of the program at bbase; bbase is allocated with the record, so
        /// it is not null on a new range.
        /// </summary>
        internal ulong size;
        internal RavenColorPtr bbase = new RavenColorPtr();
    }

    class TT_GraphicsState
    {
        /// <summary>
        /// rp0 to rp2 are reference point indices that relative positioning instructions read and
        /// update.
        /// </summary>
        internal ushort rp0;
        internal ushort rp1;
        internal ushort rp2;

        /// <summary>
        /// A default-built state owns these three vectors, and CopyFrom overwrites their components
        /// in place. The long constructor instead stores the passed vectors by reference, so a
        /// state built that way shares them with its caller.
        /// </summary>
        internal FT_UnitVector dualVector = new FT_UnitVector();
        internal FT_UnitVector projVector = new FT_UnitVector();
        internal FT_UnitVector freeVector = new FT_UnitVector();

        internal bool both_x_axis;

        /// <summary>
        /// loop is the repeat count for instructions that honour it; minimum_distance is the
        /// smallest distance kept when an instruction asks for it.
        /// </summary>
        internal long loop;
        internal long minimum_distance;
        internal int round_state;

        internal bool auto_flip;
        /// <summary>
        /// Cut-ins are in 26.6 units: a control value is used only when it lies within
        /// control_value_cutin of the measured distance. With a cut-in of 68, a measured 100 and a
        /// control value of 150, the control value wins because 50 &lt;= 68.
        /// </summary>
        internal long control_value_cutin;
        internal long single_width_cutin;
        internal long single_width_value;
        /// <summary>
        /// delta_base is the ppem that the first DELTA argument step applies at, and delta_shift
        /// sets the step size to 1/2^delta_shift pixel, so a shift of 3 gives steps of 1/8 pixel.
        /// </summary>
        internal short delta_base;
        internal short delta_shift;

        internal byte instruct_control;
        internal bool scan_control;
        internal int scan_type;

        /// <summary>
        /// Zone selectors for zp0 to zp2: 0 picks the twilight zone and 1 picks the glyph zone.
        /// </summary>
        internal ushort gep0;
        internal ushort gep1;
        internal ushort gep2;

        /// <summary>
        /// Leaves every numeric and flag field at zero with three fresh vectors; values must be set
        /// or copied in before use.
        /// </summary>
        internal TT_GraphicsState()
        {}

        /// <summary>
        /// Stores each argument straight into its field; unlike CopyFrom, the three vectors stay
        /// the same objects the caller passed.
        /// </summary>
        internal TT_GraphicsState( ushort rp0_, ushort rp1_, ushort rp2_,
                          FT_UnitVector dualVector_, FT_UnitVector projVector_, FT_UnitVector freeVector_,
                          bool both_x_axis_, long loop_, long minimum_distance_,
                          int round_state_, bool auto_flip_, long control_value_cutin_,
                          long single_width_cutin_, long single_width_value_, short delta_base_, short delta_shift_,
                          byte instruct_control_, bool scan_control_, int scan_type_, ushort gep0_, ushort gep1_, ushort gep2 )
        {
            rp0 = rp0_;
            rp1 = rp1_;
            rp2 = rp2_;

            dualVector = dualVector_;
            projVector = projVector_;
            freeVector = freeVector_;

	        both_x_axis = both_x_axis_;
            loop = loop_;
            minimum_distance = minimum_distance_;
            round_state = round_state_;

	        auto_flip = auto_flip_;
            control_value_cutin = control_value_cutin_;
            single_width_cutin = single_width_cutin_;
            single_width_value = single_width_value_;
            delta_base = delta_base_;
            delta_shift = delta_shift_;

            instruct_control = instruct_control_;
            scan_control = scan_control_;
            scan_type = scan_type_;

            gep0 = gep0_;
            gep1 = gep1_;
            // The parameter shares the field's name here, so this. is needed to reach the field.
            this.gep2 = gep2;
        }

        /// <summary>
        /// Copies g into this state field by field. Vector components go into this state's existing
        /// vector objects, so g is never aliased, and both states' vectors must already exist.
        /// Passing this state to itself leaves it unchanged.
        /// </summary>
        internal void CopyFrom( TT_GraphicsState g )
        {
            rp0 = g.rp0;
            rp1 = g.rp1;
            rp2 = g.rp2;

            dualVector.x = g.dualVector.x;
            dualVector.y = g.dualVector.y;

            projVector.x = g.projVector.x;
            projVector.y = g.projVector.y;

            freeVector.x = g.freeVector.x;
            freeVector.y = g.freeVector.y;

	        both_x_axis = g.both_x_axis;
            loop = g.loop;
            minimum_distance = g.minimum_distance;
	        round_state = g.round_state;

	        auto_flip = g.auto_flip;
            control_value_cutin = g.control_value_cutin;
            single_width_cutin = g.single_width_cutin;
            single_width_value = g.single_width_value;

            delta_base = g.delta_base;
            delta_shift = g.delta_shift;

	        instruct_control = g.instruct_control;
	        scan_control = g.scan_control;
	        scan_type = g.scan_type;

            gep0 = g.gep0;
            gep1 = g.gep1;
            gep2 = g.gep2;
        }
    }

    ////////////////////////////////////////////////////////////////

    class TT_Size : FT_Size
    {

        internal TT_Size_Metrics ttmetrics = new TT_Size_Metrics(); /* TrueType size metrics */
        internal ulong strike_index;      /* 0xFFFFFFFF to indicate invalid */

        /* bytecode interpreter data */

        internal uint num_function_defs;   /* number of function definitions */
        /// <summary>
        /// max_function_defs is the capacity of function_defs and num_function_defs the number in
        /// use; the instruction definition fields split the same way.
        /// </summary>
        internal uint max_function_defs;
        internal TT_DefRecord[] function_defs;    /* table of function defs */

        internal uint num_instruction_defs;        /* number of ins definitions */
        internal uint max_instruction_defs;/* The maximum number of ins */
        internal TT_DefRecord[] instruction_defs;     /* table of ins definitions */

        /// <summary>
        /// Every slot is filled by the constructor, as in TT_ExecContext.
        /// </summary>
        internal TT_CodeRange[] codeRangeTable = new TT_CodeRange[FT_Constants.TT_MAX_CODE_RANGES];     /* code range table */

        internal uint max_func;            /* maximum string type index (all fonts) */
        internal uint max_ins;             /* maximum ins type index    (all fonts) */

        internal ulong cvt_size;        /* the scaled control value table  */
        internal long[] cvt;        /* the scaled control value table  */

        internal ushort storage_size;      /* The storage area's size (in elements) */
        internal long[] storage;

        /// <summary>
        /// Graphics state for this size, allocated up front like the twilight zone below.
        /// </summary>
        internal TT_GraphicsState GS = new TT_GraphicsState();        /* the current graphics state */

        internal bool debug;

        /// <summary>
        /// Execution context kept with this size; it starts null.
        /// </summary>
        internal TT_ExecContext context;

        internal TT_GlyphZone twilight = new TT_GlyphZone();  /* The font program twilight zone */

        /// <summary>
        /// Readiness flags that start false on a new size.
        /// </summary>
        internal bool bytecode_ready;
        internal bool cvt_ready;


        /// <summary>
        /// Creates one TT_CodeRange per slot so that no entry of codeRangeTable is null.
        /// </summary>
        internal TT_Size()
        {
            for( int a = 0; a<codeRangeTable.Length; a++ )
                codeRangeTable[ a ] = new TT_CodeRange();
        }
    }

    ////////////////////////////////////////////////////////////////

    class TT_Size_Metrics
    {
        internal long x_ratio;
        internal long y_ratio;

        internal ushort ppem;          /* in pixels                   */

        /// <summary>
        /// Four compensation values, always allocated, which CopyFrom copies one by one.
        /// </summary>
        internal long[] compensations = new long[ 4 ]; /* device-specific compensations  */

        internal long ratio;
        internal long scale;

        internal bool valid;
        internal bool rotated;        /* `is the glyph rotated?'-flag */
        internal bool stretched;      /* `is the glyph stretched?'-flag */

        /// <summary>
        /// Copies every field. compensations is copied element by element into this object's own
        /// array, so the two metrics never share it, and m must have at least four entries.
        /// </summary>
        internal void CopyFrom( TT_Size_Metrics m )
        {
            x_ratio = m.x_ratio;
            y_ratio = m.y_ratio;
            ppem = m.ppem;
            ratio = m.ratio;
            scale = m.scale;
            compensations[ 0 ] = m.compensations[ 0 ];
            compensations[ 1 ] = m.compensations[ 1 ];
            compensations[ 2 ] = m.compensations[ 2 ];
            compensations[ 3 ] = m.compensations[ 3 ];
            valid = m.valid;
            rotated = m.rotated;
            stretched = m.stretched;
        }
    }

    ////////////////////////////////////////////////////////////////

    class TT_Header
    {
        /// <summary>
        /// 16.16 fixed values as in the head table; 0x00010000 means 1.0.
        /// </summary>
        internal long Table_Version;
        internal long Font_Revision;

        internal long CheckSum_Adjust;
        internal long Magic_Number;

        internal ushort Flags;
        internal ushort Units_Per_EM;

        /// <summary>
        /// Each timestamp is a 64-bit value split over two slots.
        /// </summary>
        internal long[] Created = new long[2];
        internal long[] Modified = new long[2];

        internal short xMin;
        internal short yMin;
        internal short xMax;
        internal short yMax;

        internal ushort Mac_Style;
        internal ushort Lowest_Rec_PPEM;

        internal short Font_Direction;
        /// <summary>
        /// 0 means short loca offsets stored halved, so an entry of 100 is byte offset 200; 1 means
        /// 32-bit offsets.
        /// </summary>
        internal short Index_To_Loc_Format;
        internal short Glyph_Data_Format;
    }

    class TT_HoriHeader
    {
        internal long Version;
        internal short Ascender;
        internal short Descender;
        internal short Line_Gap;
        internal ushort advance_Width_Max;
        internal short min_Left_Side_Bearing;
        internal short min_Right_Side_Bearing;
        internal short xMax_Extent;
        internal short caret_Slope_Rise;
        internal short caret_Slope_Run;
        internal short caret_Offset;
        internal short[] Reserved = new short[ 4 ];
        internal short metric_Data_Format;
        /// <summary>
        /// Number of full advance and bearing records; glyphs past this count reuse the last
        /// advance.
        /// </summary>
        internal ushort number_Of_HMetrics;

        /* This is set up by the base_class.  It isn't in the table.     */
        internal object long_metrics;
        internal object short_metrics;

        /// <summary>
        /// Fills this horizontal header from a vertical one, pairing height with width, top and
        /// bottom bearings with left and right, and yMax with xMax. Reserved is copied into this
        /// object's own array, so v.Reserved needs at least four entries, while the two metrics
        /// objects are shared by reference.
        /// </summary>
        internal void CopyFromV( TT_VertHeader v )
        {
            this.Version = v.Version;
            this.Ascender = v.Ascender;
            this.Descender = v.Descender;
            this.Line_Gap = v.Line_Gap;
            this.advance_Width_Max = v.advance_Height_Max;
            this.min_Left_Side_Bearing = v.min_Top_Side_Bearing;
            this.min_Right_Side_Bearing = v.min_Bottom_Side_Bearing;
            this.xMax_Extent = v.yMax_Extent;
            this.caret_Slope_Rise = v.caret_Slope_Rise;
            this.caret_Slope_Run = v.caret_Slope_Run;
            this.caret_Offset = v.caret_Offset;
            Array.Copy( v.Reserved, this.Reserved, Reserved.Length );
            this.metric_Data_Format = v.metric_Data_Format;
            this.number_Of_HMetrics = v.number_Of_VMetrics;
            this.long_metrics = v.long_metrics;
            this.short_metrics = v.short_metrics;
        }
    }


    class TT_MaxProfile
    {
        internal long version;

        internal ushort numGlyphs;
        internal ushort maxPoints;
        internal ushort maxContours;
        internal ushort maxCompositePoints;
        internal ushort maxCompositeContours;
        internal ushort maxZones;
        internal ushort maxTwilightPoints;
        internal ushort maxStorage;
        internal ushort maxFunctionDefs;
        internal ushort maxInstructionDefs;
        internal ushort maxStackElements;
        internal ushort maxSizeOfInstructions;
        internal ushort maxComponentElements;
        internal ushort maxComponentDepth;
    }


    class TT_VertHeader
    {
        internal long Version;
        internal short Ascender;
        internal short Descender;
        internal short Line_Gap;
        internal ushort advance_Height_Max;
        internal short min_Top_Side_Bearing;
        internal short min_Bottom_Side_Bearing;
        internal short yMax_Extent;
        internal short caret_Slope_Rise;
        internal short caret_Slope_Run;
        internal short caret_Offset;
        internal short[] Reserved = new short[ 4 ];
        internal short metric_Data_Format;
        internal ushort number_Of_VMetrics;

        /* This is set up by the base_class.  It isn't in the */
        /* final font file.                                   */
        internal object long_metrics;
        internal object short_metrics;

        /// <summary>
        /// Mirror of CopyFromV: fills this vertical header from a horizontal one, with the same
        /// element copy for Reserved and shared references for the metrics objects.
        /// </summary>
        internal void CopyFromH( TT_HoriHeader v )
        {
            this.Version = v.Version;
            this.Ascender = v.Ascender;
            this.Descender = v.Descender;
            this.Line_Gap = v.Line_Gap;
            this.advance_Height_Max = v.advance_Width_Max;
            this.min_Top_Side_Bearing = v.min_Left_Side_Bearing;
            this.min_Bottom_Side_Bearing = v.min_Right_Side_Bearing;
            this.yMax_Extent = v.xMax_Extent;
            this.caret_Slope_Rise = v.caret_Slope_Rise;
            this.caret_Slope_Run = v.caret_Slope_Run;
            this.caret_Offset = v.caret_Offset;
            Array.Copy( v.Reserved, this.Reserved, Reserved.Length );
            this.metric_Data_Format = v.metric_Data_Format;
            this.number_Of_VMetrics = v.number_Of_HMetrics;
            this.long_metrics = v.long_metrics;
            this.short_metrics = v.short_metrics;
        }
    }


    class TT_OS2
    {
        internal ushort version;
        internal short xAvgCharWidth;
        internal ushort usWeightClass;
        internal ushort usWidthClass;
        internal short fsType;
        internal short ySubscriptXSize;
        internal short ySubscriptYSize;
        internal short ySubscriptXOffset;
        internal short ySubscriptYOffset;
        internal short ySuperscriptXSize;
        internal short ySuperscriptYSize;
        internal short ySuperscriptXOffset;
        internal short ySuperscriptYOffset;
        internal short yStrikeoutSize;
        internal short yStrikeoutPosition;
        internal short sFamilyClass;
        /// <summary>
        /// panose is a fixed ten-byte classification, allocated with the table.
        /// </summary>
        internal byte[] panose = new byte[ 10 ];
        internal ulong ulUnicodeRange1;
        internal ulong ulUnicodeRange2;
        internal ulong ulUnicodeRange3;
        internal ulong ulUnicodeRange4;
        /// <summary>
        /// The four raw vendor tag bytes, kept as bytes rather than text.
        /// </summary>
        internal byte[] achVendID = new byte[ 4 ];
        internal ushort fsSelection;
        internal ushort usFirstCharIndex;
        internal ushort usLastCharIndex;
        internal short sTypoAscender;
        internal short sTypoDescender;
        internal short sTypoLineGap;
        internal ushort usWinAscent;
        internal ushort usWinDescent;

        internal ulong ulCodePageRange1;       /* Bit mask */
        internal ulong ulCodePageRange2;       /* Bit mask */
        internal short sxHeight;
        internal short sCapHeight;
        internal ushort usDefaultChar;
        internal ushort usBreakChar;
        internal ushort usMaxContext;
    }

    class TT_Postscript
    {
        /// <summary>
        /// 16.16 fixed values; an italicAngle of -12.5 degrees is stored as -819200.
        /// </summary>
        internal long FormatType;
        internal long italicAngle;
        internal short underlinePosition;
        internal short underlineThickness;
        internal ulong isFixedPitch;
        internal ulong minMemType42;
        internal ulong maxMemType42;
        internal ulong minMemType1;
        internal ulong maxMemType1;
    }


    class TT_PCLT
    {
        internal long Version;
        internal ulong FontNumber;
        internal ushort Pitch;

        internal ushort xHeight;
        internal ushort Style;
        internal ushort TypeFamily;

        internal ushort CapHeight;
        internal ushort SymbolSet;
        /// <summary>
        /// Fixed-length byte fields kept as raw bytes, not strings.
        /// </summary>
        internal byte[] TypeFace = new byte[ 16 ];

        internal byte[] CharacterComplement = new byte[ 8 ];
        internal byte[] FileName = new byte[ 6 ];
        internal sbyte StrokeWeight;
        internal sbyte WidthType;
        internal byte SerifStyle;
        internal byte Reserved;
    }


    class TTC_Header
    {
        internal ulong tag;     /* must be `ttcf'              */
        internal long version;  /* 0x00010000 or 0x00020000    */
        internal long count;    /* number of TrueType offsets  */
        /// <summary>
        /// One entry per font in the collection, count in all, each the file position of that
        /// font's table directory.
        /// </summary>
        internal ulong[] offsets;   /* array of offsets            */
    }

    class SFNT_Header
    {
        internal ulong format_tag;
        internal ushort num_tables;
        /// <summary>
        /// Binary search helpers: for 10 tables, searchRange is 8 * 16 = 128, entrySelector is 3,
        /// and rangeShift is 10 * 16 - 128 = 32.
        /// </summary>
        internal ushort search_range;
        internal ushort entry_selector;
        internal ushort range_shift;

        internal ulong offset;      /* not in file */
    }


    class TT_Table
    {
        /// <summary>
        /// Four ASCII characters packed big-endian into one number.
        /// </summary>
        internal ulong Tag;       /* table type */
        internal ulong CheckSum;  /* table checksum */
        internal ulong Offset;    /* table file offset */
        internal ulong Length;    /* table length */
    }


    class TT_LongMetrics
    {
        /// <summary>
        /// One metrics record: the advance in font units and the side bearing.
        /// </summary>
        internal ushort advance;
        internal short bearing;
    }


    class TT_NameEntry
    {
        /// <summary>
        /// The four IDs together identify a record; in the name table, a record's string offset is
        /// relative to the storage area.
        /// </summary>
        internal ushort platformID;
        internal ushort encodingID;
        internal ushort languageID;
        internal ushort nameID;
        internal ushort stringLength;
        internal ulong stringOffset;  /* this is not in the TT file -- used */
        /* internally                         */

        internal byte[] sstring;     /* this is not in the TT file -- must */
        /* be ALLOCATED              */
    }


    class TT_Gasp
    {
        internal ushort version;
        /// <summary>
        /// numRanges counts gaspRanges entries, which the gasp table orders by increasing ppem
        /// upper bound.
        /// </summary>
        internal ushort numRanges;
        internal TT_GaspRange[] gaspRanges;
    }


    class TT_HdmxEntry
    {
        /// <summary>
        /// max_width is the largest entry of widths at this ppem.
        /// </summary>
        internal byte ppem;
        internal byte max_width;
        internal byte[] widths;      /* this is really `num_glyphs' bytes long! */
    }

    class TT_Kern0_Pair
    {
        internal ushort left;      /* index of left glyph in pair  */
        internal ushort right;     /* index of right glyph in pair */
        internal short value;      /* kerning value in font units  */
    }

    class TT_SBit_Metrics
    {
        internal byte height;                /* number of rows in bitmap    */
        internal byte width;                 /* number of columns in bitmap */
        /// <summary>
        /// Bearings are signed bytes (-128 to 127 pixels) and advances unsigned bytes (0 to 255).
        /// </summary>
        internal sbyte horiBearingX;         /* horizontal left side bearing     */
        internal sbyte horiBearingY;         /* horizontal top side bearing      */
        internal byte horiAdvance;           /* horizontal advance width         */
        internal sbyte vertBearingX;         /* vertical left side bearing       */
        internal sbyte vertBearingY;         /* vertical top side bearing        */
        internal byte vertAdvance;           /* vertical advance height          */
    }


    class TT_SBit_Small_Metrics
    {
        internal byte height;                /* number of rows in bitmap    */
        internal byte width;                 /* number of columns in bitmap */
        /// <summary>
        /// Held as byte; to read these bearings as signed, cast to sbyte, which turns 0xFF into -1.
        /// </summary>
        internal byte bearingX;              /* signed horizontal bearing   */
        internal byte bearingY;              /* signed vertical bearing     */
        internal byte advance;               /* horizontal advance width    */
    }


    class TT_SBit_LineMetrics
    {
        internal sbyte ascender;                 /* ascender in pixels                 */
        internal sbyte descender;                /* descender in pixels (usually negative) */
        internal byte max_width;                 /* maximum glyph width in pixels      */
        /// <summary>
        /// The caret slope is numerator over denominator, so 1 over 0 gives an upright caret.
        /// </summary>
        internal sbyte caret_slope_numerator;    /* used to compute the caret slope    */
        internal sbyte caret_slope_denominator;  /* ditto                              */

        internal sbyte caret_offset;             /* ditto                              */

        internal sbyte min_origin_SB;            /* minimum left side bearing          */
        internal sbyte min_advance_SB;           /* minimum horizontal advance         */
        internal sbyte max_before_BL;            /* maximum ascender distance after    */
                                                 /* baseline                           */
        internal sbyte min_after_BL;             /* minimum descender distance after   */
                                                 /* baseline                           */
        internal sbyte[] pads = new sbyte[ 2 ]; /* padding                            */
    }


    class TT_SBit_Range
    {
        internal ushort first_glyph;
        internal ushort last_glyph;

        /// <summary>
        /// By the bitmap location index formats, formats 2 and 5 give a single image_size with
        /// shared metrics, formats 1 and 3 give per-glyph offsets, and formats 4 and 5 list
        /// glyph_codes.
        /// </summary>
        internal ushort index_format;                /* format of glyph index array  */
        internal ushort image_format;                /* format of glyph image        */
        internal ulong image_offset;                /* offset to glyph images       */

        internal ulong image_size;                  /* (uniform) size of images     */
        internal TT_SBit_Metrics metrics = new TT_SBit_Metrics();                   /* metrics if image  uniform    */

        internal ulong num_glyphs;
        internal ulong[] glyph_offsets;   /* sorted table of glyph offsets */
        internal ushort[] glyph_codes;

        internal ulong table_offset;
    }


    class TT_SBit_Strike
    {
        /// <summary>
        /// num_ranges counts sbit_ranges; start_glyph to end_glyph bound the glyphs the ranges
        /// cover.
        /// </summary>
        internal int num_ranges;
        internal TT_SBit_Range[] sbit_ranges;
        internal ulong ranges_offset;

        internal TT_SBit_LineMetrics hori = new TT_SBit_LineMetrics();
        internal TT_SBit_LineMetrics vert = new TT_SBit_LineMetrics();

        internal ushort start_glyph;
        internal ushort end_glyph;

        /// <summary>
        /// Pixel size of the strike and bits per pixel, for example 1 for monochrome.
        /// </summary>
        internal byte x_ppem;
        internal byte y_ppem;
        internal byte bit_depth;
        internal sbyte flags;

        internal ulong color_ref;
    }


    class TT_SBit_Component
    {
        /// <summary>
        /// A glyph placed inside a composite bitmap at the given offsets.
        /// </summary>
        internal ushort glyph_code;
        internal byte x_offset;
        internal byte y_offset;
    }

    class TT_SBit_Scale
    {
        private TT_SBit_LineMetrics hori;
        private TT_SBit_LineMetrics vert;

        private byte x_ppem;
        private byte y_ppem;
        private byte x_ppem_substitute;
        private byte y_ppem_substitute;
    }

    ////////////////////////////////////////////////////////////////

    class TT_Face : FT_Face
    {
        /// <summary>
        /// Holders initialised here exist as soon as the face is created, while arrays, delegates
        /// and the untyped fields start null.
        /// </summary>
        internal TTC_Header ttc_header = new TTC_Header();

        internal ulong format_tag;

        internal ushort num_tables;

        /// <summary>
        /// Table directory entries, num_tables of them.
        /// </summary>
        internal TT_Table[] dir_tables;

        internal TT_Header header = new TT_Header();      /* TrueType header     */
        internal TT_HoriHeader horizontal = new TT_HoriHeader();    /* TrueType horizontal header */

        internal TT_MaxProfile max_profile = new TT_MaxProfile(); /* TrueType MaxProfile */
        internal ulong max_components;

        /// <summary>
        /// vertical is allocated even when a font has no vertical header, so check vertical_info
        /// before trusting its fields.
        /// </summary>
        internal bool vertical_info;
        internal TT_VertHeader vertical = new TT_VertHeader();    /* TrueType Vertical Header, if present */

        internal ushort num_names;   /* in TrueType formats 1.0 and 1.2 */
        internal TT_NameTable name_table = new TT_NameTable();    /* name table */

        internal TT_OS2 os2 = new TT_OS2();   /* TrueType OS/2 table */
        internal TT_Postscript postscript = new TT_Postscript();/* TrueType Postscript table */

        internal RavenColorPtr cmap_table = new RavenColorPtr();     /* TrueType char map table  */
        /// <summary>
        /// Byte length of the data at cmap_table.
        /// </summary>
        internal ulong cmap_size;    /* size of the cmap table   */

        internal TT_Gasp gasp = new TT_Gasp();    /* the `gasp' table */
        internal TT_PCLT pclt = new TT_PCLT();    /* the `PCLT' table */

        internal TT_Post_Names postscript_names = new TT_Post_Names();       /* post table ps names */

        internal FT_Generic extra = new FT_Generic();     /* for future extensions */

        /// <summary>
        /// Loader callbacks are plain delegate fields; each must be assigned before glyph loading
        /// calls it.
        /// </summary>
        internal TT_Loader_GotoTableFunc goto_table;

        internal TT_Loader_StartGlyphFunc access_glyph_frame;
        internal TT_Loader_EndGlyphFunc forget_glyph_frame;

        internal TT_Loader_ReadGlyphFunc read_glyph_header;
        internal TT_Loader_ReadGlyphFunc read_simple_glyph;
        internal TT_Loader_ReadGlyphFunc read_composite_glyph;

        internal object sfnt;
        internal object psnames;

        internal TT_Hdmx hdmx;

        /// <summary>
        /// num_sbit_strikes counts the entries of sbit_strikes.
        /// </summary>
        internal ulong num_sbit_strikes;
        internal TT_SBit_Strike[] sbit_strikes;
        internal ulong num_sbit_scales;
        internal TT_SBit_Scale sbit_scales;
        internal ushort num_locations_stub;
        internal long[] glyph_locations_stub;

        /// <summary>
        /// Font program and control value program bytecode with their byte sizes.
        /// </summary>
        internal ulong font_program_size;
        internal RavenColorPtr font_program;
        internal ulong cvt_program_size;
        internal RavenColorPtr cvt_program;

        internal ulong cvt_size;    /* the scaled control value table */
        /// <summary>
        /// Unscaled control values from the font; TT_Size holds the scaled table.
        /// </summary>
        internal short[] cvt;

        internal int num_kern_pairs;
        internal int kern_table_index;
        internal TT_Kern0_Pair kern_pairs;

        internal TT_Interpreter interpreter;

        internal bool unpatented_hinting;

        internal string postscript_name;

        internal ulong glyf_len;

        internal bool doblend;
        internal GX_Blend blend;

        internal byte[] horz_metrics; /* advance widths and side bearings */
        internal ulong horz_metrics_size;
        internal ulong horz_metrics_offset;
        internal byte[] vert_metrics;
        internal ulong vert_metrics_size;
        internal ulong vert_metrics_offset;

        internal ulong num_locations;  /* in broken TTF, gid 0 && 65535 */
        internal RavenColorPtr glyph_locations;
        internal RavenColorPtr hdmx_table;
        internal ulong hdmx_table_size;
        internal uint hdmx_record_count;
        internal ulong hdmx_record_size;
        internal byte[] hdmx_record_sizes;

        internal byte[] sbit_table;
        internal ulong sbit_table_size;
        internal uint sbit_num_strikes;

        internal RavenColorPtr kern_table;
        internal ulong kern_table_size;
        internal uint num_kern_tables;
        internal int kern_avail_bits;
        internal int kern_order_bits;

        internal TT_BDF bdf = new TT_BDF();
    }

    ////////////////////////////////////////////////////////////////

    class TT_GlyphZone
    {
        internal FT_Memory memory;
        internal ushort max_points;
        internal ushort max_contours;
        /// <summary>
        /// max_points and max_contours give capacity, while n_points and n_contours give the part
        /// in use.
        /// </summary>
        internal ushort n_points;            /* number of points in zone        */
        internal short n_contours;     /* number of contours              */

        /* The two arrays below are expected to grow dynamically during */
        /* glyph loading & hinting.                                     */

        internal RavenPtr<FT_Vector> org;                 /* original point coordinates */
        internal RavenPtr<FT_Vector> cur;                 /* current/hinted points      */
        internal RavenPtr<FT_Vector> orus;                /* original (unscaled) points */

        internal RavenPtr<sbyte> tags;            /* current points flags       */

        internal RavenPtr<short> contours;        /* contour end points         */

        internal ushort first_point;  /* offset of first one        */

        internal TT_GlyphZone()
        {}

        /// <summary>
        /// Copies the counts and builds a new RavenPtr over each of the source's arrays at offset
        /// 0, so the copy gets its own pointer objects; memory is not copied and stays null.
        /// </summary>
        internal TT_GlyphZone( TT_GlyphZone z )
        {
            max_points = z.max_points;
            max_contours = z.max_contours;
            max_contours = z.max_contours;
            n_points = z.n_points;
            n_contours = z.n_contours;
            first_point = z.first_point;
            org = new RavenPtr<FT_Vector>( z.org, 0 );
            cur = new RavenPtr<FT_Vector>( z.cur, 0 );
            orus = new RavenPtr<FT_Vector>( z.orus, 0 );
            tags = new RavenPtr<sbyte>( z.tags, 0 );
            contours = new RavenPtr<short>( z.contours, 0 );
        }


        /// <summary>
        /// Sets the counts and first_point to zero but leaves the arrays and memory as they were,
        /// so the zone reads as empty while keeping its buffers.
        /// </summary>
        internal void Zero()
        {
            max_contours = max_points = n_points = 0;
            n_contours = 0;
            first_point = 0;
        }
    }

    ////////////////////////////////////////////////////////////////

    class TT_Loader
    {
        internal FT_Face face;
        internal FT_Size size;

        internal FT_GlyphSlot glyph;
        internal FT_GlyphLoader gloader;

        internal ulong load_flags;
        internal uint glyph_index;

        internal FT_Stream stream;
        internal int byte_len;
        internal short n_contours;
        internal FT_BBox bbox = new FT_BBox();
        internal int left_bearing;
        internal int advance;
        internal int linear;
        internal bool linear_def;
        internal bool preserve_pps;

        internal ulong glyf_offset;
        internal TT_GlyphZone bbase;  /* base for ins. processing */

        /// <summary>
        /// pp1 and pp2 are the horizontal phantom points and pp3 and pp4 the vertical ones, placed
        /// after the outline so that hinting can adjust advances and bearings.
        /// </summary>
        internal FT_Vector pp1 = new FT_Vector();
        internal FT_Vector pp2 = new FT_Vector();

        internal TT_GlyphZone zone = new TT_GlyphZone();

        internal TT_ExecContext exec;        /* execution context */
        internal byte[] instructions; /* loaded instructions */
        internal ulong ins_pos;       /* instruction position */

        internal FT_Vector pp3 = new FT_Vector();
        internal FT_Vector pp4 = new FT_Vector();

        internal object other;

        internal int top_bearing;
        internal int vadvance;
        /// <summary>
        /// cursor and limit bound the glyph bytes being read.
        /// </summary>
        internal RavenColorPtr cursor;
        internal RavenColorPtr limit;
    }

    ////////////////////////////////////////////////////////////////

    class TT_NameTable
    {
        internal ushort format;
        /// <summary>
        /// numNameRecords counts names; storageOffset is where string data starts, measured from
        /// the table start.
        /// </summary>
        internal uint numNameRecords;
        internal uint storageOffset;
        internal TT_NameEntry[] names;
        internal FT_Stream stream;
    }

    ////////////////////////////////////////////////////////////////

    class TT_Post_Names
    {
        /// <summary>
        /// The loaded flag starts false; both format holders exist from construction.
        /// </summary>
        internal bool loaded;
        internal TT_Post_20 format_20 = new TT_Post_20();
        internal TT_Post_25 format_25 = new TT_Post_25();
    }

    class TT_Post_20
    {
        internal ushort num_glyphs;
        internal ushort num_names;
        /// <summary>
        /// Values below 258 select the standard Macintosh names, and larger values select
        /// glyph_names[value - 258], so 260 picks glyph_names[2].
        /// </summary>
        internal ushort[] glyph_indices;
        internal string[] glyph_names;
    }

    class TT_Post_25
    {
        internal ushort num_glyphs;
        /// <summary>
        /// One byte per glyph, read as signed and added to the glyph index to find a standard name;
        /// glyph 10 with an offset of 2 uses standard name 12.
        /// </summary>
        internal byte[] offsets;
    }

    ////////////////////////////////////////////////////////////////


    class TT_BDF
    {
        /// <summary>
        /// Raw table data and its string pool; loaded starts false until the table is read.
        /// </summary>
        internal RavenColorPtr table;
        internal byte[] table_end;
        internal byte[] strings;
        internal ulong strings_size;
        internal uint num_strikes;
        internal bool loaded;
    }

}
