namespace Evneno.PDF
{
  /*************************************************************************/
  /*                                                                       */
  /* <Struct>                                                              */
  /*    FT_MM_Var                                                          */
  /*                                                                       */
  /* <Description>                                                         */
  /*    A structure used to model the axis and space of a distortable      */
  /*    (GX or MM) font.                                                   */
  /*                                                                       */
  /*    This structure can also be used to model an Adobe MM font.         */
  /*                                                                       */
  /* <Fields>                                                              */
  /*    num_axis       :: The number of axes.                              */
  /*                                                                       */
  /*    num_designs    :: The number of designs.                           */
  /*                                                                       */
  /*    num_namedstyles:: The number of named styles.                      */
  /*                                                                       */
  /*    axis           :: A table of axis descriptors.                     */
  /*                                                                       */
  /*    namedstyles    :: A table of named styles.                         */
  /*                                                                       */
  /* <Note>                                                                */
  /*    `num_designs' is always 2**num_axis for Adobe MM fonts.            */
  /*                                                                       */
internal class FT_MM_Var
{
    internal uint                    num_axis ;
    internal uint                    num_designs ;
    internal uint                    num_namedstyles ;
    internal FT_Var_Axis[]           axis ;
    internal FT_Var_Named_Style[]    namedstyle ;
} ;


internal class FT_Var_Named_Style
{
    internal long[] coords ;
    internal uint strid ;
} ;
}
