/*
 * Declares service records that bundle delegates for SFNT table loading, glyph-name lookup and
 * charmap queries, plus the small records those charmaps use. SFNT_Service is a module class. Its
 * constructor forwards the generic module settings to FT_Module_Class, then stores one delegate
 * per face or table operation, and finally makes itself its own module interface.
 * FT_Service_GlyphDict, FT_Service_PsCMaps and FT_Service_TTCMaps are likewise delegate holders
 * filled by their constructors. TEncoding, PS_UniMap, PS_Unicodes, TT_CMapInfo, T1_CMapStd and
 * T1_CMapCustom carry data and no behaviour.
 */
using System;

namespace Evneno.PDF
{
    using text = System.String;

    using FT_Byte = System.Byte;
    using FT_Bytes = Byte[];
    using FT_Short = System.Int16;
    using FT_UShort = System.UInt16;
    using FT_Int = System.Int32;
    using FT_UInt = System.UInt32;
    using FT_Long = System.Int64;
    using FT_ULong = System.UInt64;
    using FT_Error = System.Int32;
    using FT_Fixed = System.Int64;
    using FT_F2Dot14 = System.Int16;
    using FT_FWord = System.Int16;
    using FT_UFWord = System.UInt16;
    using FT_Tag = System.UInt32;
    using FT_String = System.String;
    using FT_Char = System.SByte;
    using FT_Bool = System.Boolean;


    /*************************************************************************/
    /*************************************************************************/
    /***                                                                   ***/
    /***                           SFNT SERVICE                            ***/
    /***                                                                   ***/
    /*************************************************************************/
    /*************************************************************************/


    internal class SFNT_Service : FT_Module_Class
    {
        /// <summary>
        /// The delegates fall into groups: face lifecycle (init_face, load_face, done_face), header
        /// and directory loading, one loader per table such as head, hhea, cmap, maxp, os2, post,
        /// name, kern, gasp and pclt, free delegates for tables that hold loaded data, and embedded
        /// bitmap lookup, metrics and image loading.
        /// </summary>
        internal TT_Loader_GotoTableFunc goto_table;
        internal TT_Init_Face_Func init_face;
        internal TT_Load_Face_Func load_face;
        internal TT_Done_Face_Func done_face;
        internal TT_Load_Any_Func load_any;
        internal TT_Load_SFNT_HeaderRec_Func load_sfnt_header;
        internal TT_Load_Directory_Func load_directory;
        internal TT_Load_Table_Func load_head;
        /// <summary>
        /// load_hhea and, further down, load_hmtx use TT_Load_Metrics_Func rather than
        /// TT_Load_Table_Func. A method written for one signature therefore cannot be placed in the
        /// other kind of slot.
        /// </summary>
        internal TT_Load_Metrics_Func load_hhea;
        internal TT_Load_Table_Func load_cmap;
        internal TT_Load_Table_Func load_maxp;
        internal TT_Load_Table_Func load_os2;
        internal TT_Load_Table_Func load_post;
        internal TT_Load_Table_Func load_name;
        internal TT_Free_Table_Func free_name;
        internal TT_Load_Table_Func load_hdmx_stub;
        internal TT_Free_Table_Func free_hdmx_stub;
        internal TT_Load_Table_Func load_kern;
        internal TT_Load_Table_Func load_gasp;
        internal TT_Load_Table_Func load_pclt;
        internal TT_Load_Table_Func load_bhed;
        /// <summary>
        /// This field has type TT_Set_SBit_Strike_OldFunc, while set_sbit_strike further down has
        /// type TT_Set_SBit_Strike_Func. The two are different delegate types, so a method matching
        /// one cannot be assigned to the other.
        /// </summary>
        internal TT_Set_SBit_Strike_OldFunc set_sbit_strike_stub;
        internal TT_Load_Table_Func load_sbits_stub;
        internal TT_Find_SBit_Image_Func find_sbit_image;
        internal TT_Load_SBit_Metrics_Func load_sbit_metrics;
        internal TT_Load_SBit_Image_Func load_sbit_image;
        internal TT_Free_Table_Func free_sbits_stub;
        internal TT_Get_PS_Name_Func get_psname;
        internal TT_Free_Table_Func free_psnames;
        internal TT_CharMap_Load_Func load_charmap_stub;
        internal TT_CharMap_Free_Func free_charmap_stub;

        /// <summary>
        /// Kerning lookup uses its own delegate type, TT_Face_GetKerningFunc, rather than a table
        /// loader signature.
        /// </summary>
        internal TT_Face_GetKerningFunc get_kerning;

        internal TT_Load_Table_Func load_font_dir;
        internal TT_Load_Metrics_Func load_hmtx;

        internal TT_Load_Table_Func load_eblc;
        internal TT_Free_Table_Func free_eblc;

        internal TT_Set_SBit_Strike_Func set_sbit_strike;
        internal TT_Load_Strike_Metrics_Func load_strike_metrics;

