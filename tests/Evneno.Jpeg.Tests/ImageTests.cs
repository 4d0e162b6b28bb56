/*
 * Checks JpegImage objects made by JpegManager: creating, saving and reopening files, keeping APP1
 * markers, CMYK-to-RGB conversion, and in-place edits such as resize, crop, rotate, flip, grey
 * conversion, tone adjustment, sepia, colour replacement and sharpening. Most tests start from the
 * 4 by 2 image that MakeImage builds and read pixels back through the indexer. The indexer takes x
 * then y and returns one byte per colour component. Colours are passed as 0xRRGGBB integers, and
 * lossy round trips are held to ranges rather than exact values.
 */
using System;
using System.IO;
using BitMiracle.LibJpeg.Classic;
using Evneno.Jpeg;
using Xunit;

namespace Evneno.Jpeg.Tests
{
    public class ImageTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so every test gets its own manager.
        /// </summary>
        readonly JpegManager manager = new JpegManager();

        // A 4 by 2 image: top row red, green, blue, white; bottom row black.
        JpegImage MakeImage()
        {
            // A 0x000000 background leaves the untouched bottom row black.
            JpegImage image = manager.CreateImage(4, 2, 0x000000);
            image[0, 0] = new byte[] { 255, 0, 0 };
            image[1, 0] = new byte[] { 0, 255, 0 };
            image[2, 0] = new byte[] { 0, 0, 255 };
            image[3, 0] = new byte[] { 255, 255, 255 };
            return image;
        }

        [Fact]
        public void CreateAndSaveJpeg()
        {
            // 0x00FF8000 reads as red 255, green 128 and blue 0, as the next line checks.
            JpegImage image = manager.CreateImage(16, 8, 0x00FF8000);
            Assert.Equal(new byte[] { 255, 128, 0 }, image[3, 4]);

            string path = Path.GetTempFileName();
            image.Save(path, JpegImageFormat.Jpeg);
            JpegImage opened = manager.OpenImage(path);
            Assert.Equal(16, opened.Width);
            Assert.Equal(8, opened.Height);
            // JPEG encoding is lossy, so the reopened pixel is only held to a band of about 10
            // around each source value.
            byte[] pixel = opened[3, 4];
            Assert.InRange(pixel[0], 245, 255);
            Assert.InRange(pixel[1], 118, 138);
            Assert.InRange(pixel[2], 0, 10);
        }

        [Fact]
        public void OpenAndSaveKeepsApp1Markers()
        {
            byte[] exif = { 0x45, 0x78, 0x69, 0x66, 0, 0, 1, 2, 3 };
            byte[] xmp = System.Text.Encoding.ASCII.GetBytes("http://ns.adobe.com/xap/1.0/\0<x/>");
            // An 8 by 8 single-component greyscale file with all-zero samples and two APP1
            // payloads.
            string source = JpegFiles.Write(8, 8, J_COLOR_SPACE.JCS_GRAYSCALE, 1, new byte[64], exif, xmp);

            JpegImage image = manager.OpenImage(source);
            Assert.Equal(new byte[] { 0 }, image[7, 7]);
            string saved = Path.GetTempFileName();
            image.Save(saved, JpegImageFormat.Jpeg);

            // Both payloads must come back byte for byte, in their original order, after a decode
            // and re-encode.
            var markers = JpegFiles.ReadApp1(saved);
            Assert.Equal(2, markers.Count);
            Assert.Equal(exif, markers[0]);
            Assert.Equal(xmp, markers[1]);
        }

