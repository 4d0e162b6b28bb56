/*
 * Gathers the numeric constants shared across the font engine: bit flags that callers combine with
 * | and test with &, identifier codes for platforms, encodings, name records and languages, size
 * limits for stacks, nesting and tables, and error codes. Most are compile-time const, while a few
 * tags, the hinter flag, the error codes and the code-range count are static fields read at run
 * time. The FT_AutoHinter class then builds an auto-hinter module by handing its settings to
 * FT_Module_Class and attaching a service whose one filled slot is the glyph-load callback.
 */
using System;

namespace Evneno.PDF
{
    /// <summary>
    /// Static holder with no instance members, so every value is read as FT_Constants.Name; const
    /// members are copied into each use site at compile time, while the static fields further down
    /// are read from the class at run time.
    /// </summary>
    class FT_Constants
    {
        /// <summary>
        /// Sizes the widths array that each AF_LatinAxis allocates and fills with 16 AF_Width
        /// objects in its constructor; width_count in that class tells how many of those slots are
        /// in use, so it stays within 0 to 16.
        /// </summary>
        internal const int AF_LATIN_MAX_WIDTHS = 16;
        internal const int AF_LATIN_MAX_TEST_CHARACTERS = 12;


        internal const int CFF_MAX_OPERANDS = 48;

        internal const int CFF_MAX_SUBRS_CALLS = 32; /* maximum subroutine nesting; */
        /* only 10 are allowed but there exist fonts like  */
        /* `HiraKakuProN-W3.ttf' (Hiragino Kaku Gothic ProN */
        /* W3; 8.2d6e1; 2014-12-19) that exceed this limit */

        internal const int CFF_MAX_TRANS_ELEMENTS = 32;

        /// <summary>
        /// Twice CFF_MAX_OPERANDS (2 × 48 = 96), but written as its own literal, so editing one of
        /// the two leaves the other unchanged.
        /// </summary>
        internal const int CFF_MAX_STACK_DEPTH = 96;

        /// <summary>
        /// These tags set bit 12 (0x1000) and bit 13 (0x2000), above any 12-bit value, so OR-ing
        /// one with a code below 0x1000 keeps both parts recoverable: 0x2000 | 0x05 = 0x2005, and
        /// 0x2005 &amp; 0xFFF gives 0x05 back.
        /// </summary>
        internal const int CFF_CODE_TOPDICT = 0x1000;
        internal const int CFF_CODE_PRIVATE = 0x2000;
        internal const int CFF_MAX_CID_FONTS = 32; /* arbitrary, but should be more */
        /* than enough  */

        internal const int FREETYPE_MAJOR = 2;
        internal const int FREETYPE_MINOR = 2;
        internal const int FREETYPE_PATCH = 1;


        /* face_flags values */
        internal const int FT_FACE_FLAG_SCALABLE = (1 << 0);
        /// <summary>
        /// Face flags take one bit each, from bit 0 to bit 13 with no gaps, so a face's flags fit
        /// in 14 bits; a face that is scalable and has kerning carries 1 | 64 = 65.
        /// </summary>
        internal const int FT_FACE_FLAG_FIXED_SIZES = (1 << 1);
        internal const int FT_FACE_FLAG_FIXED_WIDTH = (1 << 2);
        internal const int FT_FACE_FLAG_SFNT = (1 << 3);
        internal const int FT_FACE_FLAG_HORIZONTAL = (1 << 4);
        internal const int FT_FACE_FLAG_VERTICAL = (1 << 5);
        internal const int FT_FACE_FLAG_KERNING = (1 << 6);
        internal const int FT_FACE_FLAG_FAST_GLYPHS = (1 << 7);
        internal const int FT_FACE_FLAG_MULTIPLE_MASTERS = (1 << 8);
        internal const int FT_FACE_FLAG_GLYPH_NAMES = (1 << 9);
        internal const int FT_FACE_FLAG_EXTERNAL_STREAM = (1 << 10);
        internal const int FT_FACE_FLAG_HINTER = (1 << 11);
        internal const int FT_FACE_FLAG_CID_KEYED = (1 << 12);
        internal const int FT_FACE_FLAG_TRICKY = (1 << 13);



        /// <summary>
        /// Zero sets no bit, so (flags &amp; FT_LOAD_DEFAULT) is 0 for any flags; the default can
        /// only be recognized by comparing the whole value with 0.
        /// </summary>
        internal const uint FT_LOAD_DEFAULT = 0x0;
        internal const uint FT_LOAD_NO_SCALE = (1U << 0);
        internal const uint FT_LOAD_NO_HINTING = (1U << 1);
        internal const uint FT_LOAD_RENDER = (1U << 2);
        internal const uint FT_LOAD_NO_BITMAP = (1U << 3);
        internal const uint FT_LOAD_VERTICAL_LAYOUT = (1U << 4);
        internal const uint FT_LOAD_FORCE_AUTOHINT = (1U << 5);
        internal const uint FT_LOAD_CROP_BITMAP = (1U << 6);
        internal const uint FT_LOAD_PEDANTIC = (1U << 7);
        internal const uint FT_LOAD_IGNORE_GLOBAL_ADVANCE_WIDTH = (1U << 9);
        internal const uint FT_LOAD_NO_RECURSE = (1U << 10);
        internal const uint FT_LOAD_IGNORE_TRANSFORM = (1U << 11);
        internal const uint FT_LOAD_MONOCHROME = (1U << 12);
        internal const uint FT_LOAD_LINEAR_DESIGN = (1U << 13);
        internal const uint FT_LOAD_NO_AUTOHINT = (1U << 15);
        /// <summary>
        /// ADVANCE_ONLY and SBITS_ONLY take bits 8 and 14, the two gaps left in the run above, so
        /// together the load flags cover bits 0 through 15 with each bit named once.
        /// </summary>
        internal const uint FT_LOAD_ADVANCE_ONLY = (1U << 8);
        internal const uint FT_LOAD_SBITS_ONLY = (1U << 14);


