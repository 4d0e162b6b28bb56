namespace Evneno.PDF
{
using System;

  /*************************************************************************/
  /*************************************************************************/
  /*************************************************************************/
  /****                                                                 ****/
  /****                                                                 ****/
  /****                            F O N T S                            ****/
  /****                                                                 ****/
  /****                                                                 ****/
  /*************************************************************************/
  /*************************************************************************/
  /*************************************************************************/

  /*************************************************************************/
  /*                                                                       */
  /* <Struct>                                                              */
  /*    FT_Library                                                         */
  /*                                                                       */
  /* <Description>                                                         */
  /*    A handle to a FreeType library instance.  Each ‘library’ is        */
  /*    completely independent from the others; it is the ‘root’ of a      */
  /*    set of objects like fonts, faces, sizes, etc.                      */
  /*                                                                       */
  /*    They also embed a memory manager (see FT_Memory), as well as a     */
  /*    scan-line converter object (see FT_Raster).                        */
  /*    In multi-threaded applications, it is important to                 */
  /*    give each thread its own library object.                           */
  /*                                                                       */
  /* <Note>                                                                */
  /*    The library object is completely defined in ‘ftobjs.h’; this is a  */
  /*    typical example of an opaque structure for client applications.    */
  /*    This documentation part shows its public fields.                   */
  /*                                                                       */
  /* <Fields>                                                              */
  /*    memory        :: A handle to the current memory manager.           */
  /*                                                                       */
  /*    generic       :: A generic structure handled by some higher-level  */
  /*                     modules like the cache manager.                   */
  /*                                                                       */
  /*    version_major :: The major number in FreeType's current version.   */
  /*                     Useful to programmatically check it.              */
  /*                                                                       */
  /*    version_minor :: The minor number in FreeType's current version.   */
  /*                                                                       */
  /*    version_patch :: The current FreeType's patch level.               */
  /*                                                                       */
  /*    num_modules   :: The number of modules currently registered within */
  /*                     this library.  Useful to programmatically get the */
  /*                     list with FT_Get_Module.                          */
  /*                                                                       */
  /*    debug_hooks   :: Debug hooks automatically called by specific font */
  /*                     drivers.  Read the source code to learn more,     */
  /*                     this API is highly experimental.                  */
  /*                                                                       */
internal class FT_Library
{
    /* The base fields required for all modules. */
    internal FT_Memory memory ;  /* library's memory object */

    /* General data.  Objects defined in the "ftgeneric.h" file.  */

    internal FT_Generic generic ;      /* client's generic data */

    /* version numbers for this library instance */
    internal int version_major ;
    internal int version_minor ;
    internal int version_patch ;     /* access through FT_Get_Version */

    /* list of installed modules */
    internal FT_Module[] modules = new FT_Module[32] ;    /* module objects */
    internal uint      num_modules ;

    internal FT_List renderers = new FT_List();
    internal FT_Renderer cur_renderer ;    /* current outline renderer */

    /* auto-hinting module, used to load fonts */
    internal FT_Module          auto_hinter ;

    /* a typeless pointer to a raster's render pool, if any */
    internal byte[] raster_pool ;
    internal ulong raster_pool_size ;

    /* User-select debugging hooks, see "ftdebug.h" for more details. */
    internal Object[] debug_hooks = new Object[4] ;
} ;

/*************************************************************************/
/*                                                                       */
/* <Type>                                                                */
/*    FT_Renderer                                                        */
/*                                                                       */
/* <Description>                                                         */
/*    A handle to an FT_Renderer object.  Each one of them is used to    */
/*    convert a glyph's native format (see FT_GLYPH_FORMAT_XXX) into    */
/*    bitmaps.                                                           */
/*                                                                       */
/* <Note>                                                                */
/*    It is sometimes useful to look at a renderer directly.  You can    */
/*    retrieve an FT_Renderer handle with the FT_Lookup_Renderer call.  */
/*                                                                       */
internal class FT_Renderer : FT_Module
{
    internal FT_Glyph_Format    glyph_format ;
    internal FT_Glyph_Class     glyph_class ;

    internal FT_Raster          raster ;
    internal FT_Raster_RenderFunc raster_render ;
    internal FT_Renderer_RenderFunc render ;
}

/*************************************************************************/
/*                                                                       */
/* <Struct>                                                              */
/*    FT_Module                                                          */
/*                                                                       */
/* <Description>                                                         */
/*    A handle to a given FreeType module object.  Each module can be a  */
/*    font driver, a renderer, or anything else that provides services   */
/*    to the former.                                                     */
/*                                                                       */
internal class FT_Module
{
    internal FT_Module_Class clazz ;
    internal FT_Library library ;
    internal FT_Memory memory ;
    internal FT_Generic generic ;
}
}
