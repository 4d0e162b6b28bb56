namespace BitMiracle.LibJpeg.Classic.Internal
{
    /// <summary>
    /// This is a subset of the overall decompressor working state.
    /// </summary>
    struct bitread_perm_state
	{
        /// <summary>
        /// As an int, the buffer can hold at most 32 pending bits.
        /// </summary>
        public int get_buffer;	// current bit-extraction buffer
        public int bits_left;		// # of unused bits in it
	};
}