        /*************************************************************************
         *
         * <Constant>
         *   FT_STYLE_FLAG_XXX
         *
         * <Description>
         *   A list of bit-flags used to indicate the style of a given face.
         *   These are used in the 'style_flags' field of an @FT_FaceRec
         *   structure.
         *
         * <Values>
         *   FT_STYLE_FLAG_ITALIC ::
         *     Indicates that a given face style is italic or oblique.
         *
         *   FT_STYLE_FLAG_BOLD ::
         *     Indicates that a given face is bold.
         *
         * <Note>
         *   The style information as provided by FreeType is very basic.  More
         *   details are beyond the scope and should be done on a higher level
         *   (for example, by analyzing various fields of the 'OS/2' table in
         *   SFNT based fonts).
         *
         *************************************************************************/

        internal const int FT_STYLE_FLAG_ITALIC = (1 << 0);
        /// <summary>
        /// Italic and bold are independent bits, so a bold italic face has style value 1 | 2 = 3
        /// and each can be tested alone with &amp;.
        /// </summary>
        internal const int FT_STYLE_FLAG_BOLD = (1 << 1);

        /*************************************************************************
         *
         * <Enum>
         *   FT_SUBGLYPH_FLAG_XXX
         *
         * <Description>
         *   A list of constants used to describe subglyphs.  Please refer to
         *   the 'glyf' table description in the OpenType specification for the
         *   meaning of the various flags.
         *
         * <Values>
         *   FT_SUBGLYPH_FLAG_ARGS_ARE_WORDS ::
         *   FT_SUBGLYPH_FLAG_ARGS_ARE_XY_VALUES ::
         *   FT_SUBGLYPH_FLAG_ROUND_XY_TO_GRID ::
         *   FT_SUBGLYPH_FLAG_SCALE ::
         *   FT_SUBGLYPH_FLAG_XY_SCALE ::
         *   FT_SUBGLYPH_FLAG_2X2 ::
         *   FT_SUBGLYPH_FLAG_USE_MY_METRICS ::
         *     These constants are used to denote subglyph flags; see the
         *     OpenType specification for their meaning.
         */
        internal const uint FT_SUBGLYPH_FLAG_ARGS_ARE_WORDS = 1;
        internal const uint FT_SUBGLYPH_FLAG_ARGS_ARE_XY_VALUES = 2;
        internal const uint FT_SUBGLYPH_FLAG_ROUND_XY_TO_GRID = 4;
        internal const uint FT_SUBGLYPH_FLAG_SCALE = 8;
        /// <summary>
        /// Bit 4 (value 16) has no name in this list, so the subglyph flag values run 1, 2, 4, 8,
        /// then 32, 64, 128 and 512.
        /// </summary>
        internal const uint FT_SUBGLYPH_FLAG_MORE_COMPONENTS = 32;
        internal const uint FT_SUBGLYPH_FLAG_XY_SCALE = 0x0040;
        internal const uint FT_SUBGLYPH_FLAG_2X2 = 0x0080;
        internal const uint FT_SUBGLYPH_FLAG_USE_MY_METRICS = 0x0200;

        /// <summary>
        /// These take bits 8, 11 and 12 (256, 2048 and 4096), none of which overlaps a
        /// FT_SUBGLYPH_FLAG value, so all of them can be tested on one combined flag word; the
        /// scaled and unscaled offset bits are separate, so a word may carry either, both or
        /// neither.
        /// </summary>
        internal const uint WE_HAVE_INSTR = (1 << 8);
        internal const uint SCALED_COMPONENT_OFFSET = (1 << 11);
        internal const uint UNSCALED_COMPONENT_OFFSET = (1 << 12);



        /* Open flags */
        internal const uint FT_OPEN_MEMORY = 0x1;
        /// <summary>
        /// Open flags are one bit each from 0x1 to 0x10; a request that supplies a memory buffer
        /// plus extra parameters carries 0x1 | 0x10 = 0x11.
        /// </summary>
        internal const uint FT_OPEN_STREAM = 0x2;
        internal const uint FT_OPEN_PATHNAME = 0x4;
        internal const uint FT_OPEN_DRIVER = 0x8;
        internal const uint FT_OPEN_PARAMS = 0x10;

