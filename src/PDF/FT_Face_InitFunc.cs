/*
 * Delegate type initializing a face from a stream, typeface index and parameter array.
 */
namespace Evneno.PDF
{
    internal delegate int FT_Face_InitFunc(FT_Stream stream, FT_Face face, int typeface_index, int num_params, FT_Parameter[] parameters);
}
