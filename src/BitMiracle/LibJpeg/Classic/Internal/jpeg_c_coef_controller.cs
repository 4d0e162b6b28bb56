namespace BitMiracle.LibJpeg.Classic.Internal
{
    interface jpeg_c_coef_controller
    {
        /// <summary>
        /// Each pass must start here, before any compress_data call.
        /// </summary>
        void start_pass(J_BUF_MODE pass_mode); // Initialize for a processing pass.
        bool compress_data(byte[][][] input_buf);
    }
}
