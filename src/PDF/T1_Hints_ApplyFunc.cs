/*
 * Delegate type applying hints to an outline with globals and a render mode.
 */
namespace Evneno.PDF
{
    internal delegate int T1_Hints_ApplyFunc(T1_Hints hints, FT_Outline outline, PSH_Globals globals, FT_Render_Mode hint_mode);
}