        /*************************************************************************
         *
         * @enum:
         *   FT_Encoding
         *
         * @description:
         *   An enumeration used to specify character sets supported by
         *   charmaps.  Used in the @FT_Select_Charmap API function.
         *
         * @values:
         *   FT_ENCODING_UNICODE ::
         *     Corresponds to the Unicode character set.  This value covers
         *     all versions of the Unicode repertoire, including ASCII and
         *     Latin-1.  Most fonts include a Unicode charmap, but not all
         *     of them.
         */
        internal const ulong FT_ENCODING_UNICODE = 1970170211UL;

        /// <summary>
        /// Zero, so like FT_LOAD_DEFAULT it adds no bit when OR-ed into a flag value.
        /// </summary>
        internal const int FT_LOAD_TARGET_LIGHT = 0;

        /* used internally only by certain font drivers */
        internal const uint FT_ADVANCE_FLAG_FAST_ONLY = 0x20000000;



        internal const int FT_MAX_GRAY_SPANS = 32;


        /* truetype glyph and point flags */
        internal const int FT_CURVE_TAG_ON = 1;
        /// <summary>
        /// ON is 1 and CONIC is 0, so both live in bit 0, with CUBIC in bit 1; the low two bits of
        /// a tag hold the point kind: 0 conic, 1 on-curve, 2 cubic.
        /// </summary>
        internal const int FT_CURVE_TAG_CONIC = 0;
        internal const int FT_CURVE_TAG_CUBIC = 2;
        internal const int FT_CURVE_TAG_TOUCH_X = 8;      /* reserved for the TrueType hinter */
        internal const int FT_CURVE_TAG_TOUCH_Y = 16;      /* reserved for the TrueType hinter */

        /// <summary>
        /// Equals 8 | 16 = 24; tag &amp; ~FT_CURVE_TAG_TOUCH_BOTH clears both touch marks and
        /// leaves the point-kind bits as they were.
        /// </summary>
        internal const int FT_CURVE_TAG_TOUCH_BOTH = (FT_CURVE_TAG_TOUCH_X | FT_CURVE_TAG_TOUCH_Y);

        /* outline flags */
        internal const uint FT_OUTLINE_NONE = 0x0;
        /// <summary>
        /// Outline flags are single bits from 0x1 to 0x20 and then 0x100 and 0x200, leaving 0x40
        /// and 0x80 unnamed; FT_OUTLINE_NONE sets nothing, so it only matches a value of exactly 0.
        /// </summary>
        internal const uint FT_OUTLINE_OWNER = 0x1;
        internal const uint FT_OUTLINE_EVEN_ODD_FILL = 0x2;
        internal const uint FT_OUTLINE_REVERSE_FILL = 0x4;
        internal const uint FT_OUTLINE_IGNORE_DROPOUTS = 0x8;
        internal const uint FT_OUTLINE_SMART_DROPOUTS = 0x10;
        internal const uint FT_OUTLINE_INCLUDE_STUBS = 0x20;

        internal const uint FT_OUTLINE_HIGH_PRECISION = 0x100;
        internal const uint FT_OUTLINE_SINGLE_PASS = 0x200;


        /* Raster specific flags */
        internal const uint FT_RASTER_FLAG_DEFAULT = 0x0;
        /// <summary>
        /// AA, DIRECT and CLIP are bits 0 to 2, so a clipped, anti-aliased, direct render asks for
        /// 0x1 | 0x2 | 0x4 = 0x7; FT_RASTER_FLAG_DEFAULT adds none of them.
        /// </summary>
        internal const uint FT_RASTER_FLAG_AA = 0x1;
        internal const uint FT_RASTER_FLAG_DIRECT = 0x2;
        internal const uint FT_RASTER_FLAG_CLIP = 0x4;

        /// <summary>
        /// Bit 2 lies between the point-kind bits 0 and 1 and the touch bits 3 and 4, so all three
        /// kinds of mark fit side by side in one tag byte.
        /// </summary>
        internal const uint FT_CURVE_TAG_HAS_SCANMODE = 4;

        internal const ulong FT_PARAM_TAG_INCREMENTAL = 0x696E6372UL;



        /// <summary>
        /// Module kinds take bits 0 to 3 and driver properties start at bit 8, so one value holds a
        /// kind and its properties: a scalable font driver with its own hinter is 1 | 0x100 | 0x400
        /// = 0x501.
        /// </summary>
        internal const int FT_MODULE_FONT_DRIVER = 1;
        internal const int FT_MODULE_RENDERER = 2;
        internal const int FT_MODULE_HINTER = 4;
        internal const int FT_MODULE_STYLER = 8;

        internal const int FT_MODULE_DRIVER_SCALABLE = 0x100;
        internal const int FT_MODULE_DRIVER_NO_OUTLINES = 0x200;
        internal const int FT_MODULE_DRIVER_HAS_HINTER = 0x400;

        internal const int FT_DEBUG_HOOK_TRUETYPE = 0;
        internal const int FT_DEBUG_HOOK_UNPATENTED_HINTING = 1;

        internal const ulong FT_PARAM_TAG_UNPATENTED_HINTING = 0x756E7061UL;
        internal const int FT_MAX_MODULES = 32;

        internal const int FT_RENDER_POOL_SIZE = 16384;
        internal const int MaxBezier = 32; // this value is quite arbitrary

