/*
 * Delegate type that initializes a cmap from untyped init data, returning an int.
 */
namespace Evneno.PDF
{
    internal delegate int FT_CMap_InitFunc(FT_CMap cmap, object init_data);
}
