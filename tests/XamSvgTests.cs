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
            Assert.Null(style.GetStyle("bad"));
            Assert.Null(style.GetStyle("url"));
        }

        [Fact]
        public void SizeIsEmptyOnlyWhenBothSidesAreZero()
        {
            Assert.True(new PclSizeF().IsEmpty);
            Assert.False(new PclSizeF(0f, 5f).IsEmpty);
        }
    }
}
