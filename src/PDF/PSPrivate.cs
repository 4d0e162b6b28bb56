namespace Evneno.PDF
{
    /// <summary>
    /// The multiple-master limits of a Type 1 font, as FT_Constants holds them.
    /// </summary>
    internal static class PSPrivate
    {
        internal const int T1_MAX_MM_AXIS = FT_Constants.T1_MAX_MM_AXIS;
        internal const int T1_MAX_MM_DESIGNS = FT_Constants.T1_MAX_MM_DESIGNS;
    }
}
