/*
 * Factory delegate type creating a new AF_ScriptMetrics object.
 */
namespace Evneno.PDF
{
    internal delegate AF_ScriptMetrics MetricsCreator();
}
