/*
 * Converts Gregorian dates to Umm al-Qura Hijri dates in "dd-MM-yyyy" form after shifting them by
 * the user's day adjustment, and derives the month number or a spelled-out date from that string.
 */
using System;
using System.Globalization;

namespace App_Code
{
	public class hijriConverter
	{
		public static string GregoriantoHijri(DateTime gregorianDate)
		{
			CultureInfo arSA = new CultureInfo("ar-SA");
			arSA.DateTimeFormat.Calendar = new UmAlQuraCalendar();
			int daysToAdd = StoreRetrieveSettingsAssist.getHA();
			// The adjustment from getHA moves the Gregorian date first, so a value of 1 reports
			// the Hijri date of the following day.
			return gregorianDate.AddDays(daysToAdd).ToString("dd-MM-yyyy", arSA);
		}

		public static int getHijriMonth(DateTime gregorianDate)
		{
			string hijri = GregoriantoHijri(gregorianDate);
			int Month = Convert.ToInt32(hijri.Split('-')[1]);
			return Month;
		}

		public static string specialHijriDate(DateTime gregorianDate)
		{
			string[] dateParts = GregoriantoHijri(gregorianDate).Split('-');
			int monthInt = Convert.ToInt32(dateParts[1]);
			string monthHijri = string.Empty;


			switch (monthInt)
			{
				case 1: monthHijri = "Muḥarram"; break;
				case 2: monthHijri = "Safar"; break;
				case 3: monthHijri = "Rabi al-awwal"; break;
				case 4: monthHijri = "Rabi al-thani"; break;
				case 5: monthHijri = "Jumada al-ula"; break;
				case 6: monthHijri = "Jumada al-akhirah"; break;
				case 7: monthHijri = "Rajab"; break;
				case 8: monthHijri = "Shaban"; break;
				case 9: monthHijri = "Ramadan"; break;
				case 10: monthHijri = "Shawwal"; break;
				case 11: monthHijri = "Dhu al-Qadah"; break;
				case 12: monthHijri = "Dhu al-Hijjah"; break;
			}

			// Day, month name and year joined by spaces, taken from the dash-split parts.
			return dateParts[0] + " " + monthHijri + " " + dateParts[2];
		}
	}
}
