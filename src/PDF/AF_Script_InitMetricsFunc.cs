/*
 * Delegate type that initializes script metrics from a face, returning an int.
 */
namespace Evneno.PDF
{
    internal delegate int AF_Script_InitMetricsFunc(AF_ScriptMetrics metrics, FT_Face face);
}
