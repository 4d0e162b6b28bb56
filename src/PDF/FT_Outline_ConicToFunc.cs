/*
 * Outline walker callback for a conic segment with one control point and an end point.
 */
namespace Evneno.PDF
{
    internal delegate int FT_Outline_ConicToFunc(FT_Vector control, FT_Vector to, object user);
}
