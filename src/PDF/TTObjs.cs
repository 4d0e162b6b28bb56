/*
 * Declares delegate types for per-face work (initialising, loading and freeing a face and its
 * tables, metrics, embedded bitmaps, kerning and PostScript names), for a glyph loader's start,
 * read and end steps, and for execution-context callbacks that move points, project vectors, round
 * distances and read or write CVT entries. Holding these as delegates lets calling code pick an
 * implementation at run time and call it through one signature. Most return an int, and values the
 * caller needs back, such as names, lengths, offsets, metrics or a strike index, come through ref
 * parameters.
 */
using System;

namespace Evneno.PDF
{
    #region Delegates

        /// <summary>
        /// The character map is typed as Object, so an implementation must cast it before using any
        /// type-specific members.
        /// </summary>
        internal delegate int TT_CharMap_Free_Func(TT_Face face,
                                                     Object cmap);

        internal delegate int TT_CharMap_Load_Func(TT_Face face,
                                                     Object cmap,
                                                     FT_Stream input);

        /// <summary>
        /// PSname is ref, so the implementation can replace the caller's string reference with the
        /// name it finds for idx.
        /// </summary>
        internal delegate int TT_Get_PS_Name_Func(TT_Face face,
                                                    uint idx, ref string PSname);

        /// <summary>
        /// The bearing comes back through a signed Int16 and the advance through an unsigned
        /// UInt16, so a negative advance cannot be represented.
        /// </summary>
        internal delegate int TT_Get_Metrics_Func(TT_Face face,
                   bool vertical,
                                                    uint gindex,
                                                    ref Int16 abearing,
                                                    ref UInt16 aadvance);

        internal delegate void TT_Free_Table_Func(TT_Face face);

        /// <summary>
        /// Only aglyph_offset is passed by ref, so it is the one value the implementation can
        /// reassign for the caller.
        /// </summary>
        internal delegate int TT_Find_SBit_Image_Func(TT_Face face,
                                                        uint glyph_index,
                                                        UInt64 strike_index,
                   TT_SBit_Range arange,
                     TT_SBit_Strike astrike,
                                                        ref UInt64 aglyph_offset);

        internal delegate int TT_Load_Metrics_Func(
                                                     TT_Face face,
                                                     FT_Stream stream,
                                                     bool vertical);

        internal delegate int TT_Load_Table_Func(TT_Face face,
                                                   FT_Stream stream);

        internal delegate int TT_Load_SBit_Image_Func(
                   TT_Face face,
                                                        UInt64 strike_index,
                                                        uint glyph_index,
                                                        uint load_flags,
                    FT_Stream stream,
                                                        FT_Bitmap amap,
                                                        TT_SBit_Metrics ametrics);

        internal delegate int TT_Load_SBit_Metrics_Func(FT_Stream stream,
                         TT_SBit_Range range,
                         TT_SBit_Metrics metrics);

        internal delegate int TT_Load_Strike_Metrics_Func(
                                                 TT_Face face,
                                                 UInt64 strike_index,
                                                 FT_Size_Metrics metrics);

        internal delegate void TT_Done_Face_Func(TT_Face face);

        /// <summary>
        /// Init and Load share an identical signature; num_params is passed separately from the
        /// pparams array rather than taken from its Length.
        /// </summary>
        internal delegate int TT_Init_Face_Func(FT_Stream stream,
                                                  TT_Face face,
                                                  Int32 face_index,
                                                  Int32 num_params,
                                                  FT_Parameter[] pparams);

        internal delegate int TT_Load_Face_Func(FT_Stream stream,
                                                  TT_Face face,
                                                  Int32 face_index,
                                                  Int32 num_params,
                                                  FT_Parameter[] pparams);

        /// <summary>
        /// buffer is an array reference whose elements the implementation can fill, and length is
        /// ref, so the caller passes a value in and the implementation can overwrite it.
        /// </summary>
        internal delegate int TT_Load_Any_Func(TT_Face face,
                                                 UInt64 tag,
                                                 Int64 offset,
                                                 Byte[] buffer,
                                                 ref UInt64 length);

        /// <summary>
        /// face_index here is Int64, while the Init and Load delegates take it as Int32.
        /// </summary>
        internal delegate int TT_Load_SFNT_HeaderRec_Func(
                      TT_Face face,
                                      FT_Stream stream,
                                      Int64 face_index,
                                      SFNT_Header sfnt);

        internal delegate int TT_Load_Directory_Func(
                     TT_Face face,
                                                        FT_Stream stream,
                   SFNT_Header sfnt);

        internal delegate void TT_Loader_EndGlyphFunc(TT_Loader loader);

        internal delegate int TT_Loader_ReadGlyphFunc(TT_Loader loader);

        /// <summary>
        /// With ReadGlyphFunc and EndGlyphFunc this gives three steps on one TT_Loader; only the
        /// start step receives the glyph index, offset and byte count.
        /// </summary>
        internal delegate int TT_Loader_StartGlyphFunc(
               TT_Loader loader, uint glyph_index, UInt64 offset, uint byte_count);

        /// <summary>
        /// length is ref, as in TT_Load_Any_Func, so the implementation can report a size back.
        /// </summary>
        internal delegate int TT_Loader_GotoTableFunc(TT_Face face,
                                                        UInt64 tag,
                                                        FT_Stream stream,
                                                        ref UInt64 length);

        internal delegate void TT_Move_Func(TT_ExecContext exc,
                                              TT_GlyphZone zone,
                                              UInt16 point,
                                              Int64 distance);

        /// <summary>
        /// Project, Round, Get_CVT and Set_CVT each take the execution context as their first
        /// argument rather than capturing it.
        /// </summary>
        internal delegate Int64 TT_Project_Func(TT_ExecContext exc, Int64 dx, Int64 dy);

        internal delegate Int64 TT_Round_Func(TT_ExecContext exc,
                                               Int64 distance,
                                               Int64 compensation);

        internal delegate Int64 TT_Get_CVT_Func(TT_ExecContext exc, UInt64 idx);

        internal delegate void TT_Set_CVT_Func(TT_ExecContext exc,
                                                 UInt64 idx,
                                                 Int64 value);

        internal delegate int TT_Face_GetKerningFunc(TT_Face face,
               uint left_glyph,
                    uint right_glyph);

        /// <summary>
        /// This form takes separate x and y ppem values, while TT_Set_SBit_Strike_Func takes an
        /// FT_Size_Request; both hand the chosen index back through a ref ulong.
        /// </summary>
        internal delegate int TT_Set_SBit_Strike_OldFunc(TT_Face face,
                     uint x_ppem,
                                                           uint y_ppem,
                     ref ulong astrike_index);

        internal delegate int TT_Set_SBit_Strike_Func(TT_Face face,
                            FT_Size_Request req,
                                ref ulong astrike_index);

        /// <summary>
        /// The interpreter receives only the execution context, so everything it works on has to
        /// reach it through that object.
        /// </summary>
        internal delegate int TT_Interpreter(TT_ExecContext exec_context);

    #endregion
}
