/*
 * Delegate type that attaches an extra stream to a face, returning an int.
 */
namespace Evneno.PDF
{
    internal delegate int FT_Face_AttachFunc(FT_Face face, FT_Stream stream);
}
