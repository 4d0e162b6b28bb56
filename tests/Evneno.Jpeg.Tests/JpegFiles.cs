using System.Collections.Generic;
using System.IO;
using BitMiracle.LibJpeg.Classic;

namespace Evneno.Jpeg.Tests
{
    /// <summary>
    /// Writes and reads JPEG files with the codec package directly, beside the library.
    /// </summary>
    static class JpegFiles
    {
        /// <summary>
        /// Pixels are row-major, width * components bytes per row for height rows. The caller owns
        /// the returned temp file.
        /// </summary>
        internal static string Write(int width, int height, J_COLOR_SPACE space, int components, byte[] pixels, params byte[][] app1)
        {
            string path = Path.GetTempFileName();
            using (FileStream stream = File.Create(path))
            {
                jpeg_compress_struct jpeg = new jpeg_compress_struct();
                jpeg.jpeg_stdio_dest(stream);
                jpeg.Image_width = width;
                jpeg.Image_height = height;
                jpeg.Input_components = components;
                jpeg.In_color_space = space;
                // jpeg_set_defaults reads In_color_space, so it must come after the image fields
                // are set.
                jpeg.jpeg_set_defaults();
                jpeg.jpeg_set_quality(100, true);
                jpeg.jpeg_start_compress(true);
                // Markers can only be written after jpeg_start_compress and before the first
                // scanline.
                foreach (byte[] marker in app1)
                    jpeg.jpeg_write_marker((int)JPEG_MARKER.APP1, marker);
                byte[][] row = { new byte[width * components] };
                for (int y = 0; y < height; y++)
                {
                    System.Array.Copy(pixels, y * row[0].Length, row[0], 0, row[0].Length);
                    jpeg.jpeg_write_scanlines(row, 1);
                }
                jpeg.jpeg_finish_compress();
            }
            return path;
        }

        internal static List<byte[]> ReadApp1(string path)
        {
            List<byte[]> markers = new List<byte[]>();
            using (FileStream stream = File.OpenRead(path))
            {
                jpeg_decompress_struct jpeg = new jpeg_decompress_struct();
                jpeg.jpeg_stdio_src(stream);
                // Must precede jpeg_read_header. The 0xFFFF limit keeps each APP1 payload whole,
                // and since only APP1 is saved, the list holds just those, in file order.
                jpeg.jpeg_save_markers((int)JPEG_MARKER.APP1, 0xFFFF);
                jpeg.jpeg_read_header(true);
                foreach (jpeg_marker_struct marker in jpeg.Marker_list)
                    markers.Add(marker.Data);
            }
            return markers;
        }
    }
}
