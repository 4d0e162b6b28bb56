/*
 * Sets up a font library object, registers the built-in font drivers, renderers and helper
 * services in it, and answers lookups against that registry, along with the size and transform
 * bookkeeping that drivers call back into. FT_New_Library creates the library.
 * FT_Add_Default_Modules builds one class object per module and passes each one to FT_Add_Module,
 * which creates the module object, hooks renderers and the auto-hinter into the library, runs the
 * class constructor and appends the module to library.modules. FT_Get_Module,
 * FT_Get_Module_Interface and ft_module_get_service then search that array in registration order.
 * The size stubs turn point or pixel sizes into a size request for the driver's request_size
 * callback, and FT_Request_Metrics, FT_Select_Metrics and FT_Match_Size turn requests or bitmap
 * strikes into scale factors and ppem values on the face's size metrics.
 */
namespace Evneno.PDF
{
    internal partial class FreeTypeClass
    {


        /// <summary>
        /// Encoding tables handed to the psnames service in FT_Add_Default_Modules. The service
        /// receives whatever array references these fields hold when it is built, so assigning the
        /// fields afterwards does not change a service that already exists.
        /// </summary>
        private static ushort[] t1_standard_encoding;
        private static ushort[] t1_expert_encoding;


        /// <summary>
        /// Each call builds a fresh set of module class objects, so two libraries set up by
        /// separate calls share none of them. The classes are registered in the order of the
        /// default_module_classes array, and that order decides which module FT_Get_Module and
        /// ft_module_get_service reach first.
        /// </summary>
        internal static void FT_Add_Default_Modules(FT_Library library)
        {

            // TrueType driver class. Bit 1 of the flags marks it as a driver for FT_Add_Module,
            // and the two size stubs forward point and pixel sizes to tt_size_request through
            // request_size. The attach and select-size slots are left null.
            FT_Driver_Class tt_driver_class = new FT_Driver_Class(
            (ulong)(0x101 | FT_Constants.TT_HINTER_FLAG),
            new ModuleObjectCreator(tt_object_creator),
            "truetype",
            0x10000L,
            0x20000L,
            null,
            new FT_Module_Constructor(tt_driver_init),
            new FT_Module_Destructor(tt_driver_done),
            new FT_Module_Requester(tt_get_interface),
            new FontObjectCreator(tt_font_object_creator),//fontobjectcreator
            new SizeObjectCreator(tt_size_object_creator),
            new GlyphSlotObjectCreator(tt_slot_object_creator),
            new FT_Face_InitFunc(tt_face_init),
            new FT_Face_DoneFunc(tt_face_done),
            new FT_Size_InitFunc(tt_size_init),
            new FT_Size_DoneFunc(tt_size_done),
            new FT_Slot_InitFunc(tt_slot_init),
            null,
            new FT_Size_ResetPointsFunc(ft_stub_set_char_sizes),
            new FT_Size_ResetPixelsFunc(ft_stub_set_pixel_sizes),
            new FT_Slot_LoadFunc(Load_Glyph),
            new FT_Face_GetKerningFunc(tt_get_kerning),
            null,
            new FT_Face_GetAdvancesFunc(tt_get_advances),
            new FT_Size_RequestFunc(tt_size_request),
            null
         );

            // The sfnt service class has flags 0, so FT_Add_Module treats it as neither a driver,
            // a renderer nor a hinter, and only appends it to the module array. Its table loaders
            // are stored as delegates so that other modules can reach them through the service.
            SFNT_Service sfnt_service_class = new SFNT_Service(

                     0UL,
                     null,
                     "sfnt",
                     0x10000L,
                     0x20000L,
                     null,
                     null,
                     null,
                     new FT_Module_Requester(sfnt_get_interface),
                     new TT_Loader_GotoTableFunc(tt_face_goto_table),
                     new TT_Init_Face_Func(sfnt_init_face),
                     new TT_Load_Face_Func(sfnt_load_face),
                     new TT_Done_Face_Func(sfnt_done_face),
                     new FT_Module_Requester(sfnt_get_interface),
                     new TT_Load_Any_Func(tt_face_load_any),
                     new TT_Load_SFNT_HeaderRec_Func(tt_face_load_sfnt_header_stub),
                     new TT_Load_Directory_Func(tt_face_load_directory_stub),
                     new TT_Load_Table_Func(tt_face_load_head),
                     new TT_Load_Metrics_Func(tt_face_load_hhea),
                     new TT_Load_Table_Func(tt_face_load_cmap),
                     new TT_Load_Table_Func(tt_face_load_maxp),
                     new TT_Load_Table_Func(tt_face_load_os2),
                     new TT_Load_Table_Func(tt_face_load_post),
                     new TT_Load_Table_Func(tt_face_load_name),
                     new TT_Free_Table_Func(tt_face_free_name),
                     new TT_Load_Table_Func(tt_face_load_hdmx_stub),
                     new TT_Free_Table_Func(tt_face_free_hdmx_stub),
                     new TT_Load_Table_Func(tt_face_load_kern),
                     new TT_Load_Table_Func(tt_face_load_gasp),
                     new TT_Load_Table_Func(tt_face_load_pclt),
                     new TT_Load_Table_Func(tt_face_load_bhed),
                     new TT_Set_SBit_Strike_OldFunc(tt_face_set_sbit_strike_stub),
                     new TT_Load_Table_Func(tt_face_load_sbit_stub),
                     new TT_Find_SBit_Image_Func(tt_find_sbit_image),
                     new TT_Load_SBit_Metrics_Func(tt_load_sbit_metrics),
                     new TT_Load_SBit_Image_Func(tt_face_load_sbit_image),
                     new TT_Free_Table_Func(tt_face_free_sbit_stub),
                     new TT_Get_PS_Name_Func(tt_face_get_ps_name),
                     new TT_Free_Table_Func(tt_face_free_ps_names),
                     new TT_CharMap_Load_Func(tt_face_load_charmap_stub),
                     new TT_CharMap_Free_Func(tt_face_free_charmap_stub),
                     new TT_Face_GetKerningFunc(tt_face_get_kerning),
                     new TT_Load_Table_Func(tt_face_load_font_dir),
                     new TT_Load_Metrics_Func(tt_face_load_hmtx),
                     new TT_Load_Table_Func(tt_face_load_eblc),
                     new TT_Free_Table_Func(tt_face_free_eblc),
                     new TT_Set_SBit_Strike_Func(tt_face_set_sbit_strike),
                     new TT_Load_Strike_Metrics_Func(tt_face_load_strike_metrics),
                     new TT_Get_Metrics_Func(tt_face_get_metrics)

         );

            // Flags value 4 makes FT_Add_Module store this module in library.auto_hinter.
            // FT_Add_Module checks module_requires against 0x20002, and 0x20000 passes, as it does
            // for every class built here.
            FT_AutoHinter autofit_module_class = new FT_AutoHinter(

                     4UL,
                     null,
                     "autofitter",
                     0x10000L,
                     0x20000L,
                     null,
                     new FT_Module_Constructor(af_autofitter_init),
                     new FT_Module_Destructor(af_autofitter_done),
                     null,
                     new FT_AutoHinter_GlyphLoadFunc(af_autofitter_load_glyph));

            // The loader is not a constructor argument, so it is attached after construction. Each
            // call of this method creates a separate AF_Loader together with its own autofitter
            // class object.
            autofit_module_class.loader = new AF_Loader();

            // Flags value 2 sends this module through ft_add_renderer. Because the glyph format is
            // outline and gray_raster_new is set, a raster is created for it and its render
            // callbacks are copied onto the renderer object.
            FT_Renderer_Class ft_smooth_renderer_class = new FT_Renderer_Class(

                     2UL,
                     new ModuleObjectCreator(ft_smooth_object_creator),
                     "smooth",
                     0x10000L,
                     0x20000L,
                  0,
                     new FT_Module_Constructor(ft_smooth_init),
                     null,
                     null,
                     new FT_Renderer_RenderFunc(ft_smooth_render),
                     new FT_Renderer_TransformFunc(ft_smooth_transform),
                     new FT_Renderer_GetCBoxFunc(ft_smooth_get_cbox),
                     new FT_Renderer_SetModeFunc(ft_smooth_set_mode),
                     FT_Glyph_Format.FT_GLYPH_FORMAT_OUTLINE,
                     new FT_Raster_NewFunc(gray_raster_new),
                     new FT_Raster_ResetFunc(gray_raster_reset),
                     null,
                     new FT_Raster_RenderFunc(gray_raster_render),
                     new FT_Raster_DoneFunc(gray_raster_done)
         );

            // Second outline renderer. It reuses the smooth renderer's module object creator but
            // supplies its own raster functions, including a set-mode function, which the smooth
            // class leaves null.
            FT_Renderer_Class ft_raster1_renderer_class = new FT_Renderer_Class(

                     2UL,
                     new ModuleObjectCreator(ft_smooth_object_creator),
                     "raster1",
                     0x10000L,
                     0x20000L,
                     0,
                     new FT_Module_Constructor(ft_raster1_init),
                     null,
                     null,
                     new FT_Renderer_RenderFunc(ft_raster1_render),
                     new FT_Renderer_TransformFunc(ft_raster1_transform),
                     new FT_Renderer_GetCBoxFunc(ft_raster1_get_cbox),
                     new FT_Renderer_SetModeFunc(ft_raster1_set_mode),
                     FT_Glyph_Format.FT_GLYPH_FORMAT_OUTLINE,
                     new FT_Raster_NewFunc(ft_black_new),
                     new FT_Raster_ResetFunc(ft_black_reset),
                     new FT_Raster_SetModeFunc(ft_black_set_mode),
                     new FT_Raster_RenderFunc(ft_black_render),
                     new FT_Raster_DoneFunc(ft_black_done));

            // Type 1 driver class. 0x501 has bit 1 set, so FT_Add_Module casts the module to
            // FT_Driver. Bit 512 is clear, so FT_Add_Module allocates no glyph loader for it.
            // T1_Read_Metrics fills the attach slot, which the TrueType class leaves null.
            FT_Driver_Class t1_driver_class = new FT_Driver_Class(

                     0x501UL,
                      new ModuleObjectCreator(t1_object_creator),
                      "type1",
                     0x10000L,
                     0x20000L,
                     0,
                    new FT_Module_Constructor(T1_Driver_Init),//Driver_Init
                    new FT_Module_Destructor(T1_Driver_Done),//Driver Done
                     new FT_Module_Requester(Get_Interface),//t1_get_interface
                                   new FontObjectCreator(t1_font_object_creator),//fontobjectcreator
                                   new SizeObjectCreator(t1_size_object_creator),//t1_size_object_creator
                    new GlyphSlotObjectCreator(t1_glyphslot_creator),//t1_slot_object_creator
                               new FT_Face_InitFunc(T1_Face_Init),//T1_Face_Init
                               new FT_Face_DoneFunc(T1_Face_Done),//T1_Face_done
                               new FT_Size_InitFunc(T1_Size_Init),//t1_size_init
                               new FT_Size_DoneFunc(T1_Size_Done),//t1_size_done
                               new FT_Slot_InitFunc(T1_GlyphSlot_Init),//t1_glyphslot_init
                               new FT_Slot_DoneFunc(T1_GlyphSlot_Done),//t1_slot_done
                               new FT_Size_ResetPointsFunc(ft_stub_set_char_sizes),
                               new FT_Size_ResetPixelsFunc(ft_stub_set_pixel_sizes),
                               new FT_Slot_LoadFunc (T1_Load_Glyph),
                               new FT_Face_GetKerningFunc(Get_Kerning),//t1_get_kerning 

                               new FT_Face_AttachFunc(T1_Read_Metrics),//t1_face_read_metrics
                               new FT_Face_GetAdvancesFunc(T1_Get_Advances),//t1_get_advances
                               new FT_Size_RequestFunc(T1_Size_Request),//t1_size_request
                               null//T1_Driver_Interface
         );

            // Function tables bundled further down into the PSAux_Service, which becomes the psaux
            // module's interface object.
            PS_Table_Funcs psaux_table_funcs = new PS_Table_Funcs(

                     new PS_Table_Funcs_init(ps_table_new),
                     new PS_Table_Funcs_done(ps_table_done),
                     new PS_Table_Funcs_add(ps_table_add),
                     new PS_Table_Funcs_release(ps_table_release)
         );

            PS_Parser_Funcs psaux_parser_funcs = new PS_Parser_Funcs(

                     new PS_Parser_Funcs_init(ps_parser_init),
                     new PS_Parser_Funcs_void_parser(ps_parser_done),
                     new PS_Parser_Funcs_void_parser(ps_parser_skip_spaces),
                     new PS_Parser_Funcs_void_parser(ps_parser_skip_PS_token),
                      new PS_Parser_Funcs_long_parser(ps_parser_to_int),
                     new PS_Parser_Funcs_to_fixed(ps_parser_to_fixed),
                      new PS_Parser_Funcs_to_bytes(ps_parser_to_bytes),
                      new PS_Parser_Funcs_to_coord_array(ps_parser_to_coord_array),
                      new PS_Parser_Funcs_to_fixed_array(ps_parser_to_fixed_array),
                      new PS_Parser_Funcs_to_token(ps_parser_to_token),
                      new PS_Parser_Funcs_to_token_array(ps_parser_to_token_array),
                      new PS_Parser_Funcs_load_field(ps_parser_load_field),
                      new PS_Parser_Funcs_load_field_table(ps_parser_load_field_table)
         );

            T1_Builder_Funcs psaux_t1_builder_funcs = new T1_Builder_Funcs(

                     new T1_Builder_Funcs_init(t1_builder_init),
                      new T1_Builder_Funcs_done(t1_builder_done),
                      new T1_Builder_Check_Points_Func(t1_builder_check_points),
                      new T1_Builder_Add_Point_Func(t1_builder_add_point),
                      new T1_Builder_Add_Point1_Func(t1_builder_add_point1),
                      new T1_Builder_Add_Contour_Func(t1_builder_add_contour),
                      new T1_Builder_Start_Point_Func(t1_builder_start_point),
                      new T1_Builder_Close_Contour_Func(t1_builder_close_contour)
         );

            T1_Decoder_Funcs psaux_t1_decoder_funcs = new T1_Decoder_Funcs(
                      new T1_Decoder_Funcs_init(t1_decoder_init),
                      new T1_Decoder_Funcs_done(t1_decoder_done),
                      new T1_Decoder_Funcs_parse_charstrings(t1_decoder_parse_charstrings)
         );


            // The standard and expert charmap classes share the creator, done, char-index and
            // char-next functions and differ only in their init function.
            FT_CMap_Class t1_cmap_standard_class = new FT_CMap_Class(
                      new FT_CMap_Class_Creator(t1_cmap_standard_creator),
                                            new FT_CMap_InitFunc(t1_cmap_standard_init),
                                            new FT_CMap_DoneFunc(t1_cmap_std_done),
                                            new FT_CMap_CharIndexFunc(t1_cmap_std_char_index),
                                            new FT_CMap_CharNextFunc(t1_cmap_std_char_next),
                                            null,
                                            null,
                                            null,
                                            null,
                                            null
         );

            FT_CMap_Class t1_cmap_expert_class = new FT_CMap_Class(
                      new FT_CMap_Class_Creator(t1_cmap_standard_creator),
                                            new FT_CMap_InitFunc(t1_cmap_expert_init),
                                            new FT_CMap_DoneFunc(t1_cmap_std_done),
                                            new FT_CMap_CharIndexFunc(t1_cmap_std_char_index),
                                            new FT_CMap_CharNextFunc(t1_cmap_std_char_next),
                                            null,
                                            null,
                                            null,
                                            null,
                                            null
                );

            FT_CMap_Class t1_cmap_custom_class = new FT_CMap_Class(
                      new FT_CMap_Class_Creator(t1_cmap_custom_creator),
                                            new FT_CMap_InitFunc(t1_cmap_custom_init),
                                            new FT_CMap_DoneFunc(t1_cmap_custom_done),
                                            new FT_CMap_CharIndexFunc(t1_cmap_custom_char_index),
                                            new FT_CMap_CharNextFunc(t1_cmap_custom_char_next),
                                            null,
                                            null,
                                            null,
                                            null,
                                            null
                );

            FT_CMap_Class t1_cmap_unicode_class = new FT_CMap_Class(
                      new FT_CMap_Class_Creator(t1_cmap_unicode_creator),
                                            new FT_CMap_InitFunc(t1_cmap_unicode_init),
                                            new FT_CMap_DoneFunc(t1_cmap_unicode_done),
                                            new FT_CMap_CharIndexFunc(t1_cmap_unicode_char_index),
                                            new FT_CMap_CharNextFunc(t1_cmap_unicode_char_next),
                                            null,
                                            null,
                                            null,
                                            null,
                                            null
                );

            // Groups the four Type 1 charmap classes so the psaux service can hand them out as one
            // object.
            T1_CMap_Classes psaux_t1_cmap_classes = new T1_CMap_Classes(
                  t1_cmap_standard_class,

                  t1_cmap_expert_class,

                  t1_cmap_custom_class,

                  t1_cmap_unicode_class
         );


            // FT_Get_Module_Interface(library, "psaux") returns this object, because it is passed
            // as module_interface to the psaux module class below.
            PSAux_Service psaux_class = new PSAux_Service(
                  psaux_table_funcs,
                  psaux_parser_funcs,
                  psaux_t1_builder_funcs,
                  psaux_t1_decoder_funcs,
                  new PSAux_Service_t1_decrypt(t1_decrypt),

                  psaux_t1_cmap_classes
         );


            // Plain module with flags 0: no renderer, hinter or driver setup takes place in
            // FT_Add_Module, and it has no constructor, destructor or requester.
            FT_Module_Class psaux_module_class = new FT_Module_Class(
                  0UL,
                  null,
                      "psaux",
                  0x10000L,
                  0x20000L,
                            psaux_class,
                            null,
                            null,
                            null
         );



            // The psnames service bundles the PostScript glyph-name and Unicode helpers with the
            // two static encoding tables.
            FT_Service_PsCMaps sv_ps_cmaps = new FT_Service_PsCMaps(
                  new PS_Unicode_ValueFunc(ps_unicode_value),

                  new PS_Unicodes_InitFunc(ps_unicodes_init),

                  new PS_Unicodes_CharIndexFunc(ps_unicodes_char_index),

                  new PS_Unicodes_CharNextFunc(ps_unicodes_char_next),

                  new PS_Macintosh_NameFunc(ps_get_macintosh_name),

                  new PS_Adobe_Std_StringsFunc(ps_get_standard_strings),
                  t1_standard_encoding,
                  t1_expert_encoding
         );


            // Unlike psaux, psnames supplies a requester, so ft_module_get_service can find
            // services through it when another module asks.
            FT_Module_Class psnames_module_class = new FT_Module_Class(
                  0UL,

                  null,

                  "psnames",

                  0x10000L,

                  0x20000L,

                  sv_ps_cmaps,

                  null,

                  null,

                  new FT_Module_Requester(ps_module_requester)

         );


            // CFF charmap class for the font's built-in encoding. The Unicode class below uses
            // ps_unicode_creator instead of a CFF-specific creator.
            FT_CMap_Class cff_cmap_encoding_class = new FT_CMap_Class(
                  new FT_CMap_Class_Creator(cff_cmap_std_creator),

                                            new FT_CMap_InitFunc(cff_cmap_encoding_init),

                                            new FT_CMap_DoneFunc(cff_cmap_encoding_done),

                                            new FT_CMap_CharIndexFunc(cff_cmap_encoding_char_index),

                                            new FT_CMap_CharNextFunc(cff_cmap_encoding_char_next),

                                            null,

                                            null,

                                            null,

                                            null,

                                            null
                );


            FT_CMap_Class cff_cmap_unicode_class = new FT_CMap_Class(
                  new FT_CMap_Class_Creator(ps_unicode_creator),

                                            new FT_CMap_InitFunc(cff_cmap_unicode_init),

                                            new FT_CMap_DoneFunc(cff_cmap_unicode_done),

                                            new FT_CMap_CharIndexFunc(cff_cmap_unicode_char_index),

                                            new FT_CMap_CharNextFunc(cff_cmap_unicode_char_next),

                                            null,

                                            null,

                                            null,

                                            null,

                                            null
                );


            // CFF driver class. It shares tt_font_object_creator with the TrueType driver for its
            // face objects and is the only driver here that fills the select-size slot, so bitmap
            // strike selection can reach cff_size_select.
            FT_Driver_Class cff_driver_class = new FT_Driver_Class(

                     0x501UL,

                     new ModuleObjectCreator(cff_object_creator),

                     "cff",

                     0x10000L,

                     0x20000L,

                     0,

                     new FT_Module_Constructor(cff_driver_init),

                     new FT_Module_Destructor(cff_driver_done),

                     new FT_Module_Requester(cff_get_interface),//cff_get_interface

                     new FontObjectCreator(tt_font_object_creator),//fontobjectcreator

                     new SizeObjectCreator(cff_size_object_creator),

                     new GlyphSlotObjectCreator(cff_slot_object_creator),

                     new FT_Face_InitFunc(cff_face_init),

                     new FT_Face_DoneFunc(cff_face_done),

                     new FT_Size_InitFunc(cff_size_init),

                     new FT_Size_DoneFunc(cff_size_done),

                     new FT_Slot_InitFunc(cff_slot_init),//cff_slot_init

                     new FT_Slot_DoneFunc(cff_slot_done),

                     new FT_Size_ResetPointsFunc(ft_stub_set_char_sizes),

                     new FT_Size_ResetPixelsFunc(ft_stub_set_pixel_sizes),

                     new FT_Slot_LoadFunc(Load_Glyph_CFF),

                     new FT_Face_GetKerningFunc(cff_get_kerning),//cff_get_kerning

                     null,

                     new FT_Face_GetAdvancesFunc(cff_get_advances),//cff_get_advances

                     new FT_Size_RequestFunc(cff_size_request),//cff_size_request

                     new FT_Size_SelectFunc(cff_size_select) //cff_size_select
         );


            // The service's three delegates return globals, Type 1 and Type 2 hinting function
            // tables. FT_Get_Module_Interface(library, "pshinter") returns this object.
            PSHinter_Service pshinter_class = new PSHinter_Service(

                     new PSHinter_Service_get_globals_funcs(pshinter_get_globals_funcs),

                     new PSHinter_Service_get_t1_funcs(pshinter_get_t1_funcs),

                     new PSHinter_Service_get_t2_funcs(pshinter_get_t2_funcs)

         );

            // pshinter has its own object creator, constructor and destructor but no requester, so
            // ft_module_get_service asks other modules when a service is requested from it.
            FT_Module_Class pshinter_module_class = new FT_Module_Class(
                        0UL,//flags
                        new ModuleObjectCreator(ps_hinter_module_creator),//module_create
                        "pshinter",//module_name
                        0x10000L,//module_version
                        0x20000L,//module_requires
                         pshinter_class,//module_interface
                        new FT_Module_Constructor(ps_hinter_init),//module_init
                        new FT_Module_Destructor(ps_hinter_done),//module_done
                         null//get_interface
         );

            // The trailing null is the sentinel that ends the registration loop below, so it must
            // stay the last element.
            FT_Module_Class[] default_module_classes = new FT_Module_Class[]{
                              tt_driver_class,
                                           sfnt_service_class,
                                           autofit_module_class,
                                           ft_smooth_renderer_class,
                                           t1_driver_class,
                                           psaux_module_class,
                                           psnames_module_class,
                                           ft_raster1_renderer_class,
                                           cff_driver_class,
                                           pshinter_module_class,
                           null
                        };

            // Registers the classes in array order until the null sentinel is reached.
            // FT_Add_Module's result is not examined, so the loop goes on to the next class
            // whatever each call returns.
            for (int last_default_module_class = 0; default_module_classes[last_default_module_class] != null; last_default_module_class++)
            {
                FT_Add_Module(library, default_module_classes[last_default_module_class]);
            }

            return;
        }


