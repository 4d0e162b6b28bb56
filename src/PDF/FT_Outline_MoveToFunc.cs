/*
 * Outline walker callback that moves to a point, with a user object.
 */
namespace Evneno.PDF
{
    internal delegate int FT_Outline_MoveToFunc(FT_Vector to, object user);
}
