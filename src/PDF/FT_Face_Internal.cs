/*
 * Per-face internal state. Services, transform matrix and delta start as fresh objects rather than
 * null.
 */
namespace Evneno.PDF
{
internal class FT_Face_Internal
{
    internal ushort reserved1 ;
    internal short reserved2 ;
    internal int transform_flags ;
    internal FT_ServiceCache services = new FT_ServiceCache() ;
    internal FT_Incremental_Interface incremental_interface ;
    internal bool ignore_unpatented_hinter ;
    internal FT_Matrix transform_matrix = new FT_Matrix() ;
    internal FT_Vector transform_delta = new FT_Vector() ;
} ;
}
