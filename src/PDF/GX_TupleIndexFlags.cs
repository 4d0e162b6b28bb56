/*
 * Tuple index bits: the top four bits are separate flags and GX_TI_TUPLE_INDEX_MASK keeps the low
 * twelve bits.
 */
namespace Evneno.PDF
{
    internal enum GX_TupleIndexFlags
    {
        GX_TI_EMBEDDED_TUPLE_COORD = 32768,
        GX_TI_INTERMEDIATE_TUPLE = 16384,
        GX_TI_PRIVATE_POINT_NUMBERS = 8192,
        GX_TI_RESERVED_TUPLE_FLAG = 4096,
        /// <summary>
        /// For 0x8005, AND with 4095 gives index 5 while GX_TI_EMBEDDED_TUPLE_COORD stays set.
        /// </summary>
        GX_TI_TUPLE_INDEX_MASK = 4095,
    }
}
