/*
 * Gives the entry points of FreeType's TrueType, SFNT, CFF and Type 1 drivers, psaux, psnames,
 * pshinter, the autofitter and both rasterizers with empty bodies, where FreeType's parse, decode,
 * hint and render. Where FreeType would return a result or an error code, this returns
 * FT_Err_Unimplemented_Feature. A void call leaves its arguments untouched, and a getter gives 0
 * or null. Init, done and object-creator entries succeed, so the modules register, but any face or
 * glyph load routed through them reports the error.
 */
namespace Evneno.PDF
{
    /// <summary>
    /// A stand-in for the FreeType modules the port lacks: the drivers (truetype, sfnt, cff, the
    /// rest of type1), psaux, psnames, the autofitter core, the smooth and black rasterizers and
    /// pshinter, named by FT_Add_Default_Modules' tables, and the larger hinting and loading
    /// internals the present code calls. Nothing here does the work: what returns an error code
    /// returns Unimplemented_Feature, what returns nothing does nothing, a value getter gives 0 or
    /// null, and an object creator creates the plain object its table expects. The module
    /// constructors and raster creators, which FT_Add_Module runs while registering, succeed (a
    /// raster creator with a plain FT_Raster), so that the modules can be registered.
    /// </summary>
    internal partial class FreeTypeClass
    {
        /// <summary>
        /// Same value as FreeType's own Unimplemented_Feature code.
        /// </summary>
        private const int FT_Err_Unimplemented_Feature = 0x07;

        // tt_driver_class
        internal static FT_Module tt_object_creator() { return new TT_Driver(); }
        /// <summary>
        /// FreeType's tt_driver_init sets up driver state; here nothing is set and 0 is returned.
        /// </summary>
        internal static int tt_driver_init(FT_Module module) { return 0; }
        internal static void tt_driver_done(FT_Module module) { }
        internal static object tt_get_interface(FT_Module module, string name) { return null; }
        internal static FT_Face tt_font_object_creator() { return new TT_Face(); }
        internal static FT_Size tt_size_object_creator() { return new TT_Size(); }
        internal static FT_GlyphSlot tt_slot_object_creator() { return new FT_GlyphSlot(); }
        /// <summary>
        /// FreeType's tt_face_init reads the sfnt tables from stream into face; this reads nothing
        /// and fails.
        /// </summary>
        internal static int tt_face_init(FT_Stream stream, FT_Face face, int typeface_index, int num_params, FT_Parameter[] parameters) { return FT_Err_Unimplemented_Feature; }
        internal static void tt_face_done(FT_Face face) { }
        internal static int tt_size_init(FT_Size size) { return FT_Err_Unimplemented_Feature; }
        internal static void tt_size_done(FT_Size size) { }
        internal static int tt_slot_init(FT_GlyphSlot slot) { return FT_Err_Unimplemented_Feature; }
        /// <summary>
        /// FreeType loads and scales the glyph's outline or bitmap into slot; here slot is left as
        /// it was.
        /// </summary>
        internal static int Load_Glyph(FT_GlyphSlot slot, FT_Size size, uint glyph_index, int load_flags) { return FT_Err_Unimplemented_Feature; }
        internal static int tt_get_kerning(FT_Face face, uint left_glyph, uint right_glyph, FT_Vector kerning) { return FT_Err_Unimplemented_Feature; }
        internal static int tt_get_advances(FT_Face face, uint first, uint count, int flags, long[] advances) { return FT_Err_Unimplemented_Feature; }
        internal static int tt_size_request(FT_Size size, FT_Size_Request req) { return FT_Err_Unimplemented_Feature; }

