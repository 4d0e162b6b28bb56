namespace Evneno.PDF
{
  using System ;

internal class FT_Outline
{
    internal short n_contours;
    /* number of contours in glyph */
    internal short n_points;
    /* number of points in the glyph */
    internal RavenPtr<FT_Vector> points = new RavenPtr<FT_Vector>();
    /* the outline's points         */
    internal RavenPtr<sbyte> tags = new RavenPtr<sbyte>();
    /* the points flags             */
    internal RavenPtr<short> contours = new RavenPtr<short>();
    /* the contour end points       */
    internal int flags;

	internal FT_Outline()
	{
	}

	/// <summary>
	/// Copies the counts and flags; the point, tag and contour arrays are re-wrapped at offset 0,
	/// not duplicated.
	/// </summary>
	internal FT_Outline(FT_Outline outl)
	{
		n_contours = outl.n_contours;
		n_points = outl.n_points;
		flags = outl.flags;
		points = new RavenPtr<FT_Vector>(outl.points, 0);
		tags = new RavenPtr<sbyte>(outl.tags, 0);
		contours = new RavenPtr<short>(outl.contours, 0);
	}

    internal void CopyFrom ( FT_Outline outl )
    {
        n_contours = outl.n_contours ;
		n_points = outl.n_points;
		flags = outl.flags;
		points = new RavenPtr<FT_Vector>(outl.points, 0);
		tags = new RavenPtr<sbyte>(outl.tags, 0);
		contours = new RavenPtr<short>(outl.contours, 0);
    }

    /// <summary>
    /// Clears the counts and drops every buffer reference, leaving points, tags and contours null
    /// rather than empty.
    /// </summary>
    internal void Zero ()
    {
        n_contours = n_points = 0 ;
        flags = 0 ;
        points = null ;
        tags = null ;
        contours = null ;
    }

} ;

/*************************************************************************/
/*                                                                       */
/* <Type>                                                                */
/*    FT_Outline_Funcs                                                   */
/*                                                                       */
/* <Description>                                                         */
/*    A structure to hold various function pointers used during outline  */
/*    decomposition to FreeType's raster.                                */
/*                                                                       */
/* <Fields>                                                              */
/*    move_to  :: A pointer to a function called during the decomposition to */
/*                point a new starting point.                            */
/*                                                                       */
/*    line_to  :: A pointer to a function called during the decomposition */
/*                to append a line segment to the current outline.       */
/*                                                                       */
/*    conic_to :: A pointer to a function called during the decomposition */
/*                to append a conic arc to the current outline.          */
/*                                                                       */
/*    cubic_to :: A pointer to a function called during the decomposition */
/*                to append a cubic arc to the current outline.          */
/*                                                                       */
/*    shift    :: The horizontal shift to apply to all points before     */
/*                passing them to the FreeType raster.                   */
/*                                                                       */
/*    delta    :: The vertical shift to apply to all points before       */
/*                passing them to the FreeType raster.  This.            */
/*                                                                       */
/* <Note>                                                                */
/*    The point coordinates are passed to the function as 16.16 fixed    */
/*    float numbers in order to support distortable fonts, like          */
/*    multiple masters.  Use FT_CONVERT() to convert them to int or      */
/*    long before further processing.                                   */
/*                                                                       */
internal class FT_Outline_Funcs
{
    internal FT_Outline_MoveToFunc move_to ;
    internal FT_Outline_LineToFunc line_to ;
    internal FT_Outline_ConicToFunc conic_to ;
    internal FT_Outline_CubicToFunc cubic_to ;
    internal int shift ;
    internal long delta ;

    internal FT_Outline_Funcs( FT_Outline_MoveToFunc mt,
                                FT_Outline_LineToFunc lt,
                                FT_Outline_ConicToFunc cof,
                                FT_Outline_CubicToFunc cut )
    {
        move_to = mt ;
        line_to = lt ;
        conic_to = cof ;
        cubic_to = cut ;
    }
} ;

/*************************************************************************/
/*                                                                       */
/* <Type>                                                                */
/*    FT_Raster_Params                                                   */
/*                                                                       */
/* <Description>                                                         */
/*    A structure to hold the arguments used by a raster's render        */
/*    function.                                                          */
/*                                                                       */
/* <Fields>                                                              */
/*    target    :: The target bitmap.                                    */
/*                                                                       */
/*    source    :: A pointer to the source glyph's outline.              */
/*                                                                       */
/*    clip_box  :: An optional clipping box.  It is only used in direct  */
/*                 rendering mode.  Note that coordinates here should    */
/*                 be expressed in integer pixels (and not in 26.6 or    */
/*                 16.16 fixed float pixels).                            */
/*                                                                       */
/*    flags     :: The rendering flags.                                  */
/*                                                                       */
/*    gray_spans :: A caller provided 'span drawer' callback.  Only used */
/*                  when the FT_RASTER_FLAG_DIRECT flag is set.          */
/*                                                                       */
/*    black_spans:: A caller provided 'span drawer' callback.  Only used */
/*                  when the FT_RASTER_FLAG_DIRECT flag is set.          */
/*                                                                       */
/*    bit_set    :: A caller provided 'bit setter' callback.  Only used  */
/*                  when the FT_RASTER_FLAG_DIRECT flag is set.          */
/*                                                                       */
/*    bit_test   :: A caller provided 'bit tester' callback.  Only used  */
/*                  when the FT_RASTER_FLAR_DIRECT flag is set.          */
/*                                                                       */
/*    user      :: A user-supplied pointer.  It is never used by the     */
/*                 raster.                                               */
/*                                                                       */
/* <Note>                                                                */
/*    An anti-aliased glyph bitmap is drawn if the                       */
/*    FT_RASTER_FLAG_AA bit flag is set in the flags field,              */
/*    otherwise a monochrome bitmap is generated.                        */
/*                                                                       */
/*    If the FT_RASTER_FLAG_DIRECT bit flag is set in the                */
/*    flags field together with FT_RASTER_FLAG_AA, the raster will      */
/*    call the "gray_spans" callback to draw gray pixel spans, in other  */
/*    cases the field can be set to zero.                                */
/*                                                                       */
/*    If both the FT_RASTER_FLAG_DIRECT and FT_RASTER_FLAG_AA bit flags  */
/*    are set in the flags field, the raster will call the               */
/*    "black_spans" callback to draw monochrome pixel spans, in other    */
/*    cases the field can be set to zero.                                */
/*                                                                       */
/*    When rendering in direct mode with FT_RASTER_FLAG_DIRECT,          */
/*    the rasterizer only decomposes the outline into gray or black      */
/*    pixel spans.  It does not generate a target bitmap.                */
/*                                                                       */
/*    The gray_spans and black_spans callbacks take a pointer to a       */
/*    sorted list of spans as a first argument; as a consequence, the    */
/*    buffer pointed to by the "spans" argument can't be modified by the */
/*    callback.                                                          */
/*                                                                       */
/*    The "bit_set" and "bit_test" callbacks are required when           */
/*    rendering a monochrome bitmap directly.  They allow the raster     */
/*    to set and get individual bits in the target bitmap easily.        */
/*                                                                       */
/*    The clip box is maintained individually by each span that makes up */
/*    the outline.  It's main use is to display a clipped glyph          */
/*    without distorting it.  It may be of little use outside of this    */
/*    context.                                                           */
/*                                                                       */
internal class FT_Raster_Params
{
    internal FT_Bitmap target ;
    internal object    source ;
    internal int flags ;
    internal FT_SpanFunc gray_spans ;
    internal FT_SpanFunc black_spans ;
    internal FT_Raster_BitTestFunc bit_test ;
    internal FT_Raster_BitSetFunc bit_set ;
    internal object user ;
    internal FT_BBox clip_box ;
} ;


/*************************************************************************/


internal class FT_Span
{
    internal short x;
    internal UInt16 len ;
    internal byte coverage ;
} ;

/*************************************************************************/
/*                                                                       */
/* <Type>                                                                */
/*    FT_Raster                                                          */
/*                                                                       */
/* <Description>                                                         */
/*    A handle (pointer) to a raster object.  Each object can be used    */
/*    independently to convert an outline into a bitmap or pixmap.       */
/*                                                                       */
/* <Note>                                                                */
/*    In FreeType2, all rasters are now encapsulated within specific     */
/*    "renderer" modules.  Only "renderer" modules should normally       */
/*    access the raster directly.                                        */
/*                                                                       */
internal class FT_Raster
{
    internal TWorker    worker ;

    /* the theoretical minimum number of gray levels used for incoming
     * span data in this implementation is 3 (i.e., -1, 0, +1)
     */
    internal byte[] grays = new byte[5] ;
    internal short gray_width ;

    internal byte[] buffer ;
    internal long buffer_size ;
    internal int band_size ;
    internal FT_Memory memory ;
} ;

/*************************************************************************/
/*                                                                       */
/* <Type>                                                                */
/*    FT_Raster_Funcs                                                    */
/*                                                                       */
/* <Description>                                                         */
/*    A structure used to describe a given raster class to the library.  */
/*                                                                       */
/* <Fields>                                                              */
/*    glyph_format    :: The supported glyph format for this raster.     */
/*                                                                       */
/*    raster_new      :: The raster constructor.                         */
/*                                                                       */
/*    raster_reset    :: Used to reset the render pool within the raster */
/*                                                                       */
/*    raster_set_mode :: A handle to a function used to set so-called    */
/*                       'raster modes'.  See ftimage.h                  */
/*                                                                       */
/*    raster_render   :: A function used to render a given glyph into    */
/*                       a bitmap.  See FT_Raster_RenderFunc               */
/*                                                                       */
/*    raster_done     :: The raster destructor.                          */
/*                                                                       */
internal class FT_Raster_Funcs
{
    internal FT_Glyph_Format glyph_format ;
    internal FT_Raster_NewFunc raster_new ;
    internal FT_Raster_ResetFunc raster_reset ;
    internal FT_Raster_SetModeFunc raster_set_mode ;
    internal FT_Raster_RenderFunc raster_render ;
    internal FT_Raster_DoneFunc raster_done ;
} ;
}
