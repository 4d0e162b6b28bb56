/*
 * Delegate type that reads a field through a CFF parser, returning an int.
 */
namespace Evneno.PDF
{
    internal delegate int CFF_Field_Reader(CFF_Parser parser);
}
