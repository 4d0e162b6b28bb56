namespace Evneno.PDF
{

internal class TWorker_
{
    internal int precision_bits ; /* precision related variables  */
    internal int precision ;
    internal int precision_half ;
    internal long precision_mask ;
    internal int precision_shift ;
    internal int precision_step ;
    internal int precision_jitter ;

    /// <summary>
    /// Equals precision_shift for bitmaps and precision_shift+1 for pixmaps.
    /// </summary>
    internal int scale_shift ; /* == precision_shift for bitmaps    */
    /* == precision_shift+1 for pixmaps  */

    internal RavenColorPtr buff;
    internal RavenColorPtr sizeBuff;
    internal RavenPtr<long> maxBuff ;

    internal RavenPtr<long> top ; /* top of bit stack             */

    internal int error ;

    internal int numTurns ; /* number of Y turns in outline */

    internal TPoint_ arc ; /* pointer to current Bezier arc   */
    /// <summary>
    /// Sized 3*32+1 = 97 points.
    /// </summary>
    internal TPoint_[] arcs = new TPoint_[3*32+1] ; /* Bezier arc stack          */


    /* dimension of target bitmap  */
    internal ushort bWidth ;
    internal byte[] bTarget ;

    /* dimension of grey target    */
    internal byte[] gTarget ;

    internal long lastX, lastY, minY, maxY ;

    internal ushort num_Profs ; /* current number of profiles   */

    internal bool fresh ;
    internal bool joint ;

    internal TProfile_ cProfile ;
    internal TProfile_ fProfile ;
    internal TProfile_ gProfile ; /* head of linked list of profiles */
    internal TStates_ state ;

    /* current graphics state      */
    internal FT_Bitmap target ;

    /* description of target bitmap*/
    internal FT_Outline outline ;

    internal long traceOfs ; /* current offset in target bitmap   */
    internal long traceG ; /* offset in grey pixmap             */
    internal short traceIncr ; /* sweep's increment in target bitmap*/

    internal short gray_min_x ; /* current min x during gray rendering */
    internal short gray_max_x ; /* current max x during gray rendering */
    /* dispatch (depends on output bpp     ) */
    internal Function_Sweep_Init Proc_Sweep_Init ;
    internal Function_Sweep_Span Proc_Sweep_Span ;
    internal Function_Sweep_Span Proc_Sweep_Drop ;
    internal Function_Sweep_Step Proc_Sweep_Step ;

    internal byte dropOutControl ; /* current drop_mode             */

    /* These variables are used to implement the classical PostScript  */
    /* stroke adjustement algorithm; they are not used to perform      */
    /* drop-out control as in our case..                               */

    internal bool second_pass ; /* indicates wether a horizontal pass  */
    /* should be performed to check that   */
    /* the newly converted outline fills   */
    /* the glyph BBox */

    /* Since 5.70, we have changed these variables into a single       */
    /* 'band_top' one used to perform vertical subdivision. It caused  */
    /* very slight rendering changes when it wasn't any major speed    */
    /* increase.                                                       */

    internal int band_top; /* Y-coordinate of top, i.e. number of bands */
    /// <summary>
    /// At most 16 bands can be stacked; band_top counts how many are in use.
    /// </summary>
    internal TBand_[] band_stack =new TBand_[16]; /* Y-min and Y-max of bands         */
}
}
