namespace Evneno.PDF
{
internal class FT_CMap_Class
{
    /*************************************************************************/
    /*************************************************************************/
    /*************************************************************************/
    /***                                                                   ***/
    /***                          C M A P    O B J E C T S                 ***/
    /***                                                                   ***/
    /*************************************************************************/
    /*************************************************************************/
    /*************************************************************************/

    /*************************************************************************/
    /*                                                                       */
    /* <CMap>                                                                */
    /*    FT_CMap_Class                                                      */
    /*                                                                       */
    /* <Description>                                                         */
    /*    This structure is used to describe a given character map to        */
    /*    FreeType2.                                                         */
    /*                                                                       */
    /* <Fields>                                                              */
    /*    { see definition below }                                           */
    /*                                                                       */
    /*    See FT_INTERNAL_CMAP_RECORD for an example that creates and        */
    /*    registers a classic Unicode cmap class.                            */
    /*                                                                       */
    internal FT_CMap_Class_Creator creator ;
    internal FT_CMap_InitFunc      init ;
    internal FT_CMap_DoneFunc      done ;
    internal FT_CMap_CharIndexFunc char_index ;
    internal FT_CMap_CharNextFunc  char_next ;

    internal FT_CMap_CharVarIndexFunc    char_var_index ;
    internal FT_CMap_CharVarIsDefaultFunc char_var_default ;
    internal FT_CMap_VariantListFunc     variant_list ;
    internal FT_CMap_CharVariantListFunc charvariant_list ;
    internal FT_CMap_VariantCharListFunc variantchar_list ;

    /*************************************************************************/
    /*                                                                       */
    /* <Field>                                                               */
    /*    init                                                               */
    /*                                                                       */
    /* <Description>                                                         */
    /*    The cmap class constructor, used to initialize the cmap.  This     */
    /*    field can be NULL in certain modern formats which do not contain   */
    /*    a lot of pre-computed data within the font file (like the Unicode  */
    /*    charmap).                                                          */
    /*                                                                       */
    /* <Field>                                                               */
    /*    done                                                               */
    /*                                                                       */
    /* <Description>                                                         */
    /*    The cmap class destructor, used to discard a given cmap.  This     */
    /*    field can be NULL if there isn't any.                              */
    /*                                                                       */
    /* <Field>                                                               */
    /*    char_index                                                         */
    /*                                                                       */
    /* <Description>                                                         */
    /*    Given a character code, this method returns its corresponding      */
    /*    glyph index.                                                       */
    /*                                                                       */
    /* <Field>                                                               */
    /*    char_next                                                          */
    /*                                                                       */
    /* <Description>                                                         */
    /*    This function is used to enumerate the character codes in the      */
    /*    cmap.  It returns the character code greater than or equal to      */
    /*    charcode, and its associated glyph index in the '*agindex'.        */
    /*    If returned value is zero, no charcode exists.                     */
    /*                                                                       */
    internal FT_CMap_Class( FT_CMap_Class_Creator creator_,
                            FT_CMap_InitFunc init_,
                            FT_CMap_DoneFunc done_,
                            FT_CMap_CharIndexFunc char_index_,
                            FT_CMap_CharNextFunc char_next_,
                            FT_CMap_CharVarIndexFunc char_var_index_,
                            FT_CMap_CharVarIsDefaultFunc char_var_default_,
                            FT_CMap_VariantListFunc variant_list_,
                            FT_CMap_CharVariantListFunc charvariant_list_,
                            FT_CMap_VariantCharListFunc variantchar_list_ )
    {
        // Any of these callbacks may be null; callers must check before invoking.
        creator         = creator_ ;
        init            = init_ ;
        done            = done_ ;
        char_index      = char_index_ ;
        char_next       = char_next_ ;
        char_var_index  = char_var_index_ ;
        char_var_default = char_var_default_ ;
        variant_list    = variant_list_ ;
        charvariant_list = charvariant_list_ ;
        variantchar_list = variantchar_list_ ;
    }
    }

/*************************************************************************/
/*                                                                       */
/* <Struct>                                                              */
/*    FT_CMap                                                            */
/*                                                                       */
/* <Description>                                                         */
/*    This structure is used by the FreeType sub-system dealing with     */
/*    character maps.  Use it as the first field in your own cmap        */
/*    object type, as in:                                                */
/*                                                                       */
/*    <[                                                                 */
/*      typedef struct MyType_                                           */
/*      {                                                                */
/*        FT_CMapRec       cmap;               The base cmap object      */
/*        FT_MyCMapRecord  my_data;            Extra fields              */
/*      } MyType;                                                        */
/*    ]>                                                                 */
/*                                                                       */
/* <Fields>                                                              */
/*    clazz       :: A pointer to a cmap class descriptor.  Contains     */
/*                   virtual methods used to parse the cmap              */
/*                   table, lookup values, etc.                          */
/*                                                                       */
/*    charmap     :: The client visible charmap record.  The library     */
/*                   creates it automatically after instantiating a cmap */
/*                   class object.                                       */
/*                                                                       */
/*    face        :: A handle to the parent face object.  Set by the     */
/*                   library to simplify the implementation of some      */
/*                   cmap classes (e.g. format 4) which need it.         */
/*                                                                       */
internal class FT_CMap : FT_CharMap
{
    internal FT_CMap_Class clazz ;
}
}
