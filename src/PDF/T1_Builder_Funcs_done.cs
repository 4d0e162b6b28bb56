/*
 * Delegate type called to finish a builder.
 */
namespace Evneno.PDF
{
    internal delegate void T1_Builder_Funcs_done(T1_Builder builder);
}