        internal TT_Get_Metrics_Func get_metrics;
        /// <summary>
        /// The first nine parameters pass unchanged to FT_Module_Class. The remaining ones are
        /// stored in the same order as the fields, except get_interface_. That parameter sits among
        /// the face delegates in the list, but it fills get_interface, a field this class does not
        /// declare and so inherits.
        /// </summary>
        internal SFNT_Service(
            FT_ULong                   flags,
      ModuleObjectCreator         objcreator,
      String                     name,
      FT_Long                    version,
      FT_Long                    requires,
      object                    interf,
      FT_Module_Constructor       init,
      FT_Module_Destructor        done,
      FT_Module_Requester         get_int,
            TT_Loader_GotoTableFunc goto_table_,
            TT_Init_Face_Func init_face_,
            TT_Load_Face_Func load_face_,
            TT_Done_Face_Func done_face_,
      FT_Module_Requester get_interface_,
            TT_Load_Any_Func load_any_,
            TT_Load_SFNT_HeaderRec_Func load_sfnt_header_,
            TT_Load_Directory_Func load_directory_,
            TT_Load_Table_Func load_head_,
            TT_Load_Metrics_Func load_hhea_,
            TT_Load_Table_Func load_cmap_,
            TT_Load_Table_Func load_maxp_,
            TT_Load_Table_Func load_os2_,
            TT_Load_Table_Func load_post_,
            TT_Load_Table_Func load_name_,
            TT_Free_Table_Func free_name_,
            TT_Load_Table_Func load_hdmx_stub_,
            TT_Free_Table_Func free_hdmx_stub_,
            TT_Load_Table_Func load_kern_,
            TT_Load_Table_Func load_gasp_,
            TT_Load_Table_Func load_pclt_,
            TT_Load_Table_Func load_bhed_,
            TT_Set_SBit_Strike_OldFunc set_sbit_strike_stub_,
            TT_Load_Table_Func load_sbits_stub_,
            TT_Find_SBit_Image_Func find_sbit_image_,
            TT_Load_SBit_Metrics_Func load_sbit_metrics_,
            TT_Load_SBit_Image_Func load_sbit_image_,
            TT_Free_Table_Func free_sbits_stub_,
            TT_Get_PS_Name_Func get_psname_,
            TT_Free_Table_Func free_psnames_,
            TT_CharMap_Load_Func load_charmap_stub_,
            TT_CharMap_Free_Func free_charmap_stub_,
            TT_Face_GetKerningFunc get_kerning_,
            TT_Load_Table_Func load_font_dir_,
            TT_Load_Metrics_Func load_hmtx_,
            TT_Load_Table_Func load_eblc_,
            TT_Free_Table_Func free_eblc_,
            TT_Set_SBit_Strike_Func set_sbit_strike_,
            TT_Load_Strike_Metrics_Func load_strike_metrics_,
            TT_Get_Metrics_Func get_metrics_) :
            base(flags, objcreator, name, version, requires, interf, init, done, get_int)
        {

            goto_table = goto_table_;
            init_face = init_face_;
            load_face = load_face_;
            done_face = done_face_;
            // Assigned after the base constructor has run, so get_interface ends up holding
            // get_interface_ whatever the base constructor did with get_int.
            get_interface = get_interface_;
            load_any = load_any_;
            load_sfnt_header = load_sfnt_header_;
            load_directory = load_directory_;
            load_head = load_head_;
            load_hhea = load_hhea_;
            load_cmap = load_cmap_;
            load_maxp = load_maxp_;
            load_os2 = load_os2_;
            load_post = load_post_;
            load_name = load_name_;
            free_name = free_name_;
            load_hdmx_stub = load_hdmx_stub_;
            free_hdmx_stub = free_hdmx_stub_;
            load_kern = load_kern_;
            load_gasp = load_gasp_;
            load_pclt = load_pclt_;
            load_bhed = load_bhed_;
            set_sbit_strike_stub = set_sbit_strike_stub_;
            load_sbits_stub = load_sbits_stub_;
            find_sbit_image = find_sbit_image_;
            load_sbit_metrics = load_sbit_metrics_;
            load_sbit_image = load_sbit_image_;
            free_sbits_stub = free_sbits_stub_;
            get_psname = get_psname_;
            free_psnames = free_psnames_;
            load_charmap_stub = load_charmap_stub_;
            free_charmap_stub = free_charmap_stub_;
            get_kerning = get_kerning_;
            load_font_dir = load_font_dir_;
            load_hmtx = load_hmtx_;
            load_eblc = load_eblc_;
            free_eblc = free_eblc_;
            set_sbit_strike = set_sbit_strike_;
            load_strike_metrics = load_strike_metrics_;
            get_metrics = get_metrics_;
            // Set last, so the service object itself becomes module_interface, replacing any value
            // the base constructor derived from interf. Reading module_interface then yields this
            // SFNT_Service with all of its delegate fields.
            this.module_interface = this;
        }

    }

    /// <summary>
    /// Pairs a platform ID and an encoding ID with an FT_Encoding value. The constructor takes them
    /// in the order platform, encoding, value.
    /// </summary>
    internal class TEncoding
    {

