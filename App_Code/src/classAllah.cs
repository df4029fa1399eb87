/*
 * Holds three strings, aIndex, aName and aMeaning, with no behaviour.
 */
namespace App_Code
{
	public class classAllah
	{
		public string aIndex { get; set; }
		public string aName { get; set; }
		public string aMeaning { get; set; }
	}
}
