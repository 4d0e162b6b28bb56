/*
 * Packs each read into one number, the entry type shifted left by two, plus two flag bits;
 * FT_Stream_ReadFields picks its case from the value and tests bit 0 to sign-extend.
 */
namespace Evneno.PDF
{
    /// <summary>
    /// A frame operation is (command &lt;&lt; 2) | (little-endian &lt;&lt; 1) | signed, the command
    /// being an FT_Frame_EntryType.
    /// </summary>
    internal enum FT_Frame_Op
    {
        ft_frame_end = 0,
        /// <summary>
        /// The field's offset holds the size of the frame that ReadFields opens.
        /// </summary>
        ft_frame_start = (int)FT_Frame_EntryType.FT_FRAME_OP_START << 2,

        ft_frame_byte = (int)FT_Frame_EntryType.FT_FRAME_OP_BYTE << 2,
        /// <summary>
        /// Bit 0 set: ReadFields shifts left then right by 56, so byte 0xFF reads as -1.
        /// </summary>
        ft_frame_schar = ft_frame_byte | 1,

        ft_frame_ushort_be = (int)FT_Frame_EntryType.FT_FRAME_OP_SHORT << 2,
        ft_frame_short_be = ft_frame_ushort_be | 1,
        ft_frame_ushort_le = ft_frame_ushort_be | 2,
        /// <summary>
        /// Both flags: little-endian (2) and signed (1), so the low bits are 3.
        /// </summary>
        ft_frame_short_le = ft_frame_ushort_be | 3,

        ft_frame_ulong_be = (int)FT_Frame_EntryType.FT_FRAME_OP_LONG << 2,
        /// <summary>
        /// Signed 32-bit values use a sign shift of 32: 0xFFFFFFFF reads as -1.
        /// </summary>
        ft_frame_long_be = ft_frame_ulong_be | 1,
        ft_frame_ulong_le = ft_frame_ulong_be | 2,
        ft_frame_long_le = ft_frame_ulong_be | 3,
    }
}
