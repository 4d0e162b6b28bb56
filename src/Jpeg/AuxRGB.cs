namespace Evneno.Jpeg
{
    /// <summary>
    /// The Win32 COLORREF macros: red is the low byte, blue bits 16 to 23.
    /// </summary>
    internal static class AuxRGB
    {
        internal static byte GetRValue(uint color)
        {
            return (byte)(color & 0xFF);
        }

        internal static byte GetGValue(uint color)
        {
            return (byte)((color >> 8) & 0xFF);
        }

        internal static byte GetBValue(uint color)
        {
            return (byte)((color >> 16) & 0xFF);
        }
    }
}
