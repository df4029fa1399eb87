/*
 * Holds an index with arabic, transliteration and english text, all strings.
 */
namespace App_Code
{
	public class classDuaText
	{
		public string index { get; set; }
		public string arabic { get; set; }
		public string transliteration { get; set; }
		public string english { get; set; }
	}
}