        /// <summary>
        /// Success is 0 and each failure is negative, from -1 to -5 in the order Not_Ini, Overflow,
        /// Neg_Height, Invalid, Unsupported, so a test for result &lt; 0 catches every one of them.
        /// </summary>
        internal const int Raster_Err_Unsupported = -5;
        internal const int Raster_Err_None = 0;

        internal const int Raster_Err_Not_Ini = -1;
        internal const int Raster_Err_Overflow = -2;
        internal const int Raster_Err_Neg_Height = -3;
        internal const int Raster_Err_Invalid = -4;


        /// <summary>
        /// FONTDICT and PRIVATE are separate bits (1 and 2), so a field allowed in both
        /// dictionaries can carry 1 | 2 = 3.
        /// </summary>
        internal const int T1_FIELD_DICT_FONTDICT = 0x1;
        internal const int T1_FIELD_DICT_PRIVATE = 0x2;
        /// <summary>
        /// The Type 1 limits of 32 charstring operands and 8 nested subroutine calls are smaller
        /// than the CFF limits above (48 operands and 32 calls).
        /// </summary>
        internal const int T1_MAX_CHARSTRINGS_OPERANDS = 32;

        internal const int T1_MAX_SUBRS_CALLS = 8;



        /// <summary>
        /// Declared static rather than const, so unlike the tags above these are ordinary fields
        /// read at run time and cannot appear as case labels in a switch.
        /// </summary>
        internal static ulong FT_PARAM_TAG_IGNORE_PREFERRED_FAMILY = 0x69677066UL;
        internal static ulong FT_PARAM_TAG_IGNORE_PREFERRED_SUBFAMILY = 0x69677073UL;

        /// <summary>
        /// HORIZONTAL is 2 and VERTICAL is 1, distinct single bits, so 3 can stand for both
        /// directions at once.
        /// </summary>
        internal const int PSH_DIR_HORIZONTAL = 2;
        internal const int PSH_DIR_VERTICAL = 1;
        internal const int PSH_STRONG_THRESHOLD = 32;

        internal const int PSH_STRONG_THRESHOLD_MAXIMUM = 30;
        internal const int PSH_MAX_STRONG_INTERNAL = 16;




        /// <summary>
        /// Blue zones and standard widths share the limit 16, the same value as
        /// AF_LATIN_MAX_WIDTHS, but each is its own literal, so changing one leaves the others
        /// unchanged.
        /// </summary>
        internal const int PS_GLOBALS_MAX_BLUE_ZONES = 16;
        internal const int PS_GLOBALS_MAX_STD_WIDTHS = 16;
        /// <summary>
        /// NONE is 0 while TOP and BOT are bits 0 and 1, so alignment at both ends reads 1 | 2 = 3
        /// and 0 means neither.
        /// </summary>
        internal const int PSH_BLUE_ALIGN_NONE = 0;
        internal const int PSH_BLUE_ALIGN_TOP = 1;
        internal const int PSH_BLUE_ALIGN_BOT = 2;


        internal const int EXTRA_GLYPH_LIST_SIZE = 10;
        internal const int T1_MAX_TABLE_ELEMENTS = 32;


        internal const int FT_NUM_MAC_NAMES = 258;
        internal const int FT_NUM_SID_NAMES = 391;
        internal const int T1_PRIVATE = 1;



        internal const int T1_FONTDIR_AFTER_PRIVATE = 2;


        internal const int TABLE_EXTEND = 5;
        internal const int T1_MAX_MM_DESIGNS = 16;
        internal const int T1_MAX_MM_AXIS = 4;
        internal const int T1_MAX_MM_MAP_POINTS = 20;




        /// <summary>
        /// Two independent bits, so a cmap that is both unsorted and overlapping carries 1 | 2 = 3.
        /// </summary>
        internal const int TT_CMAP_FLAG_UNSORTED = (1 << 0);
        internal const int TT_CMAP_FLAG_OVERLAPPING = (1 << 1);

        internal const long MAX_RUNNABLE_OPCODES = 1000000L;

        /// <summary>
        /// Bit 10 (1024), held in a static field rather than a const, so it is read from the class
        /// at run time and cannot be used in a constant expression.
        /// </summary>
        internal static int TT_HINTER_FLAG = (1 << 10);



        /*************************************************************************
         *
         * @enum:
         *   TT_Rounding_Types
         *
         * @description:
         *   A list of values describing which kind of rounding should be used
         *   by the TrueType bytecode interpreter.
         *
         * @values:
         *   Round_Off ::
         *     Do not round, i.e. use fractional coordinates in outlines.
         *
         *   Round_To_Half_Grid ::
         *   Round_To_Grid ::
         *   Round_To_Double_Grid ::
         *   Round_Up_To_Grid ::
         *   Round_Down_To_Grid ::
         *   Round_Super ::
         *   Round_Super_45 ::
         *     Various legacy rounding value.
         *
         * @note:
         *   These values are useful when dealing with the TrueType bytecode
         *   interpreter.
         */
        internal const int TT_Round_Off = 5;
        /// <summary>
        /// The rounding codes are not in list order: Half_Grid 0, Grid 1, Double_Grid 2, Down 3, Up
        /// 4, Off 5, Super 6, Super_45 7, so comparisons must use these names and not a position in
        /// the list.
        /// </summary>
        internal const int TT_Round_To_Half_Grid = 0;
        internal const int TT_Round_To_Grid = 1;
        internal const int TT_Round_To_Double_Grid = 2;
        internal const int TT_Round_Up_To_Grid = 4;
        internal const int TT_Round_Down_To_Grid = 3;
        internal const int TT_Round_Super = 6;
        internal const int TT_Round_Super_45 = 7;