        /// <summary>
        /// Tears a library down in two steps and always returns 0. A null library is a no-op.
        /// </summary>
        internal static int FT_Done_FreeType(FT_Library library)
        {
            if (library != null)
            {
                // The memory handle is read before FT_Done_Library runs, so it is still available
                // for FT_Done_Memory after the library has been finished.
                FT_Memory memory = library.memory;//memory = library->memory;	

                FT_Done_Library(library);//FT_Done_Library(library);
                FT_Done_Memory(memory);//FT_Done_Memory(memory)

            }
            return 0;
        }



        /// <summary>
        /// Copies the first nCount vectors from From into To, building a new FT_Vector from each
        /// source element. Indexing goes through RavenPtr, so both pointers' offsets shift where
        /// copying starts. A count of 0 or less copies nothing.
        /// </summary>
        internal static void FT_ARRAY_COPY(RavenPtr<FT_Vector> To, RavenPtr<FT_Vector> From, int nCount)
        {
            for (int ii = 0; ii < nCount; ii++)
            {
                To[ii] = new FT_Vector(From[ii]);
            }
            return;
        }

        /// <summary>
        /// Creates an empty library bound to memory and hands it back through alibrary. It returns
        /// 0 on success and 6 for null memory, and alibrary is left untouched on that error path.
        /// </summary>
        internal static int FT_New_Library(FT_Memory memory, ref FT_Library alibrary)
        {

            FT_Library library = null;
            int error = 0;

            if (memory == null)
            {
                return 6;
            }

            library = new FT_Library();

            if (library == null)
            {
                return error;
            }

            library.memory = memory;
            // The raster pool size and the byte buffer are both taken from FT_RENDER_POOL_SIZE, so
            // raster_pool_size matches the allocated length.
            library.raster_pool_size = FT_Constants.FT_RENDER_POOL_SIZE;

            library.raster_pool = new byte[FT_Constants.FT_RENDER_POOL_SIZE];

            // The version fields come from FT_Constants, not from any module class.
            library.version_major = FT_Constants.FREETYPE_MAJOR;

            library.version_minor = FT_Constants.FREETYPE_MINOR;

            library.version_patch = FT_Constants.FREETYPE_PATCH;

            alibrary = library;
            return 0;
        }



