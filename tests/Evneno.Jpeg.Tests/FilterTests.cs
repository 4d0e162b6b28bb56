/*
 * Checks JpegImage.ApplyFilter for each filter ID, from 1 (brightness) through 8 (edge detection),
 * by setting single pixels on tiny solid images and asserting exact channel values afterwards.
 * Flat builds a square image of one colour with one grey pixel changed, so a kernel's response can
 * be read off around that pixel. The last tests cover argument checks and the refusal of CMYK
 * input.
 */
using System;
using BitMiracle.LibJpeg.Classic;
using Evneno.Jpeg;
using Xunit;

namespace Evneno.Jpeg.Tests
{
    public class FilterTests
    {
        readonly JpegManager manager = new JpegManager();

        JpegImage Flat(int size, uint color, int x, int y, byte value)
        {
            JpegImage image = manager.CreateImage(size, size, color);
            // All three channels get the same value, so the tests check channel 0 alone.
            image[x, y] = new byte[] { value, value, value };
            return image;
        }

        [Fact]
        public void BrightnessAddsAndClamps()
        {
            JpegImage image = manager.CreateImage(1, 1, 0x0A14E6);
            image.ApplyFilter(1, 40, null);
            // Channels 10, 20 and 230 each gain 40; 230 + 40 = 270 is clamped to 255.
            Assert.Equal(new byte[] { 50, 60, 255 }, image[0, 0]);
        }

        [Fact]
        public void ContrastStretchesAroundTheMiddle()
        {
            JpegImage image = manager.CreateImage(1, 1, 0x64C880);
            image.ApplyFilter(2, 100, null);
            // Factor 259 * 355 / (255 * 159) = 2.268: 100 -> 64, 200 -> 255, 128 stays.
            Assert.Equal(new byte[] { 64, 255, 128 }, image[0, 0]);
        }

        [Fact]
        public void SaturationMinus100GivesGrey()
        {
            JpegImage image = manager.CreateImage(1, 1, 0xC86432);
            image.ApplyFilter(3, -100, null);
            // 125 is (200 + 50) / 2, the midpoint of the largest and smallest channels.
            Assert.Equal(new byte[] { 125, 125, 125 }, image[0, 0]);
        }

        [Fact]
        public void GaussianSpreadsAPointByItsKernel()
        {
            JpegImage image = Flat(5, 0, 2, 2, 255);
            image.ApplyFilter(4, 1, 3);
            // Weights scaled by the corner: corners and sides 1, centre 2, so 10 in all.
            Assert.Equal(51, image[2, 2][0]);
            // Diagonal and side pixels get 255 × 1 / 10 = 25.5, truncated to 25, and the centre
            // gets 255 × 2 / 10 = 51; pixels beyond the kernel stay 0.
            Assert.Equal(25, image[1, 1][0]);
            Assert.Equal(25, image[2, 3][0]);
            Assert.Equal(0, image[0, 0][0]);
        }

        [Theory]
        [InlineData(13, 0.5, 7)]   // nearly every weight at the cap: the sums pass int range
        [InlineData(7, 0.1, 3)]    // the corner weight underflows to 0, so the black corner pixel has none
        public void GaussianKeepsWhiteWhereOnlyWeightlessPixelsAreBlack(int size, double sigma, int black)
        {
            // The black pixel sits black steps diagonally from (7, 7). For size 7 that is the
            // kernel corner, and for size 13 it lies beyond the radius of 6.
            JpegImage image = Flat(15, 0xFFFFFF, 7 + black, 7 + black, 0);
            image.ApplyFilter(4, sigma, size);
            Assert.Equal(new byte[] { 255, 255, 255 }, image[7, 7]);
        }

        [Fact]
        public void SharpenUsesTheFourNeighbourKernelForDegreeZero()
        {
            JpegImage image = Flat(5, 0x646464, 2, 2, 120);
            image.ApplyFilter(5, 0, null);
            // Centre weight 5 and four neighbours −1: 5 × 120 − 4 × 100 = 200. A side neighbour
            // gives 5 × 100 − 120 − 300 = 80, and the diagonal pixel is untouched.
            Assert.Equal(200, image[2, 2][0]);
            Assert.Equal(80, image[2, 1][0]);
            Assert.Equal(100, image[1, 1][0]);
        }