        /// <summary>
        /// Name IDs are plain counting numbers rather than bit flags, each value naming one record
        /// kind, from 0 up to 22.
        /// </summary>
        internal const ushort TT_NAME_ID_COPYRIGHT = 0;
        internal const ushort TT_NAME_ID_FONT_FAMILY = 1;
        internal const ushort TT_NAME_ID_FONT_SUBFAMILY = 2;
        internal const ushort TT_NAME_ID_UNIQUE_ID = 3;
        internal const ushort TT_NAME_ID_FULL_NAME = 4;
        internal const ushort TT_NAME_ID_VERSION_STRING = 5;
        internal const ushort TT_NAME_ID_PS_NAME = 6;
        internal const ushort TT_NAME_ID_TRADEMARK = 7;

        /* the following values are from the OpenType spec */
        internal const ushort TT_NAME_ID_MANUFACTURER = 8;
        internal const ushort TT_NAME_ID_DESIGNER = 9;
        internal const ushort TT_NAME_ID_DESCRIPTION = 10;
        internal const ushort TT_NAME_ID_VENDOR_URL = 11;
        internal const ushort TT_NAME_ID_DESIGNER_URL = 12;
        internal const ushort TT_NAME_ID_LICENSE = 13;
        internal const ushort TT_NAME_ID_LICENSE_URL = 14;
        /* number 15 is reserved */
        internal const ushort TT_NAME_ID_PREFERRED_FAMILY = 16;
        internal const ushort TT_NAME_ID_PREFERRED_SUBFAMILY = 17;
        internal const ushort TT_NAME_ID_MAC_FULL_NAME = 18;

        internal const ushort TT_NAME_ID_SAMPLE_TEXT = 19;

        /* This is new in OpenType 1.3 */
        internal const ushort TT_NAME_ID_CID_FINDFONT_NAME = 20;

        /* This is new in OpenType 1.4 */
        internal const ushort TT_NAME_ID_WWS_FAMILY = 21;
        internal const ushort TT_NAME_ID_WWS_SUBFAMILY = 22;



        /* these constants are called "platform IDs" in the OpenType spec */
        internal const ushort TT_PLATFORM_APPLE_UNICODE = 0;
        internal const ushort TT_PLATFORM_MACINTOSH = 1;
        internal const ushort TT_PLATFORM_ISO = 2;
        internal const ushort TT_PLATFORM_MICROSOFT = 3;
        internal const ushort TT_PLATFORM_CUSTOM = 4;
        /// <summary>
        /// ADOBE takes 7, leaving 5 and 6 unnamed, so the platform IDs are not contiguous and a
        /// range test that stops at TT_PLATFORM_CUSTOM (4) leaves it out.
        /// </summary>
        internal const ushort TT_PLATFORM_ADOBE = 7;  /* artificial */

        /* these constants are called "encoding IDs" in the OpenType spec */
        internal const ushort TT_MAC_ID_ROMAN = 0;
        /// <summary>
        /// Encoding IDs only have meaning together with a platform ID: TT_MAC_ID_ROMAN,
        /// TT_APPLE_ID_DEFAULT, TT_ADOBE_ID_STANDARD and TT_MS_ID_SYMBOL_CS are all 0, so a bare
        /// encoding value does not say which platform it belongs to.
        /// </summary>
        internal const ushort TT_APPLE_ID_DEFAULT = 0;
        internal const ushort TT_APPLE_ID_UNICODE_1_1 = 1;
        internal const ushort TT_APPLE_ID_ISO_10646 = 2;
        internal const ushort TT_APPLE_ID_UNICODE_2_0 = 3;
        internal const ushort TT_APPLE_ID_UNICODE_32 = 4;
        internal const ushort TT_APPLE_ID_VARIANT_SELECTOR = 5;
        internal const ushort TT_ADOBE_ID_STANDARD = 0;
        internal const ushort TT_ADOBE_ID_EXPERT = 1;
        internal const ushort TT_ADOBE_ID_CUSTOM = 2;
        internal const ushort TT_ADOBE_ID_LATIN_1 = 3;


        internal const ushort TT_MS_ID_SYMBOL_CS = 0;
        internal const ushort TT_MS_ID_UNICODE_CS = 1;
        internal const ushort TT_MS_ID_SJIS = 2;
        internal const ushort TT_MS_ID_GB2312 = 3;
        internal const ushort TT_MS_ID_BIG_5 = 4;
        internal const ushort TT_MS_ID_WANSUNG = 5;
        internal const ushort TT_MS_ID_JOHAB = 6;
        /// <summary>
        /// Jumps from 6 to 10, leaving 7 through 9 unnamed among the Microsoft encoding IDs.
        /// </summary>
        internal const ushort TT_MS_ID_UCS_4 = 10;


