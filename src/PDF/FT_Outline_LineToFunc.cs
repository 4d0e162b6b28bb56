/*
 * Outline walker callback for a straight line to a point, with a user object.
 */
namespace Evneno.PDF
{
    internal delegate int FT_Outline_LineToFunc(FT_Vector to, object user);
}