        // sfnt_service_class
        internal static object sfnt_get_interface(FT_Module module, string name) { return null; }
        internal static int tt_face_goto_table(TT_Face face, ulong tag, FT_Stream stream, ref ulong length) { return FT_Err_Unimplemented_Feature; }
        internal static int sfnt_init_face(FT_Stream stream, TT_Face face, int face_index, int num_params, FT_Parameter[] pparams) { return FT_Err_Unimplemented_Feature; }
        internal static int sfnt_load_face(FT_Stream stream, TT_Face face, int face_index, int num_params, FT_Parameter[] pparams) { return FT_Err_Unimplemented_Feature; }
        internal static void sfnt_done_face(TT_Face face) { }
        internal static int tt_face_load_any(TT_Face face, ulong tag, long offset, byte[] buffer, ref ulong length) { return FT_Err_Unimplemented_Feature; }
        internal static int tt_face_load_sfnt_header_stub(TT_Face face, FT_Stream stream, long face_index, SFNT_Header sfnt) { return FT_Err_Unimplemented_Feature; }
        internal static int tt_face_load_directory_stub(TT_Face face, FT_Stream stream, SFNT_Header sfnt) { return FT_Err_Unimplemented_Feature; }
        internal static int tt_face_load_head(TT_Face face, FT_Stream stream) { return FT_Err_Unimplemented_Feature; }
        internal static int tt_face_load_hhea(TT_Face face, FT_Stream stream, bool vertical) { return FT_Err_Unimplemented_Feature; }
        internal static int tt_face_load_cmap(TT_Face face, FT_Stream stream) { return FT_Err_Unimplemented_Feature; }
        internal static int tt_face_load_maxp(TT_Face face, FT_Stream stream) { return FT_Err_Unimplemented_Feature; }
        internal static int tt_face_load_os2(TT_Face face, FT_Stream stream) { return FT_Err_Unimplemented_Feature; }
        internal static int tt_face_load_post(TT_Face face, FT_Stream stream) { return FT_Err_Unimplemented_Feature; }
        internal static int tt_face_load_name(TT_Face face, FT_Stream stream) { return FT_Err_Unimplemented_Feature; }
        internal static void tt_face_free_name(TT_Face face) { }
        internal static int tt_face_load_hdmx_stub(TT_Face face, FT_Stream stream) { return FT_Err_Unimplemented_Feature; }
        internal static void tt_face_free_hdmx_stub(TT_Face face) { }
        internal static int tt_face_load_kern(TT_Face face, FT_Stream stream) { return FT_Err_Unimplemented_Feature; }
        internal static int tt_face_load_gasp(TT_Face face, FT_Stream stream) { return FT_Err_Unimplemented_Feature; }
        internal static int tt_face_load_pclt(TT_Face face, FT_Stream stream) { return FT_Err_Unimplemented_Feature; }
        internal static int tt_face_load_bhed(TT_Face face, FT_Stream stream) { return FT_Err_Unimplemented_Feature; }
        internal static int tt_face_set_sbit_strike_stub(TT_Face face, uint x_ppem, uint y_ppem, ref ulong astrike_index) { return FT_Err_Unimplemented_Feature; }
        internal static int tt_face_load_sbit_stub(TT_Face face, FT_Stream stream) { return FT_Err_Unimplemented_Feature; }
        internal static int tt_find_sbit_image(TT_Face face, uint glyph_index, ulong strike_index, TT_SBit_Range arange, TT_SBit_Strike astrike, ref ulong aglyph_offset) { return FT_Err_Unimplemented_Feature; }
        internal static void tt_face_free_sbit_stub(TT_Face face) { }
        internal static int tt_face_get_ps_name(TT_Face face, uint idx, ref string PSname) { return FT_Err_Unimplemented_Feature; }
        internal static void tt_face_free_ps_names(TT_Face face) { }
        internal static int tt_face_load_charmap_stub(TT_Face face, object cmap, FT_Stream input) { return FT_Err_Unimplemented_Feature; }
        internal static int tt_face_free_charmap_stub(TT_Face face, object cmap) { return FT_Err_Unimplemented_Feature; }
        internal static int tt_face_get_kerning(TT_Face face, uint left_glyph, uint right_glyph) { return FT_Err_Unimplemented_Feature; }
        internal static int tt_face_load_font_dir(TT_Face face, FT_Stream stream) { return FT_Err_Unimplemented_Feature; }
        internal static int tt_face_load_hmtx(TT_Face face, FT_Stream stream, bool vertical) { return FT_Err_Unimplemented_Feature; }
        internal static int tt_face_set_sbit_strike(TT_Face face, FT_Size_Request req, ref ulong astrike_index) { return FT_Err_Unimplemented_Feature; }
        internal static int tt_face_get_metrics(TT_Face face, bool vertical, uint gindex, ref short abearing, ref ushort aadvance) { return FT_Err_Unimplemented_Feature; }

