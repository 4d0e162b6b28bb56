/*
 * Delegate type that sets up glyph hints from script metrics, returning an int.
 */
namespace Evneno.PDF
{
    internal delegate int AF_Script_InitHintsFunc(AF_GlyphHints hints, AF_ScriptMetrics metrics);
}
