/*
 * Renders textures onto a parametric surface with Canvas.DrawUV and checks where pixels land.
 * Canvas sets the coordinate formulas, the u and v range and the step count on the image's UV
 * settings, and Texture fills a square image cell by cell. Each test then sets UV options such as
 * shift, back-face hiding, shading or wireframe before drawing. Formula and placement errors
 * surface as exceptions from DrawUV, and their messages are matched as text.
 */
using System;
using Evneno.Jpeg;
using Xunit;

namespace Evneno.Jpeg.Tests
{
    public class SurfaceTests
    {
        // A 100x100 white canvas whose UV is the plane x = XFunc, y = u, z = v over [-1, 1]^2,
        // seen by the default camera from (5, 0, 0): the plane spans canvas pixels 32.7..67.3.
        static JpegImage Canvas(string xfunc, int steps)
        {
            JpegImage canvas = new JpegManager().CreateImage(100, 100, 0xFFFFFF);
            JpegUV uv = canvas.UV;
            uv.XFunc = xfunc;
            uv.YFunc = "u";
            uv.ZFunc = "v";
            uv.UMin = uv.VMin = -1;
            uv.UMax = uv.VMax = 1;
            uv.UStep = uv.VStep = steps;
            return canvas;
        }

        static JpegImage Texture(int size, Func<int, int, byte[]> color)
        {
            JpegImage texture = new JpegManager().CreateImage(size, size, 0);
            for (int y = 0; y < size; y++)
                for (int x = 0; x < size; x++)
                    texture[x, y] = color(x, y);
            return texture;
        }

        [Fact]
        public void FlatSurfaceShowsTextureUprightInProjectedArea()
        {
            // The texture's left half has red 255 and its top half green 255. Yellow at the top
            // left of the projected square therefore shows the texture is drawn upright and
            // unmirrored.
            JpegImage canvas = Canvas("0", 2);
            canvas.Canvas.DrawUV(Texture(20, (x, y) => new byte[] { (byte)(x < 10 ? 255 : 0), (byte)(y < 10 ? 255 : 0), 0 }));

            Assert.Equal(new byte[] { 255, 255, 0 }, canvas[40, 40]);
            Assert.Equal(new byte[] { 0, 255, 0 }, canvas[60, 40]);
            Assert.Equal(new byte[] { 255, 0, 0 }, canvas[40, 60]);
            Assert.Equal(new byte[] { 0, 0, 0 }, canvas[60, 60]);
            // x 30 lies left of the 32.7 edge, outside the plane, so it stays white, as does the
            // far corner.
            Assert.Equal(new byte[] { 255, 255, 255 }, canvas[30, 50]);
            Assert.Equal(new byte[] { 255, 255, 255 }, canvas[5, 5]);
        }

        [Fact]
        public void ShiftMovesTheSurfaceInCanvasPixels()
        {
            JpegImage canvas = Canvas("0", 2);
            // The square moves 20 pixels right and up, spanning about 52.7 to 87.3 across and 12.7
            // to 47.3 down. So (84, 16) is inside it and (50, 60) is below it.
            canvas.UV.ShiftX = 20;
            canvas.UV.ShiftY = -20;
            canvas.Canvas.DrawUV(Texture(4, (x, y) => new byte[] { 255, 0, 0 }));

            Assert.Equal(new byte[] { 255, 0, 0 }, canvas[84, 16]);
            Assert.Equal(new byte[] { 255, 255, 255 }, canvas[50, 60]);
        }

        [Theory]
        [InlineData("u+", "A name, number or expression expected.")]
        [InlineData("sqrt(u)", "Square root of a negative number.")]
        [InlineData("u % 0.5", "Division by zero during modulo operation.")]
        [InlineData("10", "a portion of it is behind the camera")]
        public void BadModelsGiveTheirMessages(string xfunc, string message)
        {
            // Each formula fails during drawing. "u+" ends in a dangling operator, sqrt takes
            // negative u values over [-1, 1], and x = 10 puts the plane past the camera at x = 5.
            Exception e = Assert.ThrowsAny<Exception>(() =>
                Canvas(xfunc, 2).Canvas.DrawUV(Texture(4, (x, y) => new byte[] { 1, 2, 3 })));
            Assert.Contains(message, e.Message);
        }

        [Fact]
        public void MissingFormulaIsReportedByDrawUV()
        {
            JpegImage canvas = new JpegManager().CreateImage(10, 10, 0xFFFFFF);
            // With no formulas set, DrawUV itself reports the missing XFunc.
            Exception e = Assert.ThrowsAny<Exception>(() => canvas.Canvas.DrawUV(Texture(4, (x, y) => new byte[] { 1, 2, 3 })));
            Assert.Contains("XFunc formula is invalid or not specified.", e.Message);
        }

        [Theory]
        [InlineData(false, 255, 0)]
        [InlineData(true, 255, 255)]
        public void HideBackFaceSkipsTilesFacingAway(bool flip, byte red, byte green)
        {
            JpegImage canvas = Canvas("0", 2);
            // Unflipped, the plane's tiles count as facing the camera and are drawn red. With
            // FlipNormals they face away and are skipped, so the white canvas stays.
            canvas.UV.HideBackFace = true;
            canvas.UV.FlipNormals = flip;
            canvas.Canvas.DrawUV(Texture(4, (x, y) => new byte[] { 255, 0, 0 }));
            Assert.Equal(new byte[] { red, green, green }, canvas[45, 45]);
        }

        [Fact]
        public void ShadingDarkensTheSideFacingAwayFromTheLight()
        {
            // A valley x = |u|: its left half faces (1, 1, 0), its right half (1, -1, 0).
            JpegImage canvas = Canvas("abs(u)", 4);
            canvas.UV.Shading = true;
            // Light travels along -y. The left half, whose normal has +y, faces it and brightens
            // above 128, while the right half darkens below 128.
            canvas.UV.SetLightVector(0, -1, 0);
            canvas.Canvas.DrawUV(Texture(8, (x, y) => new byte[] { 128, 128, 128 }));

            byte lit = canvas[35, 50][0], dark = canvas[65, 50][0];
            Assert.True(lit > 128 && dark < 128, lit + " / " + dark);
        }

        [Fact]
        public void WireframeColoursTileEdgesAtItsThickness()
        {
            JpegImage canvas = Canvas("0", 2);
            canvas.UV.DisplayWireframe = true;
            canvas.UV.WireframeColor = 0x0000FF;
            canvas.UV.WireframeThickness = 3;
            canvas.Canvas.DrawUV(Texture(4, (x, y) => new byte[] { 255, 0, 0 }));

            Assert.Equal(new byte[] { 0, 0, 255 }, canvas[34, 45]);   // outer edge at x = 32.7
            Assert.Equal(new byte[] { 0, 0, 255 }, canvas[50, 42]);   // grid line u = 0
            Assert.Equal(new byte[] { 255, 0, 0 }, canvas[37, 45]);
        }
    }
}
