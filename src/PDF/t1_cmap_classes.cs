/*
 * Groups four cmap class descriptors, for standard, expert, custom and Unicode encodings, in one
 * object.
 */
namespace Evneno.PDF
{
/*************************************************************************/
/*                                                                       */
/* <Struct>                                                              */
/*    T1_CMap_Classes                                                    */
/*                                                                       */
/* <Fields>                                                              */
/*    See the FT_CMAP_CLASSES_GET and FT_CMAP_CLASSES_REC descriptions.  */
/*                                                                       */
internal class T1_CMap_Classes
{
    internal FT_CMap_Class standard;
    internal FT_CMap_Class expert;
    internal FT_CMap_Class custom;
    internal FT_CMap_Class unicode;

    /// <summary>
    /// Arguments are taken positionally in that order. All four share one type, so an out-of-order
    /// call compiles and silently places a class in the wrong slot.
    /// </summary>
    internal T1_CMap_Classes( FT_CMap_Class s, FT_CMap_Class e, FT_CMap_Class c, FT_CMap_Class u )
    {
        standard = s;
        expert   = e;
        custom   = c;
        unicode  = u;
    }
    }
}