        internal static int FT_Done_Library(FT_Library library)
        {
            return 0;
        }


        /// <summary>
        /// Registers one module class. The steps are: validate the arguments, resolve duplicate
        /// names, check capacity, create the module object, do renderer, auto-hinter and driver
        /// setup, run module_init, and only then append the module. It returns 0 on success, 33 for
        /// a null library, 6 for a null class, 4 when module_requires exceeds 0x20002, 5 for a
        /// duplicate, 48 when the module array is full, and otherwise the first error from renderer
        /// setup, glyph-loader allocation or module_init.
        /// </summary>
        internal static int FT_Add_Module(FT_Library library, FT_Module_Class clazz)
        {
            if (library == null)
            {
                return 33;
            }

            if (clazz == null)
            {
                return 6;
            }

            // A class that needs a newer module-system version than 0x20002 is refused before
            // anything is touched. All classes built in FT_Add_Default_Modules ask for 0x20000.
            if (clazz.module_requires > 0x20002L)
            {
                return 4;
            }

            FT_Module module; //FT_Module         module = NULL;

            /* if the module is already there, replace an outdated version or fail */
            for (uint i = 0; i < library.num_modules; i++)
            {
                module = library.modules[(int)i];
                // Names are compared case-sensitively with string.Compare. A class is accepted
                // over an existing one of the same name only with a strictly higher
                // module_version: registering "type1" twice at 0x10000 returns 5, while 0x10001
                // over 0x10000 first calls FT_Remove_Module and then continues.
                if (string.Compare(module.clazz.module_name, clazz.module_name) == 0)
                {
                    if (clazz.module_version <= module.clazz.module_version)
                    {
                        return 5;// FT_THROW( Duplicate_Modules );
                    }
                    FT_Remove_Module(library, module);
                    break;
                }
            }

            FT_Memory memory = library.memory; //FT_Memory         memory = library->memory;
            int error = 0; // FT_Error          error;

            /* check whether we have enough room in the module stack. */
            if (library.num_modules >= FT_Constants.FT_MAX_MODULES)
            {
                error = 48;
                goto Exit;// FT_THROW( Too_Many_Drivers );
            }

            /* allocate module object */
            module = clazz.object_creator();

            // If the class's object creator returns null, none of the following steps run, nothing
            // is appended and error stays 0.
            if (module != null)//if ( ALLOC( module, clazz->module_size ) )
            {
                // library, memory and clazz are set before the type-specific setup because
                // ft_add_renderer reads module.library and module.clazz.
                module.library = library;//module->library = library;

                module.memory = memory;//module->memory  = memory;

                module.clazz = clazz;//module->clazz   = (FT_Module_Class*)clazz;

                // Flag bit 2 marks a renderer. Renderer setup runs before module_init, so a
                // renderer whose raster creation fails never reaches its constructor.
                if ((module.clazz.module_flags & 2UL) != 0UL)// if ( FT_MODULE_IS_RENDERER( module ) )
                {
                    error = ft_add_renderer(module);
                    if (error != 0)//   if ( error ) goto Exit;
                    {
                        goto Exit;
                    }
                }

                // Flag bit 4 makes this module the library's auto-hinter. A later module with the
                // same bit replaces the earlier one in auto_hinter.
                if ((module.clazz.module_flags & 4UL) != 0UL)//  if ( ( clazz->module_flags & FT_MODULE_FONT_INTERFACE ) )
                {
                    library.auto_hinter = module;
                }

                // Flag bit 1 marks a driver. The module object must then be an FT_Driver and its
                // class an FT_Driver_Class, otherwise the casts below throw.
                if ((module.clazz.module_flags & 1UL) != 0UL)//if ( FT_MODULE_IS_DRIVER( module ) )
                {

                    FT_Driver driver = (FT_Driver)module;//FT_Driver  driver = (FT_Driver)module;

                    driver.clazz = (FT_Driver_Class)module.clazz;//  driver.clazz = (FT_Driver_Class)module->clazz;
                                                                 /* allocate glyph loader if needed */
                    if ((driver.clazz.module_flags & 512UL) != 0UL)//      if ( FT_DRIVER_USES_OUTLINES( driver ) )
                    {
                        error = FT_GlyphLoader_New(memory, ref driver.glyph_loader);//error = FT_GlyphLoader_New( memory, &driver->glyph_loader );
                        if (error != 0)
                        {//     if ( error ) goto Exit;
                            goto Exit;
                        }
                    }
                }

                /* call module constructor */
                if (clazz.module_init != null)//if ( clazz->module_init != NULL ) 
                {

                    // The class constructor runs last, after the module is fully wired to the
                    // library. A non-zero result skips the append below.
                    error = clazz.module_init.Invoke(module);//error = clazz->module_init( module );


                    if (error != 0)
                    {//if ( error )goto Exit;
                        goto Exit;
                    }
                }
                // The module becomes visible to FT_Get_Module and ft_module_get_service only here,
                // after every step has succeeded.
                library.modules[library.num_modules++] = module; //library.modules[library.num_modules++] = module;

            }
        Exit://       Exit:

            return error;
        }

