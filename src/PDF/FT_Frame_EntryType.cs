/*
 * Frame entry operation codes numbered 0 to 6; FT_FRAME_OP_END is zero, so a zeroed entry reads as
 * END.
 */
namespace Evneno.PDF
{
    internal enum FT_Frame_EntryType
    {
        FT_FRAME_OP_END = 0,
        FT_FRAME_OP_START = 1,
        FT_FRAME_OP_BYTE = 2,
        FT_FRAME_OP_SHORT = 3,
        FT_FRAME_OP_LONG = 4,
        FT_FRAME_OP_OFF3 = 5,
        FT_FRAME_OP_BYTES = 6,
    }
}
