/*
 * Declares the records used while loading Type 1 fonts: loader state with its parser and PS_Table
 * collections, size and glyph-slot subclasses, the parser's stream and dictionary locations, and
 * the font-info, private-dictionary and multiple-master blend records. PS_FontInfo and PS_Private
 * fill their fields through SetField, which receives a key name, a value and an index. It converts
 * the value and stores it in the matching field, filling array keys one element per call. Names
 * that match no case are ignored, and bad values surface as the exceptions thrown by casts and
 * Convert.
 */
using System;

namespace Evneno.PDF
{
    using text = System.String;

    using FT_UInt = System.UInt32;
    using FT_ULong = System.UInt64;
    using FT_Generic_Finalizer = System.Object;
    using FT_Int32 = System.Int32;
    using FT_Int = System.Int32;
    using FT_Long = System.Int64;
    using FT_Int64 = System.Int64;


    using FT_Fixed = System.Int64;

    using FT_Pos = System.Int64;
    using FT_F2Dot14 = System.Int16;
    using FT_Error = System.Int32;

    using FT_UShort = System.UInt16;
    using FT_Short = System.Int16;
    using FT_Char = System.SByte;
    using FT_Byte = System.Byte;
    using FT_Bytes = Byte[];
    using FT_String = System.String;
    using FT_Tag = System.UInt32;
    using FT_FWord = System.Int16;
    using FT_UFWord = System.UInt16;

    /*************************************************************************
    *
    * The type T1_Loader
    *
    */
    internal class T1_Loader : FieldSetterByName
    {
        internal override void SetField(string name, object value, int index)
        {

        }
        /// <summary>
        /// The parser and the five PS_Table fields below are created together with the loader, so
        /// they can be filled without allocating first.
        /// </summary>
        internal T1_Parser parser = new T1_Parser();

        internal int num_chars;
        internal int num_glyphs;

        internal int num_subrs;

        internal PS_Table encoding_table = new PS_Table();
        internal PS_Table glyph_names = new PS_Table();
        internal PS_Table charstrings = new PS_Table();
        internal PS_Table swap_table = new PS_Table();  /* for subrs_hash or glyph_names */
        internal PS_Table subrs = new PS_Table();

        internal bool fontdata;

        internal uint keywords_encountered;
    };

    /*************************************************************************
    *
    * @Struct: T1_Size
    *
    * @Description:
    *   Type1 size object.  This is an empty structure.
    *
    * @Note:
    *   Like all other formats, a Type1 size is simply a pointer to a
    *   @FT_Size object.
    *
    * @Fields:
    *   root :: The root size object.
    *
    */
    internal class T1_Size : FT_Size
    {

    }

    /*************************************************************************
    *
    * @Struct: T1_GlyphSlot
    *
    * @Description:
    *   The Type 1 glyph slot class.
    *
    * @Fields:
    *   root       :: The root glyph slot.
    *
    */
    internal class T1_GlyphSlot : FT_GlyphSlot
    {

        /* hinter-specific additions */
        internal bool hint;
        internal bool scaled;

        internal int max_points;
        internal int max_contours;

        internal long x_scale;
        internal long y_scale;

    }

    /*************************************************************************/
    /*************************************************************************/
    /*****                                                               *****/
    /*****                T1_PARSER  OBJECT                              *****/
    /*****                                                               *****/
    /*************************************************************************/
    /*************************************************************************/

    internal class T1_Parser : PS_Parser
    {
        internal FT_Stream stream;

        /// <summary>
        /// Each dictionary is kept as a RavenColorPtr paired with a ulong length: base_dict with
        /// base_len, and private_dict with private_len.
        /// </summary>
        internal RavenColorPtr base_dict;
        internal ulong base_len;

        internal RavenColorPtr private_dict;
        internal ulong private_len;

        internal bool in_pfb;
        internal bool in_memory;

        internal bool single_block;
    }

    internal class PS_FontInfo : FieldSetterByName
    {
        internal string version;
        internal string notice;
        internal string full_name;
        internal string family_name;
        internal string weight;
        internal long italic_angle;
        internal bool is_fixed_pitch;
        internal short underline_position;
        internal ushort underline_thickness;

