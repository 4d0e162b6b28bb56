/*
 * Renderer class descriptor. It extends the module class with render, transform, control-box and
 * mode callbacks, a glyph format, and a raster function table. The constructor forwards nine
 * module arguments to the base class and stores the four renderer callbacks as given. It then
 * builds the raster table from the remaining format and raster callbacks.
 */
namespace Evneno.PDF
{
internal class FT_Renderer_Class : FT_Module_Class
{
    internal FT_Glyph_Format glyph_format ;

    internal FT_Renderer_RenderFunc render_glyph ;
    internal FT_Renderer_TransformFunc transform_glyph ;
    internal FT_Renderer_GetCBoxFunc get_glyph_cbox ;
    internal FT_Renderer_SetModeFunc set_mode ;

    internal FT_Raster_Funcs raster_class ;

    internal FT_Renderer_Class( ulong flags, ModuleObjectCreator objCreator, string name, long version, long requires,object interf, FT_Module_Constructor init, FT_Module_Destructor done, FT_Module_Requester get_int,
                                FT_Renderer_RenderFunc ft_smooth_render_, FT_Renderer_TransformFunc ft_smooth_transform_, FT_Renderer_GetCBoxFunc ft_smooth_get_cbox_, FT_Renderer_SetModeFunc ft_smooth_set_mode_, FT_Glyph_Format glyph_format_, FT_Raster_NewFunc raster_new_, FT_Raster_ResetFunc raster_reset_, FT_Raster_SetModeFunc raster_set_mode_, FT_Raster_RenderFunc raster_render_, FT_Raster_DoneFunc raster_done_ )
        : base( flags, objCreator, name, version, requires, interf, init, done, get_int )
    {
        render_glyph = ft_smooth_render_;
        transform_glyph = ft_smooth_transform_;
        get_glyph_cbox = ft_smooth_get_cbox_;
        set_mode = ft_smooth_set_mode_;

        glyph_format = glyph_format_;

        // A new table is created for each instance, so renderer classes never share one raster
        // table object.
        raster_class = new FT_Raster_Funcs();
        // The same glyph format goes into both the class and its raster table, so the two start
        // out equal.
        raster_class.glyph_format = glyph_format_;
        raster_class.raster_new = raster_new_;
        raster_class.raster_reset = raster_reset_;
        raster_class.raster_set_mode = raster_set_mode_;
        raster_class.raster_render = raster_render_;
        raster_class.raster_done = raster_done_;
    }
}
}
