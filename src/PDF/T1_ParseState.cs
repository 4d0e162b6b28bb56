/*
 * Parse states numbered 0 to 3, with T1_Parse_Start as zero.
 */
namespace Evneno.PDF
{
    internal enum T1_ParseState
    {
        T1_Parse_Start = 0,
        T1_Parse_Have_Width = 1,
        T1_Parse_Have_Moveto = 2,
        T1_Parse_Have_Path = 3,
    }
}
