/*
 * Builder delegate type that closes the current contour.
 */
namespace Evneno.PDF
{
    internal delegate void T1_Builder_Close_Contour_Func(T1_Builder builder);
}
