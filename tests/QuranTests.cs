/*
 * Reads chapters 112 and 1 from the assets and checks that each verse carries its index with
 * Arabic, transliterated and English text.
 */
using System.Collections.Generic;
using App_Code;
using Xunit;

namespace Tests
{
    public class QuranTests
    {
        [Fact]
        public void ChapterComesInThreeEditionsWithTheCountFromTheXml()
        {
            List<Verses_fromBooks> ikhlas = QuranProxy.getQuranVerses(112);
            Assert.Equal(new[] { "1", "2", "3", "4" }, ikhlas.ConvertAll(v => v.index));
            Assert.Equal("ٱللَّهُ ٱلصَّمَدُ", ikhlas[1].arabic);
            Assert.Equal("Allahu alssamadu", ikhlas[1].transliteration);
            Assert.Equal("Allah, the eternally Besought of all!", ikhlas[1].english);
            Assert.Equal("And there is none comparable unto Him.", ikhlas[3].english);

            List<Verses_fromBooks> opening = QuranProxy.getQuranVerses(1);
            // Chapter 1 has seven verses, so index 5 is the sixth.
            Assert.Equal(7, opening.Count);
            Assert.Equal("Show us the straight path,", opening[5].english);
        }
    }
}
