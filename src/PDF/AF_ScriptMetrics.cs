namespace Evneno.PDF
{
    /// <summary>
    /// The part of the auto-hinter's metrics every script shares: the scaler they were last
    /// scaled with.
    /// </summary>
    internal class AF_ScriptMetrics
    {
        internal AF_Scaler scaler = new AF_Scaler();

        internal AF_ScriptMetrics()
        {
        }
    }
}