        /// <summary>
        /// Matches name exactly and case-sensitively, so "version" and "isFixedPitch" must start in
        /// lower case while the other keys start with a capital; index is not used. The string
        /// fields use a direct cast, so a non-string value throws InvalidCastException and a null
        /// value stores null.
        /// </summary>
        internal override void SetField(string name, object value, int index)
        {
            switch (name)
            {
                case "version":
                    version = (string)(value);
                    break;
                case "Notice":
                    notice = (string)(value);
                    break;
                case "FullName":
                    full_name = (string)value;
                    break;
                case "FamilyName":
                    family_name = (string)value;
                    break;
                case "Weight":
                    weight = (string)value;
                    break;
                case "ItalicAngle":
                    // Convert.ToInt32 rounds a double to the nearest integer with halves going to
                    // the even neighbour, so -12.5 is stored as -12 and -11.5 as -12. A string is
                    // parsed as an integer instead, so "-12.5" throws FormatException.
                    italic_angle = Convert.ToInt32(value);
                    break;
                case "isFixedPitch":
                    // A number counts as true when it is nonzero. A string must read true or false
                    // in any letter case, otherwise FormatException is thrown.
                    is_fixed_pitch = Convert.ToBoolean(value);
                    break;
                case "UnderlinePosition":
                    // Convert.ToInt16 throws OverflowException for values outside -32768 to 32767
                    // rather than wrapping; Convert.ToUInt16 below also rejects any negative
                    // UnderlineThickness.
                    underline_position = Convert.ToInt16(value);
                    break;
                case "UnderlineThickness":
                    underline_thickness = Convert.ToUInt16(value);
                    break;
            }
        }

    }

    internal class PS_Private : FieldSetterByName
    {

        internal int unique_id;
        internal int lenIV;

        internal byte num_blue_values;
        internal byte num_other_blues;
        internal byte num_family_blues;
        internal byte num_family_other_blues;

        internal long[] blue_values = new long[14];
        internal long[] other_blues = new long[10];
        internal long[] family_blues = new long[14];
        internal long[] family_other_blues = new long[10];

        internal long blue_scale;
        internal int blue_shift;
        internal int blue_fuzz;

        internal ushort[] standard_width = new ushort[1];
        internal ushort[] standard_height = new ushort[1];

        internal byte num_snap_widths;
        internal byte num_snap_heights;
        internal bool force_bold;
        internal bool round_stem_up;
        internal short[] snap_widths = new short[13];      /* 12 + 1 */
        internal short[] snap_heights = new short[13];     /* 12 + 1 */
        internal long expansion_factor;

        internal long language_group;
        internal long password;

        internal short[] min_feature = new short[2];      /* [0] is x, [1] is y */

