using System;
using Evneno.Jpeg;
using Xunit;

namespace Evneno.Jpeg.Tests
{
    public class CanvasTests
    {
        [Fact]
        public void FillPaintsInsideOnlyAndStartsNewPath()
        {
            JpegImage image = new JpegManager().CreateImage(20, 20, 0xFFFFFF);
            JpegCanvas canvas = image.Canvas;
            canvas.Brush.Color = 0xFF0000;
            canvas.MoveTo(2, 2);
            canvas.LineTo(18, 2);
            canvas.LineTo(2, 18);
            canvas.Fill();
            Assert.Equal(new byte[] { 255, 0, 0 }, image[3, 3]);
            Assert.Equal(new byte[] { 255, 0, 0 }, image[8, 8]);
            Assert.Equal(new byte[] { 255, 255, 255 }, image[12, 12]);
            Assert.Equal(new byte[] { 255, 255, 255 }, image[1, 10]);

            // The first triangle is not filled again; the second blends at half opacity.
            canvas.Brush.Color = 0x0000FF;
            canvas.Brush.Opacity = 0.5f;
            canvas.MoveTo(18, 18);
            canvas.LineTo(18, 10);
            canvas.LineTo(10, 18);
            canvas.Fill();
            Assert.Equal(new byte[] { 255, 0, 0 }, image[3, 3]);
            Assert.Equal(new byte[] { 128, 128, 255 }, image[16, 16]);
            Assert.Equal(new byte[] { 255, 255, 255 }, image[11, 11]);
        }

        static void Near(byte[] expected, byte[] actual)
        {
            for (int i = 0; i < 3; i++)
                Assert.InRange(actual[i], Math.Max(0, expected[i] - 1), Math.Min(255, expected[i] + 1));
        }

        [Fact]
        public void DrawImageTransformedShowsSourceInQuadrilateralOnly()
        {
            JpegManager manager = new JpegManager();
            JpegImage source = manager.CreateImage(10, 10, 0xFF0000);
            for (int y = 0; y < 10; y++)
                for (int x = 5; x < 10; x++)
                    source[x, y] = new byte[] { 0, 0, 255 };
            JpegImage image = manager.CreateImage(40, 40, 0xFFFFFF);

            image.Canvas.DrawImageTransformed(source, 10, 10, 30, 10, 35, 30, 5, 30, 1);
            for (int y = 0; y < 40; y++)
                for (int x = 0; x < 40; x++)
                    Assert.Equal(new byte[] { 255, 255, 255 }, image[x, y]);

            image.Canvas.DrawImageTransformed(source, 10, 10, 30, 10, 35, 30, 5, 30, 0);
            Near(new byte[] { 255, 0, 0 }, image[12, 20]);
            Near(new byte[] { 255, 0, 0 }, image[8, 28]);
            Near(new byte[] { 0, 0, 255 }, image[28, 20]);
            Near(new byte[] { 0, 0, 255 }, image[31, 28]);
            Assert.Equal(new byte[] { 255, 255, 255 }, image[6, 11]);
            Assert.Equal(new byte[] { 255, 255, 255 }, image[33, 12]);
            Assert.Equal(new byte[] { 255, 255, 255 }, image[2, 2]);
            Assert.Equal(new byte[] { 255, 255, 255 }, image[20, 35]);
        }
    }
}
