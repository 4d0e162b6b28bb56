/*
 * Parser delegate type filling at most max_coords shorts into coords, returning an int.
 */
namespace Evneno.PDF
{
    internal delegate int PS_Parser_Funcs_to_coord_array(PS_Parser parser, int max_coords, short[] coords);
}
