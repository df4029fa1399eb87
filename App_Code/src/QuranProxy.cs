/*
 * Builds the verse list for one surah by reading three JSON assets: an English translation, a
 * transliteration and the Uthmani Arabic text. Each is deserialized into a BookObject and filtered
 * to that surah's VerseObjects. getQuranVerses takes the verse count from the quran-data.xml asset
 * through getNumberofVerses. It pairs the three texts by position into Verses_fromBooks rows with
 * a 1-based index. No state is kept between calls, so every call opens and parses all four assets
 * again.
 */
using System;

using System.Collections.Generic;
using System.Linq;
using Android.Content.Res;
using Newtonsoft.Json;
using System.IO;
using System.Xml.Linq;
using Android.App;

namespace App_Code
{
    public static class QuranProxy
    {
        /// <summary>
        /// Scans every sura element under suras_of_quran and compares its index attribute as text,
        /// so surahWanted 2 matches an index of "2" and the count comes from that element's ayas
        /// attribute.
        /// </summary>
        static int getNumberofVerses(int surahWanted)
        {
            XDocument xdoc;
            using (Stream data = Application.Context.Assets.Open("quran-data.xml"))
                xdoc = XDocument.Load(data);
            IEnumerable<XElement> suras_of_quran = xdoc.Descendants("suras_of_quran").Descendants("sura");
            foreach (XElement sura_now in suras_of_quran)
            {
                if (sura_now.Attribute("index").Value.Equals(surahWanted.ToString()))
                {
                    return Convert.ToInt32(sura_now.Attribute("ayas").Value);
                }
            }
            return 7;
        }
        public static IEnumerable<VerseObject> readQuran(int surahID, string filePath)
        {
            StreamReader reader = new StreamReader(Application.Context.Assets.Open(filePath));
            var json = reader.ReadToEnd();
            reader.Close();
            // Deserialization happens here, but the Select and Where stay deferred over the
            // dictionary's values, so each later enumeration filters the whole book again.
            IEnumerable<VerseObject> chapterVerses = JsonConvert.DeserializeObject<BookObject>(json).myBook.Select(x => x.Value).Where(verse => verse.surah == surahID);
            return chapterVerses;
        }
        public static List<Verses_fromBooks> getQuranVerses(int surahWanted)
        {
            List<Verses_fromBooks> theVersesWanted = new List<Verses_fromBooks>();
            IEnumerable<VerseObject> englishVerses = readQuran(surahWanted, "en.pickthall.json");
            IEnumerable<VerseObject> transliterationVerses = readQuran(surahWanted, "en.transliteration.json");
            IEnumerable<VerseObject> arabicVerses = readQuran(surahWanted, "quran-uthmani.json");
            int totalVerses = getNumberofVerses(surahWanted);
            // Row i takes the (i-1)th verse of each filtered list. Each file must therefore hold
            // at least totalVerses entries for the surah, in the same order, or ElementAt throws.
            for (int i=1;i<=totalVerses;i++)
            {
                theVersesWanted.Add(new Verses_fromBooks { index = (i.ToString()), arabic = arabicVerses.ElementAt(i-1).verse, transliteration = transliterationVerses.ElementAt(i-1).verse,english = englishVerses.ElementAt(i-1).verse });
            }

            return theVersesWanted;

        }
    }
    public class BookObject
    {
        /// <summary>
        /// The JSON root's book object maps integer keys to verses; readQuran keeps only the values
        /// and drops the keys.
        /// </summary>
        [JsonProperty(PropertyName = "book")]
        public Dictionary<int, VerseObject> myBook { get; set; }
    }

    public class VerseObject
    {
        [JsonProperty(PropertyName = "id")]
        public int id { get; set; }

        [JsonProperty(PropertyName = "surah")]
        public int surah { get; set; }

        [JsonProperty(PropertyName = "ayah")]
        public int ayah { get; set; }

        [JsonProperty(PropertyName = "verse")]
        public string verse { get; set; }
    }

    public class Verses_fromBooks
    {
        public string index{ get; set; }
        public string arabic { get; set; }
        public string transliteration { get; set; }
        public string english{ get; set; }
    }

    public class classSurah
    {
        public string aIndex { get; set; }
        public string englishName { get; set; }
        public string arabicName { get; set; }
    }
}
