/*
 * Tests SvgStyleSet parsing of semicolon-separated name:value style text and the emptiness rule of
 * PclSizeF.
 */
using XamSvg.Internals;
using XamSvg.Shared.Utils;
using Xunit;

namespace Tests
{
    public class XamSvgTests
    {
        [Fact]
        public void StyleSetLooksUpWellFormedProperties()
        {
            var style = new SvgStyleSet("fill:#fff;stroke:none;bad;url:a:b");
            Assert.Equal("#fff", style.GetStyle("fill"));
            Assert.Equal("none", style.GetStyle("stroke"));
            // An entry with no colon is not stored.
            Assert.Null(style.GetStyle("bad"));
            // An entry with more than one colon is dropped entirely, so its name is not found.
            Assert.Null(style.GetStyle("url"));

            // Spaces around names and values are dropped, and a repeated name keeps its last value.
            style = new SvgStyleSet("fill: #fff; stroke: none; fill: red");
            Assert.Equal("red", style.GetStyle("fill"));
            Assert.Equal("none", style.GetStyle("stroke"));
        }

        [Fact]
        public void SizeIsEmptyOnlyWhenBothSidesAreZero()
        {
            Assert.True(new PclSizeF().IsEmpty);
            // One zero side is not enough to make the size empty.
            Assert.False(new PclSizeF(0f, 5f).IsEmpty);
        }
    }
}
