namespace BitMiracle.LibJpeg.Classic.Internal
{
    /// <summary>
    /// Private entities 
    /// </summary>
    struct bitread_working_state
    {
        public int get_buffer;	// current bit-extraction buffer
        public int bits_left;		// # of unused bits in it
        /// <summary>
        /// Copying this struct copies the bit fields but shares this reference.
        /// </summary>
        public jpeg_decompress_struct cinfo;	// back link to decompress master record
    };
}
