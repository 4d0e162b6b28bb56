/*
 * Delegate type that applies hints to an outline given script metrics, returning an int.
 */
namespace Evneno.PDF
{
    internal delegate int AF_Script_ApplyHintsFunc(AF_GlyphHints hints, FT_Outline outline, AF_ScriptMetrics metrics);
}
