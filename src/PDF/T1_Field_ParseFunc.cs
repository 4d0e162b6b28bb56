/*
 * Delegate type parsing a field for a face with an untyped parser.
 */
namespace Evneno.PDF
{
    internal delegate void T1_Field_ParseFunc(FT_Face face, object parser);
}