        internal TEncoding(int p, int e, FT_Encoding enc)
        {
            platform_id = p;
            encoding_id = e;
            encoding = enc;
        }

        internal int platform_id;
        internal int encoding_id;
        internal FT_Encoding encoding;
    }

    /*************************************************************************
    *
    * <Struct>
    *    FT_Service_GlyphDict
    *
    * <Description>
    *    Used to retrieve glyph names.
    *
    * <Fields>
    *    get_name           :: A function that retrieves a glyph's name.
    * 
    *    name_index         :: A function converting a glyph name to its
    *                          corresponding index.
    *
    */

    internal class FT_Service_GlyphDict
    {

        internal FT_GlyphDict_GetNameFunc get_name;
        internal FT_GlyphDict_NameIndexFunc name_index;

        /// <summary>
        /// Stores g as get_name and n as name_index.
        /// </summary>
        internal FT_Service_GlyphDict(FT_GlyphDict_GetNameFunc g, FT_GlyphDict_NameIndexFunc n)
        {
            get_name = g;
            name_index = n;
        }
    }

    internal class PS_UniMap
    {
        internal FT_UInt unicode;      /* bit 31 indicates a variation selector. */
        internal FT_UInt glyph_index;
    }

    /// <summary>
    /// num_maps is a separate counter. Nothing here keeps it equal to maps.Length, so the two can
    /// differ, and maps is not allocated by this class.
    /// </summary>
    internal class PS_Unicodes : FT_CMap
    {
        internal FT_UInt num_maps;
        internal PS_UniMap[] maps;
    }

    internal class FT_Service_PsCMaps
    {

        internal PS_Unicode_ValueFunc unicode_value;
        internal PS_Unicodes_InitFunc unicodes_init;
        internal PS_Unicodes_CharIndexFunc unicodes_char_index;
        internal PS_Unicodes_CharNextFunc unicodes_char_next;
        internal PS_Macintosh_NameFunc macintosh_name;
        internal PS_Adobe_Std_StringsFunc adobe_std_strings;
        internal FT_UShort[] adobe_std_encoding;
        internal FT_UShort[] adobe_expert_encoding;

        /// <summary>
        /// Stores each argument in the field of the same name. The two encoding arrays are assigned
        /// by reference, not copied, so the service shares them with the caller and later changes
        /// to those arrays show through.
        /// </summary>
        internal FT_Service_PsCMaps(

            PS_Unicode_ValueFunc unicode_value_,
            PS_Unicodes_InitFunc unicodes_init_,
            PS_Unicodes_CharIndexFunc unicodes_char_index_,
            PS_Unicodes_CharNextFunc unicodes_char_next_,
            PS_Macintosh_NameFunc macintosh_name_,
            PS_Adobe_Std_StringsFunc adobe_std_strings_,
            FT_UShort[] adobe_std_encoding_,
            FT_UShort[] adobe_expert_encoding_)
        {

            unicode_value = unicode_value_;
            unicodes_init = unicodes_init_;
            unicodes_char_index = unicodes_char_index_;
            unicodes_char_next = unicodes_char_next_;
            macintosh_name = macintosh_name_;
            adobe_std_strings = adobe_std_strings_;
            adobe_std_encoding = adobe_std_encoding_;
            adobe_expert_encoding = adobe_expert_encoding_;
        }
    }
    /*************************************************************************
    *
    * <Struct>
    *    FT_Service_TTCMaps
    *
    * <Description>
    *    A service used to retrieve a charmap's language and format.
    *
    * <Fields>
    *    get_cmap_info      :: Retrieves the charmap's language and format.
    *
    */

    internal class TT_CMapInfo
    {
        internal FT_ULong language;
        internal FT_Long format;
    }

    internal class FT_Service_TTCMaps
    {
        internal TT_CMap_Info_GetFunc get_cmap_info;

        /// <summary>
        /// Stores the single delegate that returns a charmap's language and format.
        /// </summary>
        internal FT_Service_TTCMaps(TT_CMap_Info_GetFunc g)
        {
            get_cmap_info = g;
        }
    }
    /*************************************************************************/

    internal class T1_CMapStd : FT_CMap
    {
        /// <summary>
        /// code_to_sid has the same element type as FT_Service_PsCMaps.adobe_std_encoding, and
        /// sid_to_string has the same delegate type as its adobe_std_strings. Both can therefore be
        /// taken directly from a FT_Service_PsCMaps. glyph_names and num_glyphs are kept separately
        /// and are not tied together here.
        /// </summary>
        internal FT_UShort[] code_to_sid;
        internal PS_Adobe_Std_StringsFunc sid_to_string;
        internal FT_UInt num_glyphs;
        internal string[] glyph_names;
    }

    /*************************************************************************/

    internal class T1_CMapCustom : FT_CMap
    {
        /// <summary>
        /// first and count are uint, while indices holds ushort values, so every stored index lies
        /// in 0 to 65535.
        /// </summary>
        internal FT_UInt first;
        internal FT_UInt count;
        internal FT_UShort[] indices;

    }
}
