namespace Evneno.PDF
{
/*************************************************************************/
/*                                                                       */
/* <Struct>                                                              */
/*    PS_Table                                                           */
/*                                                                       */
/* <Description>                                                         */
/*    A PS_Table is a simple object used to store an array of objects in */
/*    a single memory block.                                             */
/*                                                                       */
/* <Fields>                                                              */
/*    block    :: The address in memory of the growing table.            */
/*                                                                       */
/*    cursor   :: The current top of the table.                          */
/*                                                                       */
/*    capacity :: The current size of the table.                         */
/*                                                                       */
/*    init     :: A boolean.  If set, indicates that the table should be */
/*                initialized.                                           */
/*                                                                       */
/*    max_elems:: The maximum number or elements in table.               */
/*                                                                       */
/*    num_elems:: The current number of elements in table.               */
/*                                                                       */
/*    elements :: A table of element addresses within the block.         */
/*                                                                       */
/*    lengths  :: A table of element sizes within the block.             */
/*                                                                       */
/*    memory   :: The object used for memory operations (alloc and       */
/*                reallocate).                                           */
/*                                                                       */
/*    funcs    :: A table of method pointers for this object.            */
/*                                                                       */
internal class PS_Table
{
    internal byte[]     block ;
    internal long    cursor ;
    internal long    capacity ;
    internal long   init ;

    internal int   max_elems ;
    internal int   num_elems ;
    internal RavenColorPtr[]  elements ;
    internal long[]    lengths ;

    internal FT_Memory   memory ;
    /// <summary>
    /// Starts with all four callbacks null; they must be set before the table is used.
    /// </summary>
    internal PS_Table_Funcs funcs = new PS_Table_Funcs(null, null, null,null);

}
}
