/*
 * Bundles a glyph format with the callbacks for creating, initializing, releasing, copying,
 * transforming, bounding and preparing glyphs of that format. The constructor stores every
 * argument unchanged with no checks, so any entry may be null. The creator is passed first even
 * though it is declared last.
 */
namespace Evneno.PDF
{
internal class FT_Glyph_Class
{
    internal FT_Glyph_Format    glyph_format ;
    internal FT_Glyph_InitFunc  glyph_init ;
    internal FT_Glyph_DoneFunc  glyph_done ;
    internal FT_Glyph_CopyFunc  glyph_copy ;
    internal FT_Glyph_TransformFunc glyph_transform ;
    internal FT_Glyph_GetBBoxFunc   glyph_bbox ;
    internal FT_Glyph_PrepareFunc   glyph_prepare ;

    internal FT_Glyph_Creator glyph_creator;

    internal FT_Glyph_Class(FT_Glyph_Creator glyph_creator_,
        FT_Glyph_Format glyph_format_,
        FT_Glyph_InitFunc  glyph_init_,
        FT_Glyph_DoneFunc  glyph_done_,
        FT_Glyph_CopyFunc  glyph_copy_,
        FT_Glyph_TransformFunc glyph_transform_,
        FT_Glyph_GetBBoxFunc   glyph_bbox_,
        FT_Glyph_PrepareFunc   glyph_prepare_)
    {
        glyph_creator = glyph_creator_;
        glyph_format = glyph_format_ ;
        glyph_init = glyph_init_ ;
        glyph_done = glyph_done_ ;
        glyph_copy = glyph_copy_ ;
        glyph_transform = glyph_transform_ ;
        glyph_bbox = glyph_bbox_ ;
        glyph_prepare = glyph_prepare_ ;
    }
} ;
}