        [Fact]
        public void KernelShiftsAndRenormalisesAtTheBorder()
        {
            JpegImage image = Flat(3, 0, 1, 1, 90);
            // Only the weight to the right of centre is set, so each pixel takes its right
            // neighbour's value.
            image.ApplyFilter(6, 0, new[] { 0, 0, 0, 0, 0, 1, 0, 0, 0 });
            Assert.Equal(90, image[0, 1][0]);
            Assert.Equal(0, image[1, 1][0]);
            // The only weight falls outside the image, so the sum is 0 and so is the pixel.
            Assert.Equal(0, image[2, 1][0]);
        }

        [Fact]
        public void KernelMayBeATwoDimensionalArray()
        {
            JpegImage image = Flat(3, 0, 1, 1, 90);
            // The same kernel as above in 3 × 3 form, with the same results.
            image.ApplyFilter(6, 0, new int[,] { { 0, 0, 0 }, { 0, 0, 1 }, { 0, 0, 0 } });
            Assert.Equal(90, image[0, 1][0]);
            Assert.Equal(0, image[1, 1][0]);
        }

        [Fact]
        public void ThresholdTurnsGreyIntoBlackAndWhite()
        {
            JpegImage image = manager.CreateImage(2, 1, 0x808080);
            image[1, 0] = new byte[] { 127, 127, 127 };
            image.ApplyFilter(7, 128, null);
            // 128 is at the threshold and becomes white, while 127 is below it and becomes black;
            // the result holds a single channel.
            Assert.Equal(new byte[] { 255 }, image[0, 0]);
            Assert.Equal(new byte[] { 0 }, image[1, 0]);
        }

        [Fact]
        public void EdgeFindsAStepAndLeavesFlatAreasAndBorders()
        {
            JpegImage image = manager.CreateImage(6, 4, 0);
            for (int y = 0; y < 4; y++)
                for (int x = 3; x < 6; x++)
                    image[x, y] = new byte[] { 255, 255, 255 };
            image.ApplyFilter(8, 0, null);
            // Columns 0 to 2 are black and 3 to 5 white. Only column 2, next to the step, is
            // marked, while the flat white area and border row 0 stay 0.
            Assert.Equal(new byte[] { 0 }, image[1, 1]);
            Assert.Equal(new byte[] { 255 }, image[2, 1]);
            Assert.Equal(new byte[] { 0 }, image[4, 1]);
            Assert.Equal(new byte[] { 0 }, image[2, 0]);
        }

        [Theory]
        [InlineData(9, 0, null, "Invalid Filter ID.")]
        [InlineData(1, 300, null, "Brightness parameter must be in the range [-255, 255].")]
        [InlineData(3, 101, null, "Saturation parameter must be in the range [-100, 100].")]
        [InlineData(4, 1, 4, "Kernel size must be an odd number between 3 and 21")]
        [InlineData(6, 0, "abc", "The kernel argument must be an array of numbers.")]
        [InlineData(7, 256, null, "Threshold value must be in the range [0, 255].")]
        public void BadArgumentsGiveTheirMessages(int id, double param, object varParam, string message)
        {
            JpegImage image = manager.CreateImage(4, 4, 0);
            Exception e = Assert.ThrowsAny<Exception>(() => image.ApplyFilter(id, param, varParam));
            Assert.Contains(message, e.Message);
        }

        [Fact]
        public void CmykImagesAreRefused()
        {
            JpegImage image = manager.OpenImage(JpegFiles.Write(1, 1, J_COLOR_SPACE.JCS_CMYK, 4, new byte[4]));
            Exception e = Assert.ThrowsAny<Exception>(() => image.ApplyFilter(1, 10, null));
            Assert.Contains("cannot be used with CMYK images", e.Message);
        }
    }
}
