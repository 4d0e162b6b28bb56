using System;
using Evneno.Jpeg;
using Xunit;

namespace Evneno.Jpeg.Tests
{
    public class ArabicTests
    {
        static JpegFont NewFont()
        {
            return new JpegManager().CreateImage(4, 4, 0xFFFFFF).Canvas.Font;
        }

        [Fact]
        public void ConvertArabicShapesAndReorders()
        {
            // seen initial, lam medial, alef final (right-joining), meem isolated; "abc" stays readable
            Assert.Equal("\uFEE1\uFE8E\uFEE0\uFEB3 abc", NewFont().ConvertArabic("abc \u0633\u0644\u0627\u0645", true));
        }

        [Fact]
        public void ShapingSkipsHarakatAndBreaksAtNonArabic()
        {
            // fatha between seen and lam does not break the join; the space does; hamza has one form
            Assert.Equal("\uFEB3\u064E\uFEE0\uFE8E\uFEE1 \uFE91\uFE90 \uFE80",
                NewFont().ConvertArabic("\u0633\u064E\u0644\u0627\u0645 \u0628\u0628 \u0621", false));
        }

        [Theory]
        [InlineData("(\u05E9\u05DC\u05D5\u05DD) abc", "abc (\u05DD\u05D5\u05DC\u05E9)")]
        [InlineData("abc \u05D0", "\u05D0 abc")]
        public void ReverseReordersHebrewWithoutShaping(string text, string expected)
        {
            JpegFont font = NewFont();
            Assert.Equal(text, font.ConvertArabic(text, false));
            Assert.Equal(expected, font.ConvertArabic(text, true));
        }

        [Fact]
        public void NullGivesEmpty()
        {
            Assert.Equal("", NewFont().ConvertArabic(null, true));
        }

        [Fact]
        public void AlignAndOpacityKeepToRanges()
        {
            JpegFont font = NewFont();
            font.Align = 3;
            Assert.ThrowsAny<SystemException>(() => font.Align = 4);
            Assert.Equal(3, font.Align);
            font.Opacity = 1.5f;
            Assert.Equal(1.0f, font.Opacity);
            font.Opacity = -0.2f;
            Assert.Equal(0f, font.Opacity);
        }
    }
}