        // autofit_module_class
        internal static int af_autofitter_init(FT_Module module) { return 0; }
        internal static void af_autofitter_done(FT_Module module) { }
        internal static int af_autofitter_load_glyph(FT_AutoHinter hinter, FT_GlyphSlot slot, FT_Size size, uint glyph_index, int load_flags) { return FT_Err_Unimplemented_Feature; }

        // ft_smooth_renderer_class
        internal static FT_Module ft_smooth_object_creator() { return new FT_Renderer(); }
        internal static int ft_smooth_init(FT_Module module) { return 0; }
        internal static int ft_smooth_render(FT_Renderer renderer, FT_GlyphSlot slot, uint mode, FT_Vector origin) { return FT_Err_Unimplemented_Feature; }
        internal static int ft_smooth_transform(FT_Renderer renderer, FT_GlyphSlot slot, FT_Matrix matrix, FT_Vector delta) { return FT_Err_Unimplemented_Feature; }
        internal static void ft_smooth_get_cbox(FT_Renderer renderer, FT_GlyphSlot slot, FT_BBox cbox) { }
        internal static int ft_smooth_set_mode(FT_Renderer renderer, ulong mode_tag, object mode_ptr) { return FT_Err_Unimplemented_Feature; }
        /// <summary>
        /// FreeType allocates the raster through memory; here memory is ignored and a plain
        /// FT_Raster comes back with success.
        /// </summary>
        internal static int gray_raster_new(object memory, ref FT_Raster raster) { raster = new FT_Raster(); return 0; }
        internal static void gray_raster_reset(FT_Raster raster, byte[] pool_base, ulong pool_size) { }
        internal static int gray_raster_render(FT_Raster raster, FT_Raster_Params parrams) { return FT_Err_Unimplemented_Feature; }
        internal static void gray_raster_done(FT_Raster raster) { }

        // ft_raster1_renderer_class
        internal static int ft_raster1_init(FT_Module module) { return 0; }
        internal static int ft_raster1_render(FT_Renderer renderer, FT_GlyphSlot slot, uint mode, FT_Vector origin) { return FT_Err_Unimplemented_Feature; }
        internal static int ft_raster1_transform(FT_Renderer renderer, FT_GlyphSlot slot, FT_Matrix matrix, FT_Vector delta) { return FT_Err_Unimplemented_Feature; }
        internal static void ft_raster1_get_cbox(FT_Renderer renderer, FT_GlyphSlot slot, FT_BBox cbox) { }
        internal static int ft_raster1_set_mode(FT_Renderer renderer, ulong mode_tag, object mode_ptr) { return FT_Err_Unimplemented_Feature; }
        internal static int ft_black_new(object memory, ref FT_Raster raster) { raster = new FT_Raster(); return 0; }
        internal static void ft_black_reset(FT_Raster raster, byte[] pool_base, ulong pool_size) { }
        internal static int ft_black_set_mode(FT_Raster raster, ulong mode, object args) { return FT_Err_Unimplemented_Feature; }
        internal static int ft_black_render(FT_Raster raster, FT_Raster_Params parrams) { return FT_Err_Unimplemented_Feature; }
        internal static void ft_black_done(FT_Raster raster) { }

        // t1_driver_class
        internal static object Get_Interface(FT_Module module, string name) { return null; }
        internal static int T1_Load_Glyph(FT_GlyphSlot slot, FT_Size size, uint glyph_index, int load_flags) { return FT_Err_Unimplemented_Feature; }
        internal static int Get_Kerning(FT_Face face, uint left_glyph, uint right_glyph, FT_Vector kerning) { return FT_Err_Unimplemented_Feature; }
        internal static int T1_Read_Metrics(FT_Face face, FT_Stream stream) { return FT_Err_Unimplemented_Feature; }
        internal static int T1_Get_Advances(FT_Face face, uint first, uint count, int flags, long[] advances) { return FT_Err_Unimplemented_Feature; }