        internal static int FT_Remove_Module(FT_Library library, FT_Module module)
        {
            return 0;
        }



        /// <summary>
        /// Wires a renderer module into the library's renderer list and recomputes the current
        /// renderer. It returns 0 on success or the raster constructor's error, in which case the
        /// module is not added to the list.
        /// </summary>
        internal static int ft_add_renderer(FT_Module module)
        {
            FT_Library library = module.library;//FT_Library          library = module->library;
            FT_Memory memory = library.memory;//FT_Memory           memory  = library->memory;
            int error = 0; //FT_Error            error;

            FT_ListNode node;
            if ((node = new FT_ListNode()) != null)
            {
                FT_Renderer render = (FT_Renderer)module; //FT_Renderer         render = (FT_Renderer)module; /* see ftmodule.h */
                FT_Renderer_Class clazz = (FT_Renderer_Class)module.clazz; //FT_Renderer_Class  clazz  = (FT_Renderer_Class)module->clazz;

                render.clazz = clazz;//render->clazz = clazz;
                // glyph_format is copied onto the renderer object because FT_Lookup_Renderer
                // matches on the renderer's own field, not on its class.
                render.glyph_format = clazz.glyph_format;//render->glyph_format = clazz->glyph_format;

                /* if the renderer claims to support outlines, */
                /* place ourselves in the correct lists        */
                if (clazz.glyph_format == FT_Glyph_Format.FT_GLYPH_FORMAT_OUTLINE && clazz.raster_class.raster_new != null)
                //         if ( clazz->glyph_format == FT_GLYPH_FORMAT_OUTLINE &&
                //              clazz->raster_class->raster_new != null )

                {
                    error = clazz.raster_class.raster_new.Invoke(memory, ref render.raster);
                    //error = clazz->raster_class->raster_new( memory, &render->raster );
                    if (error != 0)
                    {//if ( error )goto Fail;
                        goto Fail;

                    }
                    render.raster_render = clazz.raster_class.raster_render;
                    // render->raster_render = clazz->raster_class->raster_render;
                    render.render = clazz.render_glyph;
                    //render->render        = clazz->render_glyph;
                }

                // The node stores the module itself, which FT_Lookup_Renderer casts back to
                // FT_Renderer.
                node.data = module; //node.data = module;
                FT_List_Add(library.renderers, node);//FT_List_Add( &library->renderers, node );
                // The current renderer is looked up again after every addition, so it always
                // reflects the list as it is at that moment.
                ft_set_current_renderer(library);//ft_set_current_renderer( library );
            }
            Fail:
            return error;//return error;
        }


