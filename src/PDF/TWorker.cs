namespace Evneno.PDF
{
using System;

  /*************************************************************************/
  /*************************************************************************/
  /*************************************************************************/
  /****                                                                 ****/
  /****                                                                 ****/
  /****                        S C A N C O N V E R T E R                ****/
  /****                                                                 ****/
  /****                                                                 ****/
  /*************************************************************************/
  /*************************************************************************/
  /*************************************************************************/

  internal class TWorker
  {

      /// <summary>
      /// Every bezier stack and span slot is filled with an object up front, so the render code can
      /// write into them without null checks.
      /// </summary>
      internal TWorker ()
      {
          for (int i = 0; i < bez_stack.Length; i++)
              bez_stack[i] = new FT_Vector();
          for (int i = 0; i < gray_spans.Length; i++)
              gray_spans[i] = new FT_Span() ;
      }

    /* Current position within the profiles */
    internal long ex ;
    internal long ey ;

    /* Profiles' bounding box */
    internal long min_ex ;
    internal long max_ex ;
    internal long min_ey ;
    internal long max_ey ;
    internal long count_ex ;
    internal long count_ey ;

    /* Area and coverage of current cell */
    internal long area ;
    internal long cover ;

    /* Flags related to the Cell structure management */
    internal bool invalid ;

    internal long max_cells ;
    internal long num_cells ;

    /* Storage for the current trace, i.e., the current
     * scanline's cells
     */
    internal long cx ;
    internal long cy ;          /* current trace cell */
    internal long x ;
    internal long y ;          /* current cell location, scaled   */
    internal long last_ey ;    /* last visited/completed scanline */

    /* Outlines to process */
    internal FT_Outline outline ;

    /* Target bitmap */
    internal FT_Bitmap  target ;

    internal int num_gray_spans ;

    /* This function is called whenever spans should be added to   */
    /* the target bitmap.                                           */
    internal FT_SpanFunc render_span ;
    internal object render_span_data ;

    /* Current span being processed */
    internal FT_Span[] gray_spans = new FT_Span[32] ;

    /* Bezier stacks for the line and conics */
    internal FT_Vector[] bez_stack = new FT_Vector[16*6 + 1] ;

    internal int span_y ;
    internal int band_size ;
    internal int band_shoot ;
    internal object buffer ;
    internal long buffer_size ;

    internal int conic_level ;
    internal int cubic_level ;
    internal int[] lev_stack = new int[32] ;

    internal FT_BBox   clip_box = new FT_BBox() ;

    internal TCell[] ycells ;
    internal long ycount ;
} ;
}
