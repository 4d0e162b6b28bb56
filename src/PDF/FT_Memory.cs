namespace Evneno.PDF
{
  /*************************************************************************/
  /*                                                                       */
  /* <Struct>                                                              */
  /*    FT_MemoryRec                                                       */
  /*                                                                       */
  /* <Description>                                                         */
  /*    A structure used to describe a given memory manager to FreeType 2. */
  /*                                                                       */
  /* <Fields>                                                              */
  /*    user    :: A generic typeless pointer for user data.               */
  /*                                                                       */
  /*    alloc   :: A pointer type to an allocation function.               */
  /*                                                                       */
  /*    free    :: A pointer type to an memory freeing function.           */
  /*                                                                       */
  /*    realloc :: A pointer type to a reallocation function.              */
  /*                                                                       */
  internal class FT_Memory {
    internal object user ;

    internal FT_Alloc_Func   alloc ;
    internal FT_Free_Func    free ;
    internal FT_Realloc_Func realloc ;
  } ;
}
