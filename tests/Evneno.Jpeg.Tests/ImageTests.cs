using System.IO;
using Evneno.Jpeg;
using Xunit;

namespace Evneno.Jpeg.Tests
{
    public class ImageTests
    {
        [Fact]
        public void CreateAndSaveJpeg()
        {
            JpegManager manager = new JpegManager();
            JpegImage image = manager.CreateImage(16, 8, 0x00FF0000);
            Assert.Equal(new byte[] { 255, 0, 0 }, image[3, 4]);

            string path = Path.GetTempFileName();
            image.Save(path, JpegImageFormat.Jpeg);
            JpegImage opened = manager.OpenImage(path);
            Assert.Equal(16, opened.Width);
            Assert.Equal(8, opened.Height);
            Assert.InRange(opened[3, 4][0], 240, 255);
        }
    }
}