        /* these constants are called "language IDs" in the OpenType spec */

        /* Possible values of the language identifier field in the name records of   */
        /* the 'name' table, if the `platform' identifier code is TT_PLATFORM_MAC.   */
        internal const ushort TT_MAC_LANGID_ENGLISH = 0;
        internal const ushort TT_MAC_LANGID_FRENCH = 1;
        internal const ushort TT_MAC_LANGID_GERMAN = 2;
        internal const ushort TT_MAC_LANGID_ITALIAN = 3;
        internal const ushort TT_MAC_LANGID_DUTCH = 4;
        internal const ushort TT_MAC_LANGID_SWEDISH = 5;
        internal const ushort TT_MAC_LANGID_SPANISH = 6;
        internal const ushort TT_MAC_LANGID_DANISH = 7;
        internal const ushort TT_MAC_LANGID_PORTUGUESE = 8;
        internal const ushort TT_MAC_LANGID_NORWEGIAN = 9;
        internal const ushort TT_MAC_LANGID_HEBREW = 10;
        internal const ushort TT_MAC_LANGID_JAPANESE = 11;
        internal const ushort TT_MAC_LANGID_ARABIC = 12;
        internal const ushort TT_MAC_LANGID_FINNISH = 13;
        internal const ushort TT_MAC_LANGID_GREEK = 14;
        internal const ushort TT_MAC_LANGID_ICELANDIC = 15;
        internal const ushort TT_MAC_LANGID_MALTESE = 16;
        internal const ushort TT_MAC_LANGID_TURKISH = 17;
        internal const ushort TT_MAC_LANGID_CROATIAN = 18;
        internal const ushort TT_MAC_LANGID_CHINESE_TRADITIONAL = 19;
        internal const ushort TT_MAC_LANGID_URDU = 20;
        internal const ushort TT_MAC_LANGID_HINDI = 21;
        internal const ushort TT_MAC_LANGID_THAI = 22;
        internal const ushort TT_MAC_LANGID_KOREAN = 23;
        internal const ushort TT_MAC_LANGID_LITHUANIAN = 24;
        internal const ushort TT_MAC_LANGID_POLISH = 25;
        internal const ushort TT_MAC_LANGID_HUNGARIAN = 26;
        internal const ushort TT_MAC_LANGID_ESTONIAN = 27;
        internal const ushort TT_MAC_LANGID_LETTISH = 28;
        internal const ushort TT_MAC_LANGID_SAAMISK = 29;
        internal const ushort TT_MAC_LANGID_FAEROESE = 30;
        internal const ushort TT_MAC_LANGID_FARSI = 31;
        internal const ushort TT_MAC_LANGID_RUSSIAN = 32;
        internal const ushort TT_MAC_LANGID_CHINESE_SIMPLIFIED = 33;
        internal const ushort TT_MAC_LANGID_FLEMISH = 34;
        internal const ushort TT_MAC_LANGID_IRISH = 35;
        internal const ushort TT_MAC_LANGID_ALBANIAN = 36;
        internal const ushort TT_MAC_LANGID_ROMANIAN = 37;
        internal const ushort TT_MAC_LANGID_CZECH = 38;
        internal const ushort TT_MAC_LANGID_SLOVAK = 39;
        internal const ushort TT_MAC_LANGID_SLOVENIAN = 40;
        internal const ushort TT_MAC_LANGID_YIDDISH = 41;
        internal const ushort TT_MAC_LANGID_SERBIAN = 42;
        internal const ushort TT_MAC_LANGID_MACEDONIAN = 43;
        internal const ushort TT_MAC_LANGID_BULGARIAN = 44;
        internal const ushort TT_MAC_LANGID_UKRAINIAN = 45;
        internal const ushort TT_MAC_LANGID_BYELORUSSIAN = 46;
        internal const ushort TT_MAC_LANGID_UZBEK = 47;
        internal const ushort TT_MAC_LANGID_KAZAKH = 48;
        internal const ushort TT_MAC_LANGID_AZERBAIJANI = 49;
        /* The following language codes are specific to Apple */
        internal const ushort TT_MAC_LANGID_AZERBAIJANI_CYRILLIC_SCRIPT = 49;
        /// <summary>
        /// The Cyrillic-script Azerbaijani name above shares 49 with plain Azerbaijani, so the two
        /// compare equal and cannot be told apart; the Arabic-script name takes the next number,
        /// 50.
        /// </summary>
        internal const ushort TT_MAC_LANGID_AZERBAIJANI_ARABIC_SCRIPT = 50;
        internal const ushort TT_MAC_LANGID_ARMENIAN = 51;
        internal const ushort TT_MAC_LANGID_GEORGIAN = 52;
        internal const ushort TT_MAC_LANGID_MOLDAVIAN = 53;
        internal const ushort TT_MAC_LANGID_KIRGHIZ = 54;
        internal const ushort TT_MAC_LANGID_TAJIKI = 55;
        internal const ushort TT_MAC_LANGID_TURKMEN = 56;
        internal const ushort TT_MAC_LANGID_MONGOLIAN = 57;
        /* the following two codes are Apple specific */
        internal const ushort TT_MAC_LANGID_MONGOLIAN_MONGOLIAN_SCRIPT = 57;
        /// <summary>
        /// As with Azerbaijani, the Mongolian-script name shares 57 with plain Mongolian, and the
        /// Cyrillic-script name takes 58.
        /// </summary>
        internal const ushort TT_MAC_LANGID_MONGOLIAN_CYRILLIC_SCRIPT = 58;
        internal const ushort TT_MAC_LANGID_PASHTO = 59;
        internal const ushort TT_MAC_LANGID_KURDISH = 60;
        internal const ushort TT_MAC_LANGID_KASHMIRI = 61;
        internal const ushort TT_MAC_LANGID_SINDHI = 62;
        internal const ushort TT_MAC_LANGID_TIBETAN = 63;
        internal const ushort TT_MAC_LANGID_NEPALI = 64;
        internal const ushort TT_MAC_LANGID_SANSKRIT = 65;
        internal const ushort TT_MAC_LANGID_MARATHI = 66;
        internal const ushort TT_MAC_LANGID_BENGALI = 67;
        internal const ushort TT_MAC_LANGID_ASSAMESE = 68;
        internal const ushort TT_MAC_LANGID_GUJARATI = 69;
        internal const ushort TT_MAC_LANGID_PUNJABI = 70;
        internal const ushort TT_MAC_LANGID_ORIYA = 71;
        internal const ushort TT_MAC_LANGID_MALAYALAM = 72;
        internal const ushort TT_MAC_LANGID_KANNADA = 73;
        internal const ushort TT_MAC_LANGID_TAMIL = 74;
        internal const ushort TT_MAC_LANGID_TELUGU = 75;
        internal const ushort TT_MAC_LANGID_SINHALESE = 76;
        internal const ushort TT_MAC_LANGID_BURMESE = 77;
        internal const ushort TT_MAC_LANGID_KHMER = 78;
        internal const ushort TT_MAC_LANGID_LAO = 79;
        internal const ushort TT_MAC_LANGID_VIETNAMESE = 80;
        internal const ushort TT_MAC_LANGID_INDONESIAN = 81;
        internal const ushort TT_MAC_LANGID_TAGALOG = 82;
        internal const ushort TT_MAC_LANGID_MALAY_ROMAN_SCRIPT = 83;
        internal const ushort TT_MAC_LANGID_MALAY_ARABIC_SCRIPT = 84;
        internal const ushort TT_MAC_LANGID_AMHARIC = 85;
        internal const ushort TT_MAC_LANGID_TIGRINYA = 86;
        internal const ushort TT_MAC_LANGID_GALLA = 87;
        internal const ushort TT_MAC_LANGID_SOMALI = 88;
        internal const ushort TT_MAC_LANGID_SWAHILI = 89;
        internal const ushort TT_MAC_LANGID_RUANDA = 90;
        internal const ushort TT_MAC_LANGID_RUNDI = 91;
        internal const ushort TT_MAC_LANGID_CHEWA = 92;
        internal const ushort TT_MAC_LANGID_MALAGASY = 93;
        internal const ushort TT_MAC_LANGID_ESPERANTO = 94;
        /// <summary>
        /// After Esperanto at 94 the numbering resumes at 128, leaving 95 through 127 unnamed.
        /// </summary>
        internal const ushort TT_MAC_LANGID_WELSH = 128;
        internal const ushort TT_MAC_LANGID_BASQUE = 129;
        internal const ushort TT_MAC_LANGID_CATALAN = 130;
        internal const ushort TT_MAC_LANGID_LATIN = 131;
        internal const ushort TT_MAC_LANGID_QUECHUA = 132;
        internal const ushort TT_MAC_LANGID_GUARANI = 133;
        internal const ushort TT_MAC_LANGID_AYMARA = 134;
        internal const ushort TT_MAC_LANGID_TATAR = 135;
        internal const ushort TT_MAC_LANGID_UIGHUR = 136;
        internal const ushort TT_MAC_LANGID_DZONGKHA = 137;
        internal const ushort TT_MAC_LANGID_JAVANESE = 138;
        internal const ushort TT_MAC_LANGID_SUNDANESE = 139;


