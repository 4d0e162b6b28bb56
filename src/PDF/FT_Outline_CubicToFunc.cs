/*
 * Outline walker callback for a cubic segment with two control points and an end point.
 */
namespace Evneno.PDF
{
    internal delegate int FT_Outline_CubicToFunc(FT_Vector control1, FT_Vector control2, FT_Vector to, object user);
}
