/*
 * Delegate type called with a script metrics object to finish it; returns nothing.
 */
namespace Evneno.PDF
{
    internal delegate void AF_Script_DoneMetricsFunc(AF_ScriptMetrics metrics);
}