        /* gasp table range flags */
        internal const int TT_GASP_GRIDFIT = 1;
        /// <summary>
        /// GRIDFIT and DOGRAY are separate bits, so a gasp range that asks for both grid fitting
        /// and gray rendering carries 1 | 2 = 3.
        /// </summary>
        internal const int TT_GASP_DOGRAY = 2;


        /// <summary>
        /// The error codes are static int fields, not const, so their values are read at run time,
        /// and code that branches on an error result has to compare with if/else instead of using
        /// them as switch case labels.
        /// </summary>
        internal static int TT_Err_Ok = 0;

        internal static int TT_Err_Unknown_File_Format = 2;
        internal static int TT_Err_Invalid_File_Format = 3;
        internal static int TT_Err_Invalid_Argument = 6;
        internal static int TT_Err_Invalid_Driver_Handle = 34;
        internal static int TT_Err_Invalid_Face_Handle = 35;
        internal static int TT_Err_Invalid_Instance_Handle = 36;
        internal static int TT_Err_Invalid_Glyph_Handle = 37;
        internal static int TT_Err_Invalid_CharMap_Handle = 38;
        internal static int TT_Err_Invalid_Glyph_Index = 16;

        internal static int TT_Err_Unimplemented_Feature = 7;

        internal static int TT_Err_Invalid_Engine = 34;