        /// <summary>
        /// Picks the first outline renderer in the library's renderer list, or null if there is
        /// none.
        /// </summary>
        internal static void ft_set_current_renderer(FT_Library library)
        {
            library.cur_renderer = FT_Lookup_Renderer(library, FT_Glyph_Format.FT_GLYPH_FORMAT_OUTLINE, null);
        }



        /// <summary>
        /// Scans the renderer list from its head, or from the node after the given one, and returns
        /// the first renderer whose glyph_format equals format. It returns null for a null library
        /// or when nothing matches.
        /// </summary>
        internal static FT_Renderer FT_Lookup_Renderer(FT_Library library, FT_Glyph_Format format, FT_ListNode node)
        {
            FT_Renderer result = null;// FT_Renderer  result = NULL;
            if (library != null)//if ( library )
            {
                FT_ListNode cur = library.renderers.head;

                if (node != null)
                {
                    cur = node.next;
                    node = null;
                }
                // Linear scan. The first match wins, so list order decides which of several
                // outline renderers is returned.
                for (; cur != null; cur = cur.next)
                //*cur != null; cur = cur->next )
                {
                    FT_Renderer renderer = (FT_Renderer)cur.data;

                    if (renderer.glyph_format == format)//renderer->glyph_format == format
                    {
                        if (node != null)
                        {
                            node = cur;//node = cur;
                        }
                        result = renderer;//result = renderer;
                        break;
                    }
                }
            }
            return result;//return result;
        }


        /// <summary>
        /// Looks up a service by id in a descriptor array and returns its serv_data, or null if
        /// either argument is null or the id is absent. The array must end with an entry whose
        /// serv_id is null, because that entry is the only thing that stops the loop.
        /// </summary>
        internal static object ft_service_list_lookup(FT_ServiceDesc[] service_descriptors, string service_id)
        {
            object service = null;//const void*  service = NULL;

            int i = 0;//FT_UInt        i;

            if (service_descriptors != null && service_id != null)
            //if ( service_descriptors != NULL && service_id != NULL )
            {
                for (; service_descriptors[i].serv_id != null; i++)
                //for ( ; service_descriptors[i].serv_id != NULL; i++ )
                {
                    // Exact, case-sensitive match. The first entry with a matching id wins, so
                    // earlier entries shadow later duplicates.
                    if (string.Compare(service_descriptors[i].serv_id, service_id) == 0)//if (string.Compare(service_descriptors[i].serv_id, service_id) == 0 )
                    {
                        service = service_descriptors[i].serv_data;//service = service_descriptors[i].serv_data;
                        break;
                    }
                }
            }
            return service;//return service;
        }


        /// <summary>
        /// Returns the first registered module whose class name equals module_name, searching only
        /// the first num_modules slots, or null when nothing matches or either argument is null.
        /// </summary>
        internal static FT_Module FT_Get_Module(FT_Library library, string module_name)
        {
            FT_Module result = null; //FT_Module          result = NULL;
            if (library == null || module_name == null)
            {
                return result;//     if ( library && module_name )  result = ft_module_get_service;
            }
            for (int n = 0; n < (int)library.num_modules; n++)
            //cur = library->modules; *cur != NULL; cur++;
            {
                if (string.Compare(library.modules[n].clazz.module_name, module_name) == 0)//if ( ft_strcmp( (*cur)->clazz->module_name, module_name ) == 0 )
                {
                    result = library.modules[n];//result = *cur;
                    break;
                }
            }
            return result;//return result;
        }

        /// <summary>
        /// Returns the interface object a module class was built with, for example the
        /// PSAux_Service for "psaux" or the PSHinter_Service for "pshinter". It returns null when
        /// no module has that name.
        /// </summary>
        internal static object FT_Get_Module_Interface(FT_Library library, string mod_name)
        {
            /* test for valid `library' and `module' delayed to FT_Get_Module() */
            FT_Module module = FT_Get_Module(library, mod_name);//FT_Module  module = FT_Get_Module( library, mod_name );
            if (module == null)
            {//if ( !module ) return module;
                return null;
            }
            // For classes built with a null module_interface, such as the TrueType driver, this
            // also returns null even though the module exists.
            return module.clazz.module_interface;
        }



        /// <summary>
        /// Turns a character size and device resolution into a nominal size request for the
        /// driver's request_size callback, and returns its result. It returns 0 without doing
        /// anything if the driver has no request_size.
        /// </summary>
        internal static int ft_stub_set_char_sizes(FT_Size size, long width, long height, uint horz_res, uint vert_res)
        {
            FT_Size_Request req = new FT_Size_Request();//FT_Size_Request req;
            FT_Driver driver = size.face.driver;//FT_Driver     driver = size->face->driver;


            if (((FT_Driver_Class)driver.clazz).request_size != null)
            {

                req.type = FT_Size_Request_Type.FT_SIZE_REQUEST_TYPE_NOMINAL;//req.type   = FT_SIZE_REQUEST_TYPE_NOMINAL;
                req.width = width;//req.width  = width;
                req.height = height;//  req.height = height;

                // Missing resolutions borrow from each other before falling back to 72. horz 0 and
                // vert 300 gives 300 for both, horz 96 and vert 0 gives 96 for both, and both 0
                // gives 72 for both.
                if (horz_res == 0)
                //if ( horz_res == 0 )
                {
                    horz_res = vert_res;
                }
                if (vert_res == 0)
                //if ( vert_res == 0 )
                {
                    vert_res = horz_res;
                }
                if (horz_res == 0)
                //if ( horz_res == 0 )
                {
                    horz_res = vert_res = 72;
                }
                req.horiResolution = horz_res;
                //req.horiResolution = horz_res;
                req.vertResolution = vert_res;
                //req.vertResolution = vert_res;

                return ((FT_Driver_Class)driver.clazz).request_size.Invoke(size, req);//return driver_.clazz.request_size( size, &req );
            }

            return 0;

        }


        /// <summary>
        /// Pixel-size counterpart of ft_stub_set_char_sizes. Widths are converted to 1/64 units and
        /// both resolutions are set to 0, so FT_REQUEST_WIDTH and FT_REQUEST_HEIGHT pass them
        /// through unchanged.
        /// </summary>
        internal static int ft_stub_set_pixel_sizes(FT_Size size, uint width, uint height)
        {
            FT_Size_Request req = new FT_Size_Request();//FT_Size_Request  req;
            FT_Driver driver = size.face.driver;//FT_Driver     driver = size->face->driver;

            if (((FT_Driver_Class)driver.clazz).request_size != null)
            //if ( driver->clazz->request_size )
            {
                req.type = FT_Size_Request_Type.FT_SIZE_REQUEST_TYPE_NOMINAL;//req.type   = FT_SIZE_REQUEST_TYPE_NOMINAL;
                // Shifting by 6 multiplies by 64: a 16-pixel request becomes 1024, which
                // FT_Request_Metrics later rounds back to 16 ppem as (1024 + 32) >> 6.
                req.width = width << 6;//req.width  = width << 6;
                req.height = height << 6;//req.height = height << 6;
                req.horiResolution = 0;//req.horiResolution = 0;
                req.vertResolution = 0;//req.vertResolution = 0;

                return ((FT_Driver_Class)driver.clazz).request_size.Invoke(size, req); //return driver->clazz->request_size( size, &req );
            }

            return 0;
        }

