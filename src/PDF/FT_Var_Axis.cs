namespace Evneno.PDF
{
  /*************************************************************************/
  /*                                                                       */
  /* <Struct>                                                              */
  /*    FT_Var_Axis                                                        */
  /*                                                                       */
  /* <Description>                                                         */
  /*    A structure used to model a given axis in design space for a       */
  /*    multiple master font.                                              */
  /*                                                                       */
  /*    This structure can also be used to model a given axis in design    */
  /*    space for an Adobe MM font as well, even if the API doesn't        */
  /*    directly support these.                                            */
  /*                                                                       */
  /* <Fields>                                                              */
  /*    name    :: The axis's name.                                        */
  /*                                                                       */
  /*    minimum :: The axis's minimum design coordinate.                   */
  /*                                                                       */
  /*    def     :: The axis's default design coordinate.  FreeType         */
  /*               computes meaningful default values for Adobe MM fonts.  */
  /*                                                                       */
  /*    maximum :: The axis's maximum design coordinate.                   */
  /*                                                                       */
  /*    tag     :: The axis's tag (see note).                              */
  /*                                                                       */
  /*    strid   :: The entry in `name' table (another way to access the    */
  /*               axis name).                                             */
  /*                                                                       */
  /* <Note>                                                                */
  /*    The fields `minimum', `def', and `maximum' are 16.16 fractional    */
  /*    values for TrueType GX and OpenType distortable font formats.      */
  /*    They are 16.16 integers for Adobe MM fonts.                        */
  /*                                                                       */
  /*    The `tag' is a 4-byte value that gives the corresponding user      */
  /*    axis.  For example, Adobe MM fonts use the values `WGHT' and       */
  /*    `WDTH' for the weight and width axes, while TrueType GX and         */
  /*    OpenType distortable font formats (introduced in MacOS 8.5) use    */
  /*    similar tags.  Standard tags (among others) are `wght' for weight  */
  /*    and `wdth' for width.                                              */
  /*                                                                       */
  /*    `strid' is the index of a name table entry giving an ASCII string  */
  /*    to identify the axis in user interfaces.  Set to 0x0000FFFF        */
  /*    for TrueType GX distortable font formats.                          */
  /*                                                                       */
internal class FT_Var_Axis
{
    internal string name ;
    internal long  minimum ;
    internal long  def ;
    internal long  maximum ;
    internal ulong     tag ;
    internal uint    strid ;
} ;
}
