namespace Evneno.PDF
{
  /* handling extra-data fields  */
internal class T1_Field
{
    internal string       ident ;
    internal T1_FieldLocation  location ;
    internal T1_FieldType  type ;
    internal T1_Field_ParseFunc reader ;

    internal uint   offset ;  /* of field in object or sub-object */
    internal byte   size ;    /* maximum size for a single element */
    internal uint   array_max ;       /* maximum number of elements for table data */
    internal uint   count_offset ;    /* offset of element count for table fields  */
    internal uint   dict ;    /* where we expect it */

    /// <summary>
    /// The offset, size and count_offset fields stay zero here.
    /// </summary>
    internal T1_Field( string ident_,
                            T1_FieldLocation location_,
                            T1_FieldType type_,
                            T1_Field_ParseFunc reader_,
                            uint dict_,
                            uint array_max_ )
    {
        ident = ident_ ;
        location = location_ ;
        type = type_ ;
        reader = reader_ ;
        array_max = array_max_ ;
        dict = dict_ ;
    }

    /// <summary>
    /// Copies every field, including offset, size and count_offset, which the other constructor
    /// leaves at zero.
    /// </summary>
    internal T1_Field( T1_Field f )
    {
        ident   = f.ident ;
        location = f.location ;
        type    = f.type ;
        reader  = f.reader ;
        offset  = f.offset ;
        size    = f.size ;
        array_max   = f.array_max ;
        count_offset  = f.count_offset ;
        dict    = f.dict ;
    }
    } ;
}
