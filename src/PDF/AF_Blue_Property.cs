namespace Evneno.PDF
{
    /// <summary>
    /// The AF_Latin_Blue_Flags bits as plain numbers, for the uint flags of a blue zone.
    /// </summary>
    internal static class AF_Blue_Property
    {
        internal const uint AF_LATIN_BLUE_ACTIVE = (uint)AF_Latin_Blue_Flags.AF_LATIN_BLUE_ACTIVE;
        internal const uint AF_LATIN_BLUE_TOP = (uint)AF_Latin_Blue_Flags.AF_LATIN_BLUE_TOP;
        internal const uint AF_LATIN_BLUE_ADJUSTMENT = (uint)AF_Latin_Blue_Flags.AF_LATIN_BLUE_ADJUSTMENT;
    }
}
