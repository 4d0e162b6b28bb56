/*
 * Bundles the PostScript auxiliary helpers into one service object. It holds the table and parser
 * function sets, the Type 1 builder and decoder function sets, a decrypt delegate and the Type 1
 * charmap classes, each supplied through the constructor.
 */
using System;

namespace Evneno.PDF
{
    using text = System.String;
    using size_t = System.Int32;
    using FT_Long = System.Int64;
    using FT_UInt = System.UInt32;
    using FT_ULong = System.UInt64;
    using FT_Byte = System.Byte;
    using FT_String = System.String;
    using FT_Short = System.Int16;
    using FT_UShort = System.UInt16;
    using FT_Error = System.Int32;

    internal class PSAux_Service
    {
        internal PS_Table_Funcs ps_table_funcs;
        internal PS_Parser_Funcs ps_parser_funcs;
        internal T1_Builder_Funcs t1_builder_funcs;
        internal T1_Decoder_Funcs t1_decoder_funcs;
        internal PSAux_Service_t1_decrypt t1_decrypt;

        internal T1_CMap_Classes t1_cmap_classes;

        /// <summary>
        /// Each argument is stored as-is in the field of the same name, so the service shares the
        /// passed function-set objects rather than copying them.
        /// </summary>
        internal PSAux_Service(

            PS_Table_Funcs ps_table_funcs_,
            PS_Parser_Funcs ps_parser_funcs_,
            T1_Builder_Funcs t1_builder_funcs_,
            T1_Decoder_Funcs t1_decoder_funcs_,
            PSAux_Service_t1_decrypt t1_decrypt_,
            T1_CMap_Classes t1_cmap_classes_)
        {

            ps_table_funcs = ps_table_funcs_;
            ps_parser_funcs = ps_parser_funcs_;
            t1_builder_funcs = t1_builder_funcs_;
            t1_decoder_funcs = t1_decoder_funcs_;
            t1_decrypt = t1_decrypt_;
            t1_cmap_classes = t1_cmap_classes_;
        }
    }
}