        /* memory errors */
        internal static int TT_Err_Out_Of_Memory = 64;
        internal static int TT_Err_Unlisted_Object = 65;

        /* glyph/character errors */
        internal static int TT_Err_Too_Many_Ins = 22;
        /* invalid composite glyph */
        internal static int TT_Err_Invalid_Composite = 21;




        internal static int TT_Err_Too_Many_Extensions = 1057;

        internal static int TT_Err_Extensions_Unsupported = 1058;


        internal static int TT_Err_Invalid_Extension_Id = 1059;

        internal static int TT_Err_No_Vertical_Data = 1060;



        /// <summary>
        /// The missing-table errors form the block 1072 through 1080, one number per table in
        /// declaration order.
        /// </summary>
        internal static int TT_Err_Max_Profile_Missing = 1072;
        internal static int TT_Err_Header_Table_Missing = 1073;
        internal static int TT_Err_Horiz_Header_Missing = 1074;
        internal static int TT_Err_Locations_Missing = 1075;
        internal static int TT_Err_Name_Table_Missing = 1076;
        internal static int TT_Err_CMap_Table_Missing = 1077;
        internal static int TT_Err_Hmtx_Table_Missing = 1078;
        internal static int TT_Err_OS2_Table_Missing = 1079;
        internal static int TT_Err_Post_Table_Missing = 1080;

        internal static int TT_Err_Invalid_Horiz_Metrics = 1088;
        internal static int TT_Err_Invalid_CharMap_Format = 1089;
        internal static int TT_Err_Invalid_PPem = 1090;
        internal static int TT_Err_Invalid_Vert_Metrics = 1091;
        internal static int TT_Err_Could_Not_Find_Context = 1104;

        /* opcode errors */
        internal static int TT_Err_Invalid_Opcode = 1024;
        internal static int TT_Err_Too_Few_Arguments = 1025;
        internal static int TT_Err_Stack_Overflow = 1026;
        /* code errors */
        internal static int TT_Err_Code_Overflow = 1027;
        internal static int TT_Err_Bad_Argument = 1028;
        internal static int TT_Err_Divide_By_Zero = 1029;
        internal static int TT_Err_Storage_Overflow = 1030;
        internal static int TT_Err_Cvt_Overflow = 1031;
        internal static int TT_Err_Invalid_Reference = 1032;
        internal static int TT_Err_Invalid_Distance = 1033;
        internal static int TT_Err_Interpolate_Twilight = 1034;
        internal static int TT_Err_Debug_OpCode = 1035;
        internal static int TT_Err_ENDF_In_Exec_Stream = 1036;
        internal static int TT_Err_Out_Of_CodeRanges = 1037;
        internal static int TT_Err_Nested_DEFS = 1038;
        internal static int TT_Err_Invalid_CodeRange = 1039;
        internal static int TT_Err_Invalid_Displacement = 1040;
        internal static int TT_Err_Execution_Too_Long = 1041;
        internal static int TT_Err_Too_Many_Function_Defs = 1042;
        internal static int TT_Err_Too_Many_Instruction_Defs = 1043;
        internal static int TT_Err_Table_Missing = 142;

        internal static int TT_Err_Invalid_Table = 1281;






        /// <summary>
        /// Three code ranges; as a static field it cannot appear in a constant expression, though
        /// it can still size an array created at run time.
        /// </summary>
        internal static int TT_MAX_CODE_RANGES = 3;

    }

    /// <summary>
    /// Module descriptor for the auto-hinter that hands the usual module settings to
    /// FT_Module_Class and adds a loader slot and a glyph-load service.
    /// </summary>
    internal class FT_AutoHinter : FT_Module_Class
    {
        /// <summary>
        /// Holds the face, globals, hints and metrics for a glyph load; nothing in this class
        /// assigns it, so it stays null until it is set from outside.
        /// </summary>
        internal AF_Loader loader;

        /// <summary>
        /// The first nine arguments go unchanged to the base constructor; load_glyph is the one
        /// argument used here, wrapped into the module interface.
        /// </summary>
        internal FT_AutoHinter(
               ulong flags,
               ModuleObjectCreator objcreator,
         string name,
               long version,
               long requires,
               object interf,
               FT_Module_Constructor init,
               FT_Module_Destructor done,
               FT_Module_Requester get_int,
               FT_AutoHinter_GlyphLoadFunc load_glyph)
              : base(flags, objcreator, name, version, requires, interf, init, done, get_int)
        {

            // Runs after the base constructor, so this service is what module_interface holds once
            // construction ends, whatever the base stored there from interf; the other three
            // service slots are null, so the service offers only glyph loading.
            module_interface = new FT_AutoHinter_Service(null, null, null, load_glyph);

        }

    }
}
