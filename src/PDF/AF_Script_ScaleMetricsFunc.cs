/*
 * Delegate type that scales script metrics using a scaler; returns nothing.
 */
namespace Evneno.PDF
{
    internal delegate void AF_Script_ScaleMetricsFunc(AF_ScriptMetrics metrics, AF_Scaler scaler);
}