        /// <summary>
        /// Finds a service by id, asking the module's own get_interface first and then every other
        /// registered module in registration order, and returns the first non-null answer. A null
        /// module, or no module that knows the id, gives null.
        /// </summary>
        internal static object ft_module_get_service(FT_Module module, string service_id)
        {
            object result = null;//FT_Pointer         result = NULL;
            if (module != null)//if ( module )
            {
                /* first, look for the service in the module itself */
                if (module.clazz.get_interface != null)//if ( module->clazz->get_interface )
                {
                    result = module.clazz.get_interface.Invoke(module, service_id);//result = module->clazz->get_interface( module, service_id );
                }

                /* we didn't find it, look in all other modules then */
                if (result == null)//if ( !result )
                {
                    FT_Library library = module.library;//FT_Library          library = module->library;

                    // limit is cur advanced by num_modules, so the loop visits exactly the
                    // registered slots. Comparing offsets works because both pointers share the
                    // same underlying array.
                    RavenPtr<FT_Module> cur = new RavenPtr<FT_Module>(library.modules);//FT_Module*          cur = library->modules;
                    RavenPtr<FT_Module> limit = new RavenPtr<FT_Module>(cur, (int)library.num_modules);//FT_Module* FT_Module* 

                    for ( /*cur = library->modules, limit = cur + library.num_modules; cur < limit; cur++ )*/
                        ; cur.offset < limit.offset; cur++)
                    {
                        // The starting module is skipped here because it was already asked above,
                        // and modules without get_interface are passed over.
                        if (cur[0] != module && cur[0].clazz.get_interface != null)// if ( *cur != module && ( *cur )->clazz->get_interface )
                        {
                            result = cur[0].clazz.get_interface.Invoke(cur[0], service_id);// result = (*cur)->clazz->get_interface( *cur, service_id );
                            if (result != null)// if ( result )
                            {
                                break;
                            }
                        }
                    }
                }
            }
            return result;//return result;
        }



        /// <summary>
        /// Converts the requested width into the device's 1/64-pixel units by scaling by resolution
        /// over 72 and rounding to nearest, since adding 36 is half of 72. A width of 768 (12
        /// points) at 96 dpi gives (73728 + 36) / 72 = 1024, which is 16 pixels. A resolution of 0
        /// means the width is already in pixels and it is returned as is.
        /// </summary>
        internal static long FT_REQUEST_WIDTH(FT_Size_Request req)
        {
            if (req.horiResolution == 0)
            //if ( !req->horiResolution )
            {
                return req.width;//return req->width;
            }
            return (req.width * req.horiResolution + 36) / 72;
        }



        /// <summary>
        /// Same conversion as FT_REQUEST_WIDTH, applied to the height and the vertical resolution.
        /// </summary>
        internal static long FT_REQUEST_HEIGHT(FT_Size_Request req)
        {
            if (req.vertResolution == 0)
            //if ( !req->vertResolution )
            {
                return req.height;//return req->height;
            }
            return (req.height * req.vertResolution + 36) / 72;
        }

        /// <summary>
        /// Computes the x and y scales and the ppem values for a size request on the face. For
        /// scalable faces it picks a reference dimension in font units according to the request
        /// type, derives 16.16 scales from it and then recomputes the scaled ascender, descender,
        /// height and max advance. Non-scalable faces just get scales of 1.0 and keep their ppem
        /// values.
        /// </summary>
        internal static void FT_Request_Metrics(FT_Face face, FT_Size_Request req)
        {
            FT_Size_Metrics metrics = face.size.metrics;//FT_Size_Metrics*  metrics = &face->size->metrics;
            if ((face.face_flags & 1) != 0)//if ( FT_HAS_SCALABLE( face ) )
            {
                long w = 0, h = 0;//FT_ULong  w = 0, h = 0, scaled_w = 0, scaled_h = 0;
                long scaled_w = 0;
                long scaled_h = 0;

                switch (req.type)
                {
                    // The NOMINAL, REAL_DIM, BBOX and CELL cases only pick the reference width and
                    // height in font units, then jump to the shared MAX code that divides the
                    // requested size by them.
                    case FT_Size_Request_Type.FT_SIZE_REQUEST_TYPE_NOMINAL:
                        {
                            h = w = face.units_per_EM;
                            goto case FT_Size_Request_Type.FT_SIZE_REQUEST_TYPE_MAX; //break

                        }
                    case FT_Size_Request_Type.FT_SIZE_REQUEST_TYPE_REAL_DIM:
                        {
                            // REAL_DIM uses the ascender-to-descender span for both axes, so the
                            // requested height covers that full span rather than the em square.
                            h = w = face.ascender - face.descender;//h = w = (FT_ULong)( face->ascender - face->descender );
                            goto case FT_Size_Request_Type.FT_SIZE_REQUEST_TYPE_MAX;//break;

                        }
                    case FT_Size_Request_Type.FT_SIZE_REQUEST_TYPE_BBOX:
                        {
                            w = face.bbox.xMax - face.bbox.xMin;//w = (FT_ULong)( face->bbox.xMax - face->bbox.xMin);
                            h = face.bbox.yMax - face.bbox.yMin; //h = (FT_ULong)( face->bbox.yMax - face->bbox.yMin );
                            goto case FT_Size_Request_Type.FT_SIZE_REQUEST_TYPE_MAX;//break;

                        }
                    case FT_Size_Request_Type.FT_SIZE_REQUEST_TYPE_CELL:
                        {
                            w = face.max_advance_width;//w = (FT_ULong)face->max_advance_width;
                            h = face.ascender - face.descender;// h = (FT_ULong)(face->ascender - face->descender );
                            goto case FT_Size_Request_Type.FT_SIZE_REQUEST_TYPE_MAX;//break;

                        }
                    // SCALES takes the request's width and height directly as 16.16 scales. A zero
                    // value copies the other axis, and the ppem values are derived after the
                    // switch from units_per_EM.
                    case FT_Size_Request_Type.FT_SIZE_REQUEST_TYPE_SCALES:
                        {
                            metrics.x_scale = req.width;//metrics->x_scale = (FT_Fixed)req->width;
                            metrics.y_scale = req.height;//metrics->y_scale = (FT_Fixed)req->height;
                            if (metrics.x_scale == 0)//if ( !metrics->x_scale )
                            {
                                metrics.x_scale = metrics.y_scale;
                            }
                            else if (metrics.y_scale == 0)//else if ( !metrics->y_scale )
                            {
                                metrics.y_scale = metrics.x_scale;
                            }
                            break;
                        }
                    case FT_Size_Request_Type.FT_SIZE_REQUEST_TYPE_MAX:
                    default:
                        {
                            // The reference dimensions are made positive, since bbox or
                            // ascender-minus-descender values could be negative, and a negative
                            // divisor would flip the sign of the scale.
                            if (w < 0)//if ( w < 0 )
                            {
                                w = -w;//w = (FT_ULong)-w;
                            }
                            if (h < 0)//if ( h < 0 )
                            {
                                h = -h;//h = (FT_ULong)-h;
                            }
                            scaled_w = FT_REQUEST_WIDTH(req);//scaled_w = FT_REQUEST_WIDTH( req );
                            scaled_h = FT_REQUEST_HEIGHT(req);//scaled_h = FT_REQUEST_HEIGHT( req );

                            if (req.width != 0)//if ( req->width )
                            {
                                // Scale = requested size / reference size in 16.16. With
                                // units_per_EM 2048 and a 16-pixel nominal request (1024), x_scale
                                // = FT_DivFix(1024, 2048) = 0x8000, that is 0.5.
                                metrics.x_scale = FT_DivFix(scaled_w, w); //metrics->x_scale = FT_DivFix( scaled_w, (FT_Long)w);

                                if (req.height != 0)//if ( req->height )
                                {
                                    metrics.y_scale = FT_DivFix(scaled_h, h); // metrics->y_scale = FT_DivFix( scaled_h, (FT_Long)h);
                                    // For CELL requests both axes take the smaller of the two
                                    // scales, so the whole cell fits inside the requested width
                                    // and height.
                                    if (req.type == FT_Size_Request_Type.FT_SIZE_REQUEST_TYPE_CELL)//if ( req->type == FT_SIZE_REQUEST_TYPE_CELL )
                                    {
                                        if (metrics.y_scale > metrics.x_scale)//if ( metrics->y_scale > metrics->x_scale )
                                        {

                                            metrics.y_scale = metrics.x_scale;//    metrics->y_scale = metrics->x_scale;
                                        }
                                        else
                                        {
                                            metrics.x_scale = metrics.y_scale;// metrics->x_scale = metrics->y_scale;
                                        }
                                    }
                                }
                                else
                                {
                                    // A width-only request scales both axes by the width's factor
                                    // and derives the matching height in proportion, for use in
                                    // y_ppem.
                                    metrics.y_scale = metrics.x_scale;//metrics->y_scale = metrics->x_scale;
                                    scaled_h = FT_MulDiv(scaled_w, h, w);//scaled_h = FT_MulDiv( scaled_w, (FT_Long)h,(FT_Long)w );
                                }
                            }
                            else
                            {
                                // A request with no width uses the height's scale for both axes
                                // and derives the width in proportion.
                                metrics.x_scale = metrics.y_scale = FT_DivFix(scaled_h, h);
                                scaled_w = FT_MulDiv(scaled_h, w, h);
                                //metrics->x_scale = metrics->y_scale = FT_DivFix(scaled_h, (FT_Long)h );
                                //scaled_w = FT_MulDiv( scaled_h, (FT_Long)w,(FT_Long)h );

                            }
                            break;
                        }
                }

                // For every type except NOMINAL (value 0), ppem is based on the em square at the
                // chosen scale rather than on the requested dimension. With REAL_DIM span 2400 and
                // request 1024, the scale is 27962/65536, units_per_EM 2048 scales to 874 and
                // x_ppem becomes (874 + 32) >> 6 = 14.
                if (req.type != 0)
                {
                    //if ( req->type != FT_SIZE_REQUEST_TYPE_NOMINAL )
                    scaled_w = FT_MulFix(face.units_per_EM, metrics.x_scale);//scaled_w = FT_MulFix( face->units_per_EM, metrics->x_scale );
                    scaled_h = FT_MulFix(face.units_per_EM, metrics.y_scale);//scaled_h = FT_MulFix( face->units_per_EM, metrics->y_scale );
                }
                // Adding 32 before shifting by 6 rounds 1/64-pixel values to the nearest whole
                // pixel.
                metrics.x_ppem = (ushort)((scaled_w + 32) >> 6);//metrics->x_ppem = (FT_UShort)( ( scaled_w + 32 ) >> 6 );
                metrics.y_ppem = (ushort)((scaled_h + 32) >> 6);// metrics->y_ppem = (FT_UShort)( ( scaled_h + 32 ) >> 6 );

                ft_recompute_scaled_metrics(face, metrics);
                //ft_recompute_scaled_metrics( face, metrics );
            }
            else
            {
                metrics.x_scale = 1 << 16;// metrics->x_scale = 1 << 16;
                metrics.y_scale = 1 << 16;//metrics->y_scale = 1 << 16;

            }
        }