        // psaux_table_funcs
        internal static int ps_table_new(PS_Table table, int count, FT_Memory memory) { return FT_Err_Unimplemented_Feature; }
        internal static void ps_table_done(PS_Table table) { }
        internal static int ps_table_add(PS_Table table, int idx, RavenColorPtr oobject, long length) { return FT_Err_Unimplemented_Feature; }
        internal static void ps_table_release(PS_Table table) { }

        // psaux_parser_funcs
        internal static void ps_parser_init(PS_Parser parser, RavenColorPtr bbase, RavenColorPtr limit, FT_Memory memory) { }
        internal static void ps_parser_done(PS_Parser parser) { }
        internal static void ps_parser_skip_spaces(PS_Parser parser) { }
        internal static void ps_parser_skip_PS_token(PS_Parser parser) { }
        /// <summary>
        /// FreeType parses the number at the parser's cursor and moves past it; this returns 0 and
        /// leaves the parser where it was.
        /// </summary>
        internal static long ps_parser_to_int(PS_Parser parser) { return 0; }
        internal static long ps_parser_to_fixed(PS_Parser parser, int power_ten) { return 0; }
        internal static int ps_parser_to_bytes(PS_Parser parser, RavenColorPtr bytes, long max_bytes, ref long pnum_bytes, bool delimiters) { return FT_Err_Unimplemented_Feature; }
        internal static int ps_parser_to_coord_array(PS_Parser parser, int max_coords, short[] coords) { return FT_Err_Unimplemented_Feature; }
        internal static int ps_parser_to_fixed_array(PS_Parser parser, int max_values, long[] values, int power_ten) { return FT_Err_Unimplemented_Feature; }
        internal static void ps_parser_to_token(PS_Parser parser, T1_Token token) { }
        internal static void ps_parser_to_token_array(PS_Parser parser, T1_Token[] tokens, uint max_tokens, ref int pnum_tokens) { }
        internal static int ps_parser_load_field(PS_Parser parser, T1_Field field, FieldSetterByName[] objects, uint max_objects, ref ulong pflags) { return FT_Err_Unimplemented_Feature; }
        internal static int ps_parser_load_field_table(PS_Parser parser, T1_Field field, FieldSetterByName[] objects, uint max_objects, ref ulong pflags) { return FT_Err_Unimplemented_Feature; }

        // psaux_t1_builder_funcs
        internal static void t1_builder_init(T1_Builder builder, FT_Face face, FT_Size size, FT_GlyphSlot slot, bool hinting) { }
        internal static void t1_builder_done(T1_Builder builder) { }
        internal static int t1_builder_check_points(T1_Builder builder, int count) { return FT_Err_Unimplemented_Feature; }
        internal static void t1_builder_add_point(T1_Builder builder, long x, long y, byte flag) { }
        internal static int t1_builder_add_point1(T1_Builder builder, long x, long y) { return FT_Err_Unimplemented_Feature; }
        internal static int t1_builder_add_contour(T1_Builder builder) { return FT_Err_Unimplemented_Feature; }
        internal static int t1_builder_start_point(T1_Builder builder, long x, long y) { return FT_Err_Unimplemented_Feature; }
        internal static void t1_builder_close_contour(T1_Builder builder) { }

        // psaux_t1_decoder_funcs
        internal static int t1_decoder_init(T1_Decoder decoder, FT_Face face, FT_Size size, FT_GlyphSlot slot, string[] glyph_names, PS_Blend blend, bool hinting, FT_Render_Mode hint_mode, T1_Decoder_Callback callback) { return FT_Err_Unimplemented_Feature; }
        internal static void t1_decoder_done(T1_Decoder decoder) { }
        internal static int t1_decoder_parse_charstrings(T1_Decoder decoder, RavenColorPtr bbase, uint len) { return FT_Err_Unimplemented_Feature; }

        // t1_cmap_standard_class
        internal static FT_CMap t1_cmap_standard_creator() { return new T1_CMapStd(); }
        internal static int t1_cmap_standard_init(FT_CMap cmap, object init_data) { return FT_Err_Unimplemented_Feature; }
        internal static void t1_cmap_std_done(FT_CMap cmap) { }
        internal static uint t1_cmap_std_char_index(FT_CMap cmap, uint char_code) { return 0; }
        internal static uint t1_cmap_std_char_next(FT_CMap cmap, ref uint achar_code) { return 0; }

