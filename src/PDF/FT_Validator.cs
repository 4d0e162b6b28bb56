namespace Evneno.PDF
{
  /*************************************************************************/
  /*************************************************************************/
  /*************************************************************************/
  /****                                                                 ****/
  /****                                                                 ****/
  /****                                                                 ****/
  /*****                  F T _ V A L I D A T O R   T Y P E          *****/
  /*************************************************************************/
  /*************************************************************************/
  /*************************************************************************/
  /*************************************************************************/

  /*************************************************************************/
  /*                                                                       */
  /* <Struct>                                                              */
  /*    FT_Validator                                                       */
  /*                                                                       */
  /* <Description>                                                         */
  /*    A handle to a validator object used to validate OpenType tables    */
  /*    loaded by FreeType.                                                */
  /*                                                                       */
  /* <Fields>                                                              */
  /*    base  :: start of current bytestream frame                        */
  /*                                                                       */
  /*    limit :: limit of current bytestream frame                        */
  /*                                                                       */
  /*    level :: current stringscanning level                             */
  /*                                                                       */
  /*    error :: current error code                                        */
  /*                                                                       */
internal   class FT_Validator
{
    internal RavenColorPtr bbase ;
    internal RavenColorPtr limit;
    internal FT_ValidationLevel level;
    internal int error ;
    }
}
