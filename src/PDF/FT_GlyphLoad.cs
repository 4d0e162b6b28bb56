namespace Evneno.PDF
{

/*************************************************************************/
/*                                                                       */
/*  A structure used to load glyphs.  This structure is similar to       */
/*  FT_Outline, but it is used internally by FreeType to load uncompressed    */
/*  glyphs in memory.  Unlike FT_Outline, it has the following           */
/*  differences :                                                        */
/*                                                                       */
/*  - it can grow                                                        */
/*  - it stores the original glyph points, as well as the original       */
/*    contours. Note that the outline structure doesn't store the        */
/*    original points.  It's really a normalized glyph, with Bezier      */
/*    ghost points, etc ...                                              */
/*                                                                       */
/*  - it is not scaled to 26.6 pixels, on the contrary, it directly      */
/*    stores the integer coordinates as found in the font file.          */
/*                                                                       */
/*  In the future, it should also contain hinting information (stem      */
/*  and charstring tables).                                              */
internal class FT_GlyphLoad
{
  internal FT_GlyphLoad ()
  {
  }


  /// <summary>
  /// The copy gets its own FT_Outline, but the point, contour and subglyph buffers are new RavenPtr
  /// views over the same storage at offset 0.
  /// </summary>
  internal FT_GlyphLoad ( FT_GlyphLoad gl )
  {
    outline = new FT_Outline ( gl.outline ) ;

    extra_points  = new RavenPtr<FT_Vector> ( gl.extra_points, 0 ) ;
    extra_points2 = new RavenPtr<FT_Vector> ( gl.extra_points2, 0 ) ;

    num_subglyphs = gl.num_subglyphs ;
    subglyphs     = new RavenPtr<FT_SubGlyph> ( gl.subglyphs, 0 ) ;
  }

  /// <summary>
  /// Reuses the existing outline object rather than replacing it, so other holders of this outline
  /// see the new values.
  /// </summary>
  internal void CopyFrom ( FT_GlyphLoad gl )
  {
    outline.CopyFrom ( gl.outline ) ;

    extra_points = new RavenPtr<FT_Vector> ( gl.extra_points, 0 ) ;
    extra_points2 = new RavenPtr<FT_Vector> ( gl.extra_points2, 0 ) ;

    num_subglyphs = gl.num_subglyphs ;
    subglyphs     = new RavenPtr<FT_SubGlyph> ( gl.subglyphs, 0 ) ;
  }

  /* this outline describes the glyph by default */
  internal FT_Outline   outline = new FT_Outline() ;

  /* this field is only relevant to hinting */
  internal RavenPtr<FT_Vector>   extra_points ;
  internal RavenPtr<FT_Vector>   extra_points2 ;

  /* this field is only relevant to composite glyphs */
  internal uint  num_subglyphs ;
  internal RavenPtr<FT_SubGlyph> subglyphs = new RavenPtr<FT_SubGlyph>() ;
} ;
}