        // t1_cmap_expert_class
        internal static int t1_cmap_expert_init(FT_CMap cmap, object init_data) { return FT_Err_Unimplemented_Feature; }

        // t1_cmap_custom_class
        internal static FT_CMap t1_cmap_custom_creator() { return new T1_CMapCustom(); }
        internal static int t1_cmap_custom_init(FT_CMap cmap, object init_data) { return FT_Err_Unimplemented_Feature; }
        internal static void t1_cmap_custom_done(FT_CMap cmap) { }
        internal static uint t1_cmap_custom_char_index(FT_CMap cmap, uint char_code) { return 0; }
        internal static uint t1_cmap_custom_char_next(FT_CMap cmap, ref uint achar_code) { return 0; }

        // t1_cmap_unicode_class
        internal static FT_CMap t1_cmap_unicode_creator() { return new PS_Unicodes(); }
        internal static int t1_cmap_unicode_init(FT_CMap cmap, object init_data) { return FT_Err_Unimplemented_Feature; }
        internal static void t1_cmap_unicode_done(FT_CMap cmap) { }
        internal static uint t1_cmap_unicode_char_index(FT_CMap cmap, uint char_code) { return 0; }
        internal static uint t1_cmap_unicode_char_next(FT_CMap cmap, ref uint achar_code) { return 0; }

        // psaux_class
        internal static void t1_decrypt(RavenColorPtr buffer, long length, ushort seed) { }

        // sv_ps_cmaps
        internal static uint ps_unicode_value(string glyph_name) { return 0; }
        internal static int ps_unicodes_init(FT_Memory memory, PS_Unicodes unicodes, uint num_glyphs, PS_GetGlyphNameFunc get_glyph_name, PS_FreeGlyphNameFunc free_glyph_name, object glyph_data) { return FT_Err_Unimplemented_Feature; }
        internal static uint ps_unicodes_char_index(PS_Unicodes unicodes, uint unicode) { return 0; }
        internal static uint ps_unicodes_char_next(PS_Unicodes unicodes, ref uint unicode) { return 0; }
        internal static string ps_get_macintosh_name(uint name_index) { return null; }
        internal static string ps_get_standard_strings(uint string_index) { return null; }

        // psnames_module_class
        internal static object ps_module_requester(FT_Module module, string name) { return null; }

        // cff_cmap_encoding_class
        internal static FT_CMap cff_cmap_std_creator() { return new FT_CMap(); }
        internal static int cff_cmap_encoding_init(FT_CMap cmap, object init_data) { return FT_Err_Unimplemented_Feature; }
        internal static void cff_cmap_encoding_done(FT_CMap cmap) { }
        internal static uint cff_cmap_encoding_char_index(FT_CMap cmap, uint char_code) { return 0; }
        internal static uint cff_cmap_encoding_char_next(FT_CMap cmap, ref uint achar_code) { return 0; }

        // cff_cmap_unicode_class
        internal static FT_CMap ps_unicode_creator() { return new PS_Unicodes(); }
        internal static int cff_cmap_unicode_init(FT_CMap cmap, object init_data) { return FT_Err_Unimplemented_Feature; }
        internal static void cff_cmap_unicode_done(FT_CMap cmap) { }
        internal static uint cff_cmap_unicode_char_index(FT_CMap cmap, uint char_code) { return 0; }
        internal static uint cff_cmap_unicode_char_next(FT_CMap cmap, ref uint achar_code) { return 0; }

