namespace Evneno.PDF
{
  using System ;

/*************************************************************************/
/*                                                                       */
/* <Struct>                                                              */
/*    PS_Parser                                                          */
/*                                                                       */
/* <Description>                                                         */
/*    A PS_Parser is an object used to parse a Type 1 font very quickly. */
/*                                                                       */
/* <Fields>                                                              */
/*    cursor :: The current position in the text.                        */
/*                                                                       */
/*    base   :: Start of the processed text.                             */
/*                                                                       */
/*    limit  :: End of the processed text.                               */
/*                                                                       */
/*    error  :: The last error returned.                                 */
/*                                                                       */
/*    memory :: The object used for memory operations (alloc and realloc) */
/*                                                                       */
/*    funcs  :: A table of method pointers for this object.              */
/*                                                                       */
internal class PS_Parser
{
    internal RavenColorPtr cursor ;
    internal RavenColorPtr      bbase ;
    internal RavenColorPtr      limit ;
    internal int error ;

    internal FT_Memory     memory ;

    internal  PS_Parser_Funcs funcs;
}
}