        /// <summary>
        /// Scalar keys overwrite their field. Array keys write the value at index and then
        /// increment the matching counter, so each counter counts calls, not the highest index. A
        /// counter equals the filled prefix only when every index from 0 arrives once. An index
        /// past an array's end throws IndexOutOfRangeException before the counter is incremented.
        /// </summary>
        internal override void SetField(string name, object value, int index)
        {
            switch (name)
            {
                case "UniqueID":
                    unique_id = Convert.ToInt32(value);
                    break;
                case "lenIV":
                    lenIV = Convert.ToInt32(value);
                    break;
                case "LanguageGroup":
                    // The value passes through Convert.ToInt32 before being widened to long. A
                    // LanguageGroup or password outside the int range therefore throws
                    // OverflowException even though the fields are long.
                    language_group = Convert.ToInt32(value);
                    break;
                case "password":
                    password = Convert.ToInt32(value);
                    break;
                case "BlueScale":
                    // BlueScale is kept in 16.16 fixed point scaled by 1000, so 0.039625 becomes
                    // 2596864.
                    blue_scale = (long)Math.Round(Convert.ToDouble(value) * 1000 * 0x10000);
                    break;
                case "BlueShift":
                    blue_shift = Convert.ToInt32(value);
                    break;
                case "BlueFuzz":
                    blue_fuzz = Convert.ToInt32(value);
                    break;
                case "BlueValues":
                    // blue_values has 14 slots, so indices 0 to 13 are accepted. A value at index
                    // 14 throws and leaves num_blue_values unchanged. family_blues has the same
                    // size, and other_blues and family_other_blues have 10 slots each.
                    blue_values[index] = Convert.ToInt32(value);
                    num_blue_values++;
                    break;
                case "OtherBlues":
                    other_blues[index] = Convert.ToInt32(value);
                    num_other_blues++;
                    break;
                case "FamilyBlues":
                    family_blues[index] = Convert.ToInt32(value);
                    num_family_blues++;
                    break;
                case "FamilyOtherBlues":
                    family_other_blues[index] = Convert.ToInt32(value);
                    num_family_other_blues++;
                    break;
                case "StdHW":
                    // standard_width and standard_height each have one slot, so only index 0 is
                    // accepted. Convert.ToUInt16 rounds halves to even, turning 88.5 into 88 and
                    // 89.5 into 90.
                    standard_width[index] = Convert.ToUInt16(value);
                    break;
                case "StdVW":
                    standard_height[index] = Convert.ToUInt16(value);
                    break;
                case "MinFeature":
                    // min_feature has two slots, so only indices 0 and 1 are accepted.
                    min_feature[index] = Convert.ToInt16(value);
                    break;
                case "StemSnapH":
                    // snap_widths and snap_heights have 13 slots each, so indices 0 to 12 are
                    // accepted, and the byte counters can reach at most 13 through this method.
                    snap_widths[index] = Convert.ToInt16(value);
                    num_snap_widths++;
                    break;
                case "StemSnapV":
                    snap_heights[index] = Convert.ToInt16(value);
                    num_snap_heights++;
                    break;
                case "ExpansionFactor":
                    // Stored as 16.16 fixed point, rounded to the nearest integer with halves to
                    // even. For example, 0.06 × 65536 = 3932.16, which is stored as 3932.
                    expansion_factor = (long)Math.Round(Convert.ToDouble(value) * 0x10000);
                    break;
                case "ForceBold":
                    force_bold = Convert.ToBoolean(value);
                    break;
            }
        }

    }

    internal class PS_DesignMap
    {
        /// <summary>
        /// num_points is a byte, so it ranges from 0 to 255. design_points is not allocated here
        /// and must be sized by whoever fills the map.
        /// </summary>
        internal byte num_points;
        internal long[] design_points;
        internal RavenPtr<long> blend_points;
    }

    internal class PS_Blend : FieldSetterByName
    {
        internal override void SetField(string name, object value, int index)
        {
        }

        internal uint num_designs;
        internal uint num_axis;
        /// <summary>
        /// The per-axis arrays are sized by T1_MAX_MM_AXIS and design_pos by T1_MAX_MM_DESIGNS. The
        /// elements of axis_names and design_map start null and must be created before use.
        /// </summary>
        internal string[] axis_names = new string[PSPrivate.T1_MAX_MM_AXIS];
        internal RavenPtr<long>[] design_pos = new RavenPtr<long>[PSPrivate.T1_MAX_MM_DESIGNS];
        internal PS_DesignMap[] design_map = new PS_DesignMap[PSPrivate.T1_MAX_MM_AXIS];

        /// <summary>
        /// These three arrays have one more slot than T1_MAX_MM_DESIGNS. The elements of font_infos
        /// and privates start null and must be created before SetField can be called on them.
        /// </summary>
        internal PS_FontInfo[] font_infos = new PS_FontInfo[1 + PSPrivate.T1_MAX_MM_DESIGNS];
        internal PS_Private[] privates = new PS_Private[1 + PSPrivate.T1_MAX_MM_DESIGNS];
        internal FT_BBox[] bboxes = new FT_BBox[1 + PSPrivate.T1_MAX_MM_DESIGNS];
        internal long[] weight_vector;
        internal RavenPtr<long> default_weight_vector;

        /// <summary>
        /// Fixed at T1_MAX_MM_DESIGNS entries; num_default_design_vector is a separate counter of
        /// how many are in use.
        /// </summary>
        internal uint[] default_design_vector = new uint[PSPrivate.T1_MAX_MM_DESIGNS];
        internal ulong blend_bitflags;
        internal uint num_default_design_vector;
    }
}