        // cff_driver_class
        internal static FT_Module cff_object_creator() { return new FT_Driver(); }
        internal static int cff_driver_init(FT_Module module) { return 0; }
        internal static void cff_driver_done(FT_Module module) { }
        internal static object cff_get_interface(FT_Module module, string name) { return null; }
        internal static FT_Size cff_size_object_creator() { return new FT_Size(); }
        internal static FT_GlyphSlot cff_slot_object_creator() { return new FT_GlyphSlot(); }
        internal static int cff_face_init(FT_Stream stream, FT_Face face, int typeface_index, int num_params, FT_Parameter[] parameters) { return FT_Err_Unimplemented_Feature; }
        internal static void cff_face_done(FT_Face face) { }
        internal static int cff_size_init(FT_Size size) { return FT_Err_Unimplemented_Feature; }
        internal static void cff_size_done(FT_Size size) { }
        internal static int cff_slot_init(FT_GlyphSlot slot) { return FT_Err_Unimplemented_Feature; }
        internal static void cff_slot_done(FT_GlyphSlot slot) { }
        internal static int Load_Glyph_CFF(FT_GlyphSlot slot, FT_Size size, uint glyph_index, int load_flags) { return FT_Err_Unimplemented_Feature; }
        internal static int cff_get_kerning(FT_Face face, uint left_glyph, uint right_glyph, FT_Vector kerning) { return FT_Err_Unimplemented_Feature; }
        internal static int cff_get_advances(FT_Face face, uint first, uint count, int flags, long[] advances) { return FT_Err_Unimplemented_Feature; }
        internal static int cff_size_request(FT_Size size, FT_Size_Request req) { return FT_Err_Unimplemented_Feature; }
        internal static int cff_size_select(FT_Size size, ulong size_index) { return FT_Err_Unimplemented_Feature; }

        // pshinter_class
        internal static PSH_Globals_Funcs pshinter_get_globals_funcs(FT_Module module) { return null; }
        internal static T1_Hints_Funcs pshinter_get_t1_funcs(FT_Module module) { return null; }
        internal static T2_Hints_Funcs pshinter_get_t2_funcs(FT_Module module) { return null; }

        // pshinter_module_class
        internal static FT_Module ps_hinter_module_creator() { return new PS_Hinter_Module(); }
        internal static int ps_hinter_init(FT_Module module) { return 0; }
        internal static void ps_hinter_done(FT_Module module) { }

        // internals called directly by the autofitter and the Type 1 loader
        internal static int af_glyph_hints_reload(AF_GlyphHints hints, FT_Outline outline, bool get_inflections) { return FT_Err_Unimplemented_Feature; }
        internal static void af_glyph_hints_save(AF_GlyphHints hints, FT_Outline outline) { }
        internal static void af_glyph_hints_rescale(AF_GlyphHints hints, AF_ScriptMetrics metrics) { }
        internal static void af_glyph_hints_align_edge_points(AF_GlyphHints hints, AF_Dimension dim) { }
        internal static void af_glyph_hints_align_strong_points(AF_GlyphHints hints, AF_Dimension dim) { }
        internal static void af_glyph_hints_align_weak_points(AF_GlyphHints hints, AF_Dimension dim) { }
        internal static int af_axis_hints_new_segment(AF_AxisHints axis, FT_Memory memory, ref AF_Segment asegment) { return FT_Err_Unimplemented_Feature; }
        internal static int af_axis_hints_new_edge(AF_AxisHints axis, int fpos, AF_Direction dir, FT_Memory memory, ref AF_Edge aedge) { return FT_Err_Unimplemented_Feature; }
        internal static void af_latin_hints_link_segments(AF_GlyphHints hints, AF_Dimension dim) { }
        internal static void af_latin_metrics_init_widths(AF_LatinMetrics metrics, FT_Face face, uint charcode) { }
        internal static void af_latin_metrics_check_digits(AF_LatinMetrics metrics, FT_Face face) { }
        /// <summary>
        /// FreeType snaps width to the nearest entry of widths when it is close enough; here widths
        /// and count are ignored and width comes back unchanged.
        /// </summary>
        internal static long af_latin_snap_width(AF_Width[] widths, int count, long width) { return width; }
        /// <summary>
        /// FreeType sorts the first count entries of table in ascending order; here table keeps its
        /// order.
        /// </summary>
        internal static void af_sort_pos(uint count, long[] table) { }
        internal static int T1_Parse_Glyph(T1_Decoder decoder, uint glyph_index) { return FT_Err_Unimplemented_Feature; }
        /// <summary>
        /// FreeType's FT_Load_Glyph loads the glyph into face's glyph slot; this one fails without
        /// touching face.
        /// </summary>
        internal static int FT_Load_Glyph(FT_Face face, uint glyph_index, int load_flags) { return FT_Err_Unimplemented_Feature; }
    }
}