        /// <summary>
        /// Scales the face's font-unit ascender, descender and height by y_scale and the maximum
        /// advance by x_scale, each passed through FT_MulFix and then an FT_PIX helper. The
        /// ascender goes through FT_PIX_CEIL and the descender through FT_PIX_FLOOR, while height
        /// and max_advance go through FT_PIX_ROUND.
        /// </summary>
        private static void ft_recompute_scaled_metrics(FT_Face face, FT_Size_Metrics metrics)
        {
            metrics.ascender = FT_PIX_CEIL(FT_MulFix(face.ascender, metrics.y_scale));
            metrics.descender = FT_PIX_FLOOR(FT_MulFix(face.descender, metrics.y_scale));
            metrics.height = FT_PIX_ROUND(FT_MulFix(face.height, metrics.y_scale));
            metrics.max_advance = FT_PIX_ROUND(FT_MulFix(face.max_advance_width, metrics.x_scale));
        }

        /// <summary>
        /// Sets the size metrics from the bitmap strike at strike_index, which must be a valid
        /// index into available_sizes or the indexing throws.
        /// </summary>
        internal static void FT_Select_Metrics(FT_Face face, ulong strike_index)
        {
            FT_Size_Metrics metrics = face.size.metrics;//FT_Size_Metrics*  metrics;
            FT_Bitmap_Size bsize = face.available_sizes[strike_index];//FT_Bitmap_Size*  bsize;


            // Strike ppem values are stored in 1/64 pixels and rounded to whole pixels here: a
            // strike of 864 (13.5 pixels) gives (864 + 32) >> 6 = 14.
            metrics.x_ppem = (ushort)((bsize.x_ppem + 32) >> 6);//metrics->x_ppem = (FT_UShort)( ( bsize->x_ppem + 32 ) >> 6 );
            metrics.y_ppem = (ushort)((bsize.y_ppem + 32) >> 6);//metrics->y_ppem = (FT_UShort)( ( bsize->y_ppem + 32 ) >> 6 );

            if ((face.face_flags & 1) != 0)//if ( FT_HAS_SCALABLE( face ) )
            {
                // For scalable faces the scale is the strike's 1/64-pixel ppem divided by
                // units_per_EM, so outline metrics line up with the strike's size.
                metrics.x_scale = FT_DivFix(bsize.x_ppem, face.units_per_EM);//metrics->x_scale = FT_DivFix( bsize->x_ppem, (FT_Long)face->units_per_EM );
                metrics.y_scale = FT_DivFix(bsize.y_ppem, face.units_per_EM);//metrics->y_scale = FT_DivFix( bsize->y_ppem, (FT_Long)face->units_per_EM );

                ft_recompute_scaled_metrics(face, metrics);//ft_recompute_scaled_metrics( face, metrics );
            }
            else
            {
                // Without outlines there is nothing to scale, so the scales are 1.0 and the
                // metrics come straight from the strike. The ascender is the full y_ppem, the
                // descender 0, and the height is shifted into 1/64 units to match the other
                // fields.
                metrics.x_scale = 1 << 16;// metrics->x_scale = 1 << 16;
                metrics.y_scale = 1 << 16;//metrics->y_scale = 1 << 16;


                metrics.ascender = bsize.y_ppem;// (FT_Short)bsize->y_ppem;
                metrics.descender = 0;// 0;
                metrics.height = bsize.height << 6;
                metrics.max_advance = bsize.x_ppem;
            }
        }


