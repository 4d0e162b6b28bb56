namespace Evneno.PDF
{
/*************************************************************************/
/*                                                                       */
/* <Struct>                                                              */
/*    FT_Generic                                                         */
/*                                                                       */
/* <Description>                                                         */
/*    Client applications can use this type to store abitrary data       */
/*    with a given object.  Library and faces also have such a field.    */
/*                                                                       */
/* <Fields>                                                              */
/*    data      :: A typeless pointer to any data.  Its creation and     */
/*                 destruction must be controlled by client application. */
/*                                                                       */
/*    finalizer :: A pointer to a 'generic finalizing function', called  */
/*                 by the target which owns the data.  Must be correctly */
/*                 prototype.  The footprint is the same than a default  */
/*                 object 'finalizer', which is useful for some internal */
/*                 implementations.                                      */
/*                                                                       */
internal class FT_Generic
{
    internal object data ;
    internal FT_Generic_Finalizer finalizer ;
}
}
