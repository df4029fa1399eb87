/*
 * Holds two strings, aIndex and aName, with no behaviour of its own.
 */
namespace App_Code
{
	public class classDua
	{
		public string aIndex { get; set; }
		public string aName { get; set; }
	}
}