        [Fact]
        public void CmykJpegTurnsToRgbThroughTheProfile()
        {
            // Stored inverted, as Adobe writes CMYK: 255 is no ink. Paper, full black, full cyan.
            byte[] cmyk = { 255, 255, 255, 255, 255, 255, 255, 0, 0, 255, 255, 255 };
            // A CMYK file keeps four components per pixel until ToRGB is called.
            JpegImage image = manager.OpenImage(JpegFiles.Write(3, 1, J_COLOR_SPACE.JCS_CMYK, 4, cmyk));
            Assert.Equal(4, image[0, 0].Length);

            // Conversion goes through a profile, so only ranges are checked: cyan must keep little
            // red and much blue.
            image.ToRGB();

            byte[] paper = image[0, 0], black = image[1, 0], cyan = image[2, 0];
            Assert.All(paper, c => Assert.InRange(c, 235, 255));
            Assert.All(black, c => Assert.InRange(c, 0, 60));
            Assert.InRange(cyan[0], 0, 80);
            Assert.InRange(cyan[2], 180, 255);
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        [InlineData(10)]
        public void ResizeKeepsAFlatColour(int method)
        {
            // 0x204060 has blue 0x60. Every method, including 10, must keep it within 2 after
            // scaling 9 by 7 to 5 by 12.
            JpegImage image = manager.CreateImage(9, 7, 0x204060);
            image.Resize(5, 12, method);
            Assert.Equal(5, image.Width);
            Assert.Equal(12, image.Height);
            // The weighted methods truncate, once a pass, a weight sum just under 1.
            for (int y = 0; y < 12; y++)
                for (int x = 0; x < 5; x++)
                    Assert.InRange(image[x, y][2], 0x5E, 0x60);
        }

        [Fact]
        public void ResizeNearestRepeatsPixels()
        {
            JpegImage image = MakeImage();
            // Doubling both sides maps target x to source x/2. Target 3 reads source 1 (green),
            // target 4 reads source 2 (blue), and row 2 reads source row 1 (black).
            image.Resize(8, 4, 0);
            Assert.Equal(new byte[] { 0, 255, 0 }, image[3, 1]);
            Assert.Equal(new byte[] { 0, 0, 255 }, image[4, 0]);
            Assert.Equal(new byte[] { 0, 0, 0 }, image[4, 2]);
        }

        [Fact]
        public void CropPadsWithTheBrushColour()
        {
            JpegImage image = MakeImage();
            // The brush colour fills any part of the crop rectangle that lies outside the image.
            image.Canvas.Brush.Color = 0x00112233;
            // The right and bottom bounds are exclusive, giving 3 by 2. Row 0 lies above the
            // image, row 1 is source row 0 at x 2 to 4, and x 4 is past the right edge.
            image.Crop(2, -1, 5, 1);
            Assert.Equal(3, image.Width);
            Assert.Equal(2, image.Height);
            Assert.Equal(new byte[] { 0x11, 0x22, 0x33 }, image[0, 0]);
            Assert.Equal(new byte[] { 0, 0, 255 }, image[0, 1]);
            Assert.Equal(new byte[] { 255, 255, 255 }, image[1, 1]);
            Assert.Equal(new byte[] { 0x11, 0x22, 0x33 }, image[2, 1]);
        }

        [Fact]
        public void RotateTurnsAQuarter()
        {
            JpegImage image = MakeImage();
            // The top row becomes the right column: red from (0,0) lands at (1,0) and white from
            // (3,0) at (1,3).
            image.Rotate(true);
            Assert.Equal(2, image.Width);
            Assert.Equal(4, image.Height);
            Assert.Equal(new byte[] { 255, 0, 0 }, image[1, 0]);
            Assert.Equal(new byte[] { 255, 255, 255 }, image[1, 3]);

            // Turning back restores the 4 by 2 layout, so blue returns to (2,0).
            image.Rotate(false);
            Assert.Equal(new byte[] { 0, 0, 255 }, image[2, 0]);
        }

        [Fact]
        public void RotateAnyDegreeGrowsAndFillsTheCorners()
        {
            JpegImage image = MakeImage();
            // At 90 degrees no corner is left uncovered, so the result matches Rotate(true).
            image.RotateAnyDegree(90, 0x00FF00FF);
            Assert.Equal(2, image.Width);
            Assert.Equal(4, image.Height);
            Assert.Equal(new byte[] { 255, 0, 0 }, image[1, 0]);

            image = manager.CreateImage(10, 10, 0);
            // A 10 by 10 square turned 45 degrees spans about 10 * 1.414 = 14.1 pixels, stored as
            // width 15. The corners outside the turned square take the fill colour, while the
            // centre stays black.
            image.RotateAnyDegree(45, 0x00FF00FF);
            Assert.Equal(15, image.Width);
            Assert.Equal(new byte[] { 255, 0, 255 }, image[0, 0]);
            Assert.Equal(new byte[] { 0, 0, 0 }, image[7, 7]);
        }

        [Fact]
        public void FlipMirrors()
        {
            JpegImage image = MakeImage();
            // Flipping both ways moves red from (0,0) to (3,1) and moves the black bottom row to
            // the top.
            image.Flip(true, true);
            Assert.Equal(new byte[] { 255, 0, 0 }, image[3, 1]);
            Assert.Equal(new byte[] { 0, 0, 0 }, image[3, 0]);
        }

        [Fact]
        public void GrayscaleMixesByMethod()
        {
            JpegImage image = MakeImage();
            // With a red share of about 0.3, pure red gives 76, and methods 1 and 0 agree on it.
            image.Grayscale(1);
            Assert.Equal(new byte[] { 76, 76, 76 }, image[0, 0]);
            image.Grayscale(0);
            Assert.Equal(new byte[] { 76, 76, 76 }, image[0, 0]);

            image = MakeImage();
            // ToGrayscale leaves one component per pixel; with method 2, pure green becomes 182.
            image.ToGrayscale(2);
            Assert.Equal(new byte[] { 182 }, image[1, 0]);
        }

        [Fact]
        public void AdjustLuminanceSaturationMapsBothRanges()
        {
            JpegImage image = MakeImage();
            // With these arguments, pure red comes out as mid grey 128.
            image.AdjustLuminanceSaturation(0, 1, 0, 1, 0, 1, 0, 0);
            Assert.Equal(new byte[] { 128, 128, 128 }, image[0, 0]);

            image = MakeImage();
            // With the third argument at 0.5 and the last at 1, black rises to 128, while red
            // keeps 255 and its other channels rise to 128.
            image.AdjustLuminanceSaturation(0, 1, 0.5, 1, 0, 1, 0, 1);
            Assert.Equal(new byte[] { 128, 128, 128 }, image[0, 1]);
            Assert.Equal(new byte[] { 255, 128, 128 }, image[0, 0]);
        }

        [Fact]
        public void SepiaTintsTheGreyLevel()
        {
            JpegImage image = manager.CreateImage(2, 2, 0x808080);
            image.Sepia(50, 1);
            // Grey 127 (the weights sum just under 1) plus the shares 0.956, 0.272 and 1.105 of 50.
            Assert.Equal(new byte[] { 174, 114, 72 }, image[1, 1]);
        }

        [Fact]
        public void SepiaContrastBelowOneMovesTowardGrey()
        {
            JpegImage image = manager.CreateImage(1, 1, 0x404040);
            image.Sepia(0, 0.5);
            // Luminance 63/255 maps to 0.25 + 0.5 * 63/255 = 0.37.
            Assert.Equal(new byte[] { 95, 95, 95 }, image[0, 0]);
        }

        [Fact]
        public void ReplaceColorWritesTheNewColour()
        {
            JpegImage image = MakeImage();
            // Only pixels exactly equal to 0x00FF00 change, so the red pixel stays as it was.
            image.ReplaceColor(0x0000FF00, 0x00123456);
            Assert.Equal(new byte[] { 0x12, 0x34, 0x56 }, image[1, 0]);
            Assert.Equal(new byte[] { 255, 0, 0 }, image[0, 0]);
        }

        [Fact]
        public void SharpenRaisesAnEdge()
        {
            // 0x646464 is 100 per channel. After sharpening, the 120 centre rises, its neighbour
            // drops below 100, and a far corner stays at 100.
            JpegImage image = manager.CreateImage(7, 7, 0x646464);
            image[3, 3] = new byte[] { 120, 120, 120 };
            image.Sharpen(1, 0, 1);
            Assert.True(image[3, 3][0] > 120);
            Assert.True(image[2, 3][0] < 100);
            Assert.Equal(new byte[] { 100, 100, 100 }, image[0, 6]);
        }

        [Fact]
        public void PixelAccessChecksItsArguments()
        {
            JpegImage image = MakeImage();
            // Reading x 4 of a 4-wide image throws with the valid ranges in the message; writing 2
            // bytes to a 3-component pixel throws as well.
            Exception e = Assert.ThrowsAny<Exception>(() => image[4, 0]);
            Assert.Contains("[0, 3] and [0, 1]", e.Message);
            e = Assert.ThrowsAny<Exception>(() => image[0, 0] = new byte[] { 1, 2 });
            Assert.Contains("does not match the number of color components", e.Message);
        }
    }
}
