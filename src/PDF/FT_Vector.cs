namespace Evneno.PDF
{
  /*************************************************************************/
  /*                                                                       */
  /* <Struct>                                                              */
  /*    FT_Vector                                                          */
  /*                                                                       */
  /* <Description>                                                         */
  /*    A simple structure used to store a 2D vector; coordinates are      */
  /*    of the form (x,y).                                                 */
  /*                                                                       */
  /* <Fields>                                                              */
  /*    x :: The horizontal coordinate.                                    */
  /*    y :: The vertical coordinate.                                      */
  /*                                                                       */
internal class FT_Vector
{
    internal long x ;
    internal long y ;

    /// <summary>
    /// Both coordinates start at zero.
    /// </summary>
    internal FT_Vector()
    {
        x = 0 ;
        y = 0 ;
    }

    /// <summary>
    /// Copies both coordinates; afterwards the two vectors are independent.
    /// </summary>
    internal FT_Vector ( FT_Vector v )
    {
        x = v.x ;
        y = v.y ;
    }

} ;
}