        /// <summary>
        /// Finds the bitmap strike that matches a nominal size request and writes its index to
        /// size_index, returning 0. It returns 35 when the face has no fixed sizes, 7 for any
        /// non-nominal request, and 23 when no strike matches. size_index is changed only on
        /// success.
        /// </summary>
        internal static int FT_Match_Size(FT_Face face, FT_Size_Request req, bool ignore_width, ref ulong size_index)
        {
            int i;
            long w, h;

            if ((face.face_flags & 2) == 0)//if ( !FT_HAS_FIXED_SIZES( face ) )
            {
                return 35;//return FT_THROW( Invalid_Face_Handle );
            }

            /* only nominal size requests can be matched against bitmap strikes */

            if (req.type != 0)
            {
                return 7;// FT_THROW( Unimplemented_Feature );
            }

            w = FT_REQUEST_WIDTH(req);//w = FT_REQUEST_WIDTH( req );
            h = FT_REQUEST_HEIGHT(req);//h = FT_REQUEST_HEIGHT( req );

            // A request giving only one dimension is treated as square, so a width-only 16-pixel
            // request also looks for a 16-pixel height.
            if (req.width != 0 && req.height == 0)//if ( req->width && !req->height )
            {
                h = w;//  h = w;
            }
            else if (req.width == 0 && req.height != 0)//else if ( !req->width && req->height )
            {
                w = h;//  w = h;
            }

            // Both the request and each strike are rounded to whole pixels before comparing, so a
            // strike of 1020 (about 15.9 pixels) matches a 16-pixel request of 1024.
            w = FT_PIX_ROUND(w);
            h = FT_PIX_ROUND(h);

            for (i = 0; i < face.num_fixed_sizes; i++)//for ( i = 0; i < face->num_fixed_sizes; i++, bsize++ )
            {
                FT_Bitmap_Size bsize = face.available_sizes[i];// FT_Bitmap_Size* 

                // The first matching strike in available_sizes order wins. With ignore_width only
                // the height has to match.
                if (h == FT_PIX_ROUND(bsize.y_ppem) && (w == FT_PIX_ROUND(bsize.x_ppem) || ignore_width))
                {
                    size_index = (ulong)i;
                    return 0;
                }
            }

            return 23;//return FT_THROW( Invalid_Pixel_Size );
        }


        /// <summary>
        /// Creates a charmap of the given class for the face that owns charmap, runs the class's
        /// init with init_data, and appends the new cmap to face.charmaps. On success acmap
        /// receives the cmap and 0 is returned. On an init failure the cmap is finished with
        /// ft_cmap_done_internal, acmap is set to null and the error is returned. It returns 6 if
        /// clazz, charmap or charmap.face is null.
        /// </summary>
        internal static int FT_CMap_New(FT_CMap_Class clazz, object init_data, FT_CharMap charmap, ref FT_CMap acmap)
        {
            int error = 0; //FT_Error  error =  FT_Err_Ok;

            if (clazz == null || charmap == null || charmap.face == null)
            {
                return 6;
            }

            FT_Face face = charmap.face; //FT_Face     face = charmap->face;
            FT_Memory memory = face.memory;//FT_Memory  memory = face->memory;

            FT_CMap cmap = clazz.creator.Invoke();

            // The new cmap copies the charmap's face, encoding and platform/encoding ids, so the
            // caller's charmap acts only as a template and is not itself added to the face.
            cmap.face = charmap.face;
            cmap.encoding = charmap.encoding;
            cmap.platform_id = charmap.platform_id;
            cmap.encoding_id = charmap.encoding_id;
            cmap.clazz = clazz;

            if (clazz.init != null)
            { //if ( clazz->init )
                // Init runs before the cmap is added, so a cmap whose init fails never appears in
                // face.charmaps.
                error = clazz.init.Invoke(cmap, init_data);//error = clazz->init( cmap, init_data );
                if (error != 0) //if ( error ) goto Fail;
                {
                    goto Fail;
                }
            }

            /* add it to our list of charmaps */
            //if ( FT_QRENEW_ARRAY( face->charmaps,face->num_charmaps,face->num_charmaps + 1 ) )
            if (ArrayRenewer<FT_CharMap>.FT_RENEW_ARRAY(ref face.charmaps, (uint)face.num_charmaps, (uint)face.num_charmaps + 1))
            {
                goto Fail;
            }

            for (int i = face.num_charmaps; i < (face.num_charmaps + 1); i++)
            {
                face.charmaps[i] = new FT_CharMap();
            }

            // The post-increment appends the cmap at the old count and then bumps num_charmaps,
            // keeping the count equal to the number of filled slots.
            face.charmaps[face.num_charmaps++] = cmap;//face->charmaps[face->num_charmaps++] = (FT_CharMap)cmap;
        Exit:
            //   Exit:
            acmap = cmap;//   if ( acmap && error == FT_Err_Ok )  //*acmap = cmap;
            return error;// return error;

        // The failure path falls back into Exit after clearing cmap, so acmap is always written,
        // with null on failure.
        Fail:
            //    Fail:
            ft_cmap_done_internal(cmap);//ft_cmap_done_internal( cmap );
            cmap = null;//    cmap = NULL;
            goto Exit;
        }



        /// <summary>
        /// Stores the transform that later glyph loading applies and records in transform_flags
        /// which parts are active. Bit 0 means a non-identity matrix and bit 1 a non-zero delta. A
        /// null face is ignored.
        /// </summary>
        internal static void FT_Set_Transform(FT_Face face, FT_Matrix matrix, FT_Vector delta)
        {
            if (face == null)
                return;

            FT_Face_Internal intern = face.iinternal;//FT_Face_Internal internal = face->internal;

            // Flags are cleared first because they are rebuilt from scratch on every call.
            intern.transform_flags = 0;//internal->transform_flags = 0;

            if (matrix == null)
            {//if ( !matrix ) 
                // A null matrix means identity. 0x10000 is 1.0 in 16.16, written into the face's
                // existing transform_matrix object.
                intern.transform_matrix.xx = 0x10000L;//internal->transform_matrix.xx = 0x10000L;
                intern.transform_matrix.xy = 0;//internal->transform_matrix.xy = 0;
                intern.transform_matrix.yx = 0;//internal->transform_matrix.yx = 0;
                intern.transform_matrix.yy = 0x10000L;//internal->transform_matrix.yy = 0x10000L;
                matrix = intern.transform_matrix;
            }
            else
            {
                // The face keeps a reference to the caller's matrix, so changes the caller later
                // makes to that object are seen by the face.
                intern.transform_matrix = matrix;
            }


            // Any off-diagonal term or a diagonal other than 1.0 sets bit 0. A matrix with xx = yy
            // = 0x10000 and xy = yx = 0 leaves it clear.
            if ((matrix.xy | matrix.yx) != 0 || matrix.xx != 0x10000L || matrix.yy != 0x10000L)
            {//if ( matrix->xy || matrix->yx || matrix->xx != 0x10000L || matrix->yy != 0x10000L )
                intern.transform_flags |= 1 << 0;//internal->transform_flags |= 1 << 0;
            }

            if (delta == null)
            {
                intern.transform_delta.x = 0;//internal->transform_delta.x = 0;
                intern.transform_delta.y = 0;//internal->transform_delta.y = 0;
                delta = intern.transform_delta;
            }
            else
            {
                intern.transform_delta = delta;
            }

            // A delta of (64, 0) sets bit 1, so with an identity matrix transform_flags ends up as
            // 2.
            if ((delta.x | delta.y) != 0)
            {//if ( delta->x || delta->y )
                intern.transform_flags |= (1 << 1);//internal->transform_flags |= ( 1 << 1 );
            }
        }


        /// <summary>
        /// Asks only the face's driver for the service id through its get_interface and returns
        /// null if the driver has none. Unlike ft_module_get_service, it does not go on to other
        /// modules.
        /// </summary>
        private static object FT_FACE_FIND_SERVICE(FT_Face face, string id)//#define  FT_FACE_FIND_SERVICE( face, id )
        {
            FT_Driver driver = face.driver;//FT_Driver  driver = (face)->driver;

            object result = null;//FT_Pointer  result = NULL;

            if (driver.clazz.get_interface != null)
            {//if ( driver->clazz->get_interface )

                result = driver.clazz.get_interface.Invoke(driver, id);
                // result = driver->clazz->get_interface( FT_MODULE( driver ), id );
                return result;
            }

            return null;
        }


        /// <summary>
        /// Returns the value cached in service_GLYPH_DICT, querying the driver on a miss and
        /// caching the answer. That one slot is used whatever id is passed, so once it is filled it
        /// is returned for any id. A null answer is stored as null, so the next call queries the
        /// driver again.
        /// </summary>
        private static object FT_FACE_LOOKUP_SERVICE(FT_Face face, string id)
        {
            object ptr = face.iinternal.services.service_GLYPH_DICT;
            //face->internal->services. ## id
            if (ptr == null)//if ( !ptr )
            {
                ptr = FT_FACE_FIND_SERVICE(face, id);//FT_FACE_FIND_SERVICE( face, id )
                face.iinternal.services.service_GLYPH_DICT = ptr;
                /* cache the result */
            }

            return ptr;
        }


    }
}
