/*
 * Resolves the user's location, saves it in the "userInfo" shared preferences under "locationInfo"
 * as a JSON list of label, latitude and longitude, and turns it into prayer times.
 * tryUpdateLocation and tryUpdatetoCustomLocation write that entry and may reset the stored
 * calculation method from the country; getPrayerTimes reads it back through getLocationInformation
 * and passes the coordinates with the stored settings to prayerTimesCalculator. getNextPrayerInfo
 * and getNextNamazInfo pick the next time from that list, so a location must be stored before
 * either runs. Other helpers show alerts and map prayer names to indexes.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Newtonsoft.Json;
using Plugin.CurrentActivity;
using Plugin.Geolocator.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
 // https://developers.google.com/maps/documentation/geocoding/intro Required to perform Geocoding and Reverse Geocoding 

namespace App_Code
{
	public class helperMethods
	{

		private static readonly DateTime Jan1st1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		public static long CurrentTimeMillis()
		{
			return (long)(DateTime.UtcNow - Jan1st1970).TotalMilliseconds;
		}

		/// <summary>
		/// Geocodes a typed address; only an "OK" reply stores a label with the geocoded
		/// coordinates and returns true, while a null reply or any other status returns false and
		/// keeps the old location.
		/// </summary>
		public static async Task<bool> tryUpdatetoCustomLocation(string addr)
		{
			var SharedPref = Application.Context.GetSharedPreferences("userInfo", FileCreationMode.Private);
			var localSettings = SharedPref.Edit();
			RootObject_AutoLocationCoordinates myLatLng = await myCoordinatesProxy.getmyCoordinates(addr);
			if (myLatLng != null && myLatLng.status.Equals("OK"))
			{
				string city = string.Empty;
				string country = string.Empty;
				string cityCountry = string.Empty;

				List<string> locationInfo = new List<string>();

				// Only each component's first type is checked and later matches overwrite earlier
				// ones: locality "A", level 2 area "B", country "C" leaves city "B"; a level 1
				// area counts only if no city was set before it.
				foreach (AddressComponent_AutoLocationCoordinates ad in myLatLng.results[0].address_components)
				{
					if (ad.types[0].Equals("locality"))
					{
						city = ad.long_name;
					}

					if (ad.types[0].Equals("administrative_area_level_2"))
					{
						city = ad.long_name;
					}

					if (ad.types[0].Equals("administrative_area_level_1") && string.IsNullOrEmpty(city))
					{
						city = ad.long_name;
					}

					if (ad.types[0].Equals("country"))
					{
						country = ad.long_name;
					}
				}

				// Label is "city,country" without a space, or the country alone; with only a city
				// the empty country matches no case, so the calculation method stays as it was.
				if (!string.IsNullOrEmpty(city) || !string.IsNullOrEmpty(country))
				{
					if (string.IsNullOrEmpty(city))
					{
						cityCountry = country;
					}

					else
					{
						cityCountry = city + "," + country;
					}

					StoreRetrieveSettingsAssist.changethisSetting("calculationMethod", getCountryCalculationPreference(country));
				}
				else
				{
					// Falls back to the full formatted address, and the calculation method is left
					// unchanged.
					cityCountry = myLatLng.results[0].formatted_address;
				}

				locationInfo.Add(cityCountry);
				locationInfo.Add(myLatLng.results[0].geometry.location.lat.ToString());
				locationInfo.Add(myLatLng.results[0].geometry.location.lng.ToString());

				localSettings.PutString("locationInfo", JsonConvert.SerializeObject(locationInfo));
				localSettings.Commit();
				return true;
			}


			return false;
		}

		public static void ShowErrorInternet()
		{
			var builder = new AlertDialog.Builder(CrossCurrentActivity.Current.Activity);
			builder.SetTitle("No Internet Connection");
			builder.SetMessage("Please check your Internet Connection");
			builder.Create().Show();
		}

		public static void ShowAlertMessage(string title, string message)
		{
			var builder = new AlertDialog.Builder(CrossCurrentActivity.Current.Activity);
			builder.SetTitle(title);
			builder.SetMessage(message);
			builder.Create().Show();
		}

		/// <summary>
		/// Indexes follow the order of getPrayerTimes' result, 0 Fajr to 5 Isha with Sunrise at 1;
		/// any other index also yields "Sunrise", which getNextNamazInfo treats as no prayer.
		/// </summary>
		public static string getPrayerNameforNotification(int i)
		{
			switch (i)
			{
				case 0: return "Fajr";
				case 1: return "Sunrise";
				case 2: return "Dhuhr";
				case 3: return "Asr";
				case 4: return "Maghrib";
				case 5: return "Isha";
				default: return "Sunrise";
			}
		}


		/// <summary>
		/// No position or any exception returns false and stores nothing; otherwise the device's
		/// own coordinates are stored and true returned, even if the address lookup fails. The
		/// method is reset from the country only when settingUpdateRequired is true.
		/// </summary>
		public static async Task<bool> tryUpdateLocation(bool settingUpdateRequired)
		{
			var SharedPref = Application.Context.GetSharedPreferences("userInfo", FileCreationMode.Private);
			var localSettings = SharedPref.Edit();

			try
			{
				Position pos = await userLocationManager.getAutoLocation();

				if (pos != null)
				{
					string city = string.Empty;
					string country = string.Empty;
					string cityCountry = string.Empty;

					RootObject_AutoLocationAddress myLocation = await myLocationProxy.getmyLocation((Math.Round(pos.Latitude, 4)).ToString(),
																									(Math.Round(pos.Longitude, 4)).ToString());

					if (myLocation.status.Equals("OK"))
					{
						// Unlike the custom-address path, only the level 2 area and the country
						// are read here; a locality is ignored.
						foreach (AddressComponent_AutoLocationAddress ad in myLocation.results[0].address_components)
						{
							if (ad.types[0].Equals("administrative_area_level_2"))
							{
								city = ad.long_name;
							}

							if (ad.types[0].Equals("country"))
							{
								country = ad.long_name;
							}
						}
					}
					else
					{
						// City and country stay empty on this path, and the formatted-address
						// branch below requires "OK", so this label is what gets stored.
						cityCountry = "Unknown Location";
					}

					// A country without a level 2 area is labelled by the country alone.
					if (!string.IsNullOrEmpty(city) || !string.IsNullOrEmpty(country))
					{
						if (string.IsNullOrEmpty(city))
						{
							cityCountry = country;
						}

						else
						{
							cityCountry = city + "," + country;
						}

						if (settingUpdateRequired)
							StoreRetrieveSettingsAssist.changethisSetting("calculationMethod", getCountryCalculationPreference(country));

					}
					else if (myLocation.status.Equals("OK"))
					{
						// With neither city nor country, the full formatted address is the label.
						cityCountry = myLocation.results[0].formatted_address;
					}

					List<string> locationInfo = new List<string>();
					locationInfo.Add(cityCountry);
					locationInfo.Add(pos.Latitude.ToString());
					locationInfo.Add(pos.Longitude.ToString());

					localSettings.PutString("locationInfo", JsonConvert.SerializeObject(locationInfo));
					localSettings.Commit();
					return true;
				}

				return false;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Case-insensitive; numbering here skips Sunrise, so Dhuhr is "1" while
		/// getPrayerNameforNotification uses 2 for it, and any unknown name gives "0", the same as
		/// Fajr.
		/// </summary>
		public static string getPrayerIndex(string PrayerName)
		{
			switch (PrayerName.ToLower())
			{
				case "fajr": return "0";
				case "dhuhr": return "1";
				case "asr": return "2";
				case "maghrib": return "3";
				case "isha": return "4";
				default: return "0";
			}
		}

		/// <summary>
		/// timeOfPrayer is hours after dt; for example 13.5 added to midnight shows "13:30", or
		/// "01:30 PM" when the clock preference is not 24-hour.
		/// </summary>
		public static string userSpecifiedTimeFormat(double timeOfPrayer, DateTime dt)
		{

			// double.Equals treats NaN as equal to NaN, unlike ==, so undefined times do reach the
			// "---" branch.
			if (!timeOfPrayer.Equals(double.NaN))
			{
				// Hours of 24 or more roll into the next day and only the clock part shows: 25.0
				// added to midnight gives "01:00".
				dt += TimeSpan.FromHours(timeOfPrayer);

				if (StoreRetrieveSettingsAssist.getCPIndex().Equals((int)ClockPreferences.Preferences24Hour))
				{
					return dt.ToString("HH:mm");
				}
				else
				{
					return dt.ToString("hh:mm tt");
				}
			}
			else
			{
				return "---";
			}
		}

		/// <summary>
		/// Returns null only when the name is exactly "Sunrise" or "Unknown", ignoring case; a
		/// suffixed name such as "Sunrise(Tomorrow)" is passed through.
		/// </summary>
		public static List<string> getNextNamazInfo(DateTime dt)
		{
			List<string> prayerInfo = getNextPrayerInfo(dt);

			if (prayerInfo[0].Equals("Sunrise", StringComparison.OrdinalIgnoreCase) ||
				prayerInfo[0].Equals("Unknown", StringComparison.OrdinalIgnoreCase))
			{
				return null;
			}
			else
			{
				return prayerInfo;
			}
		}

		/// <summary>
		/// Returns [name, time]: today gives the first defined time after now, else tomorrow's
		/// first with "(Tomorrow)" appended; a later day gives its first defined time, an earlier
		/// day its last. Time is the raw hours value as text, except for "Unknown", where it is dt
		/// formatted as a clock.
		/// </summary>
		public static List<string> getNextPrayerInfo(DateTime dt)
		{
			List<string> prayerInfo = new List<string>();
			List<double> prayerTimes = getPrayerTimes(dt);

			if (dt.Date.Equals(DateTime.Now.Date))
			{
				// Time of day in hours, e.g. 14:30 is 14.5; with Dhuhr at 13.2 and Asr at 16.7 the
				// checks below skip Fajr, Sunrise and Dhuhr and return Asr.
				TimeSpan _curTime = DateTime.Now.TimeOfDay;

				//fajr  
				if (_curTime.TotalHours < prayerTimes[0] && !prayerTimes[0].Equals(double.NaN))
				{
					prayerInfo.Add("Fajr");
					prayerInfo.Add(prayerTimes[0].ToString());
					return prayerInfo;
				}
				//sunrise 

				if (_curTime.TotalHours < prayerTimes[1] && !prayerTimes[1].Equals(double.NaN))
				{
					prayerInfo.Add("Sunrise");
					prayerInfo.Add(prayerTimes[1].ToString());
					return prayerInfo;
				}

				//Dhuhur   
				if (_curTime.TotalHours < prayerTimes[2] && !prayerTimes[2].Equals(double.NaN))
				{
					prayerInfo.Add("Dhuhr");
					prayerInfo.Add(prayerTimes[2].ToString());
					return prayerInfo;
				}
				//Asr   
				if (_curTime.TotalHours < prayerTimes[3] && !prayerTimes[3].Equals(double.NaN))
				{
					prayerInfo.Add("Asr");
					prayerInfo.Add(prayerTimes[3].ToString());
					return prayerInfo;
				}
				//Maghrib    
				if (_curTime.TotalHours < prayerTimes[4] && !prayerTimes[4].Equals(double.NaN))
				{
					prayerInfo.Add("Maghrib");
					prayerInfo.Add(prayerTimes[4].ToString());
					return prayerInfo;
				}
				//Isha    
				if (_curTime.TotalHours < prayerTimes[5] && !prayerTimes[5].Equals(double.NaN))
				{
					prayerInfo.Add("Isha");
					prayerInfo.Add(prayerTimes[5].ToString());
					return prayerInfo;
				}

				// Reached when every time today has passed or is undefined; tomorrow is scanned
				// from Fajr, and Sunrise counts here too.
				prayerTimes = getPrayerTimes(dt.AddDays(1));
				//Fajr -->  Tomorrow
				for (int i = 0; i <= 5; i++)
				{
					if (!prayerTimes[i].Equals(double.NaN))
					{
						prayerInfo.Add(getPrayerNameforNotification(i) + "(Tomorrow)");
						prayerInfo.Add(prayerTimes[i].ToString());
						return prayerInfo;
					}
				}

				prayerInfo.Add("Unknown");
				prayerInfo.Add(userSpecifiedTimeFormat(0, dt));
				return prayerInfo;
			}

			if (dt > DateTime.Now)
			{
				for (int i = 0; i <= 5; i++)
				{
					if (!prayerTimes[i].Equals(double.NaN))
					{
						prayerInfo.Add(getPrayerNameforNotification(i));
						prayerInfo.Add(prayerTimes[i].ToString());
						return prayerInfo;
					}
				}

				prayerInfo.Add("Unknown");
				prayerInfo.Add(userSpecifiedTimeFormat(0, dt));
				return prayerInfo;
			}

			for (int i = 5; i >= 0; i--)
			{
				if (!prayerTimes[i].Equals(double.NaN))
				{
					prayerInfo.Add(getPrayerNameforNotification(i));
					prayerInfo.Add(prayerTimes[i].ToString());
					return prayerInfo;
				}
			}

			prayerInfo.Add("Unknown");
			prayerInfo.Add(userSpecifiedTimeFormat(0, dt));
			return prayerInfo;
		}

		/// <summary>
		/// Reads sect, juristic method, high-latitude correction and calculation method from
		/// preferences, defaulting to Shia, Standard, None and 8; callers index the result from 0
		/// Fajr to 5 Isha, with NaN where a time is undefined.
		/// </summary>
		public static List<double> getPrayerTimes(DateTime dt)
		{
			var SharedPref = Application.Context.GetSharedPreferences("userInfo", FileCreationMode.Private);
			List<string> locInfo = getLocationInformation();
			prayerTimesCalculator ptCal = new prayerTimesCalculator();
			ptCal.islamicSect = SharedPref.GetInt("islamicSect", (int)ISlamicSect.Shia);
			ptCal.juristicMethod = SharedPref.GetInt("juristicMethod", (int)AJMethodLetters.Standard);
			ptCal.highLatitudeCorrection = SharedPref.GetInt("highLatitudeCorrection", (int)HighLatitudeCorrection.None);
			ptCal.calculationMethod = SharedPref.GetInt("calculationMethod", 8);

			if (StoreRetrieveSettingsAssist.getAdjustPT())
			{
				ptCal.PrayerTimesCorrection = StoreRetrieveSettingsAssist.getPrayerTimeAdjustments();
			}
			else
			{
				ptCal.PrayerTimesCorrection = Enumerable.Repeat(0, 5).ToList<int>();
			}

			// locInfo[1] and locInfo[2] are latitude and longitude as written by the update
			// methods, so a stored location is required here.
			List<double> pt = ptCal.computePrayerTimes(dt.Year, dt.Month, dt.Day, Double.Parse(locInfo[1]), Double.Parse(locInfo[2]));
			return pt;
		}

		public static List<string> getLocationInformation()
		{
			var SharedPref = Application.Context.GetSharedPreferences("userInfo", FileCreationMode.Private);
			string storedLocation = SharedPref.GetString("locationInfo", null);
			List<string> locInfo = JsonConvert.DeserializeObject<List<string>>(storedLocation);
			return locInfo;
		}

		/// <summary>
		/// Starts from the current method index and replaces it only when the lower-cased country
		/// name matches a case: "Pakistan" gives 13, while an unmatched or empty name returns the
		/// current index unchanged.
		/// </summary>
		private static int getCountryCalculationPreference(string country)
		{
			int calculationMethod = StoreRetrieveSettingsAssist.getCMIndex();


			switch (country.ToLower())
			{
				// Karachi 
				case "india":
				case "pakistan":
				case "bangladesh":
				case "nepal":
				case "afghanistan":
					calculationMethod = 13;
					break;
				//	North America (ISNA)
				case "united states":
				case "usa":
				case "canada":
					calculationMethod = 5;
					break;
				// tehran 
				case "iran":
					calculationMethod = 4;
					break;
				// umm al-qura
				case "saudi arabia":
				case "bahrain":
					calculationMethod = 12;
					break;
				// singapore
				case "singapore":
					calculationMethod = 7;
					break;
				// dubai
				case "united arab emirates":
					calculationMethod = 11;
					break;
				// malaysia
				case "malaysia":
					calculationMethod = 6;
					break;
				// turkey 
				case "turkey":
					calculationMethod = 1;
					break;
				// Indonesia kemenag 
				case "indonesia":
					calculationMethod = 10;
					break;
				// Egypt 
				case "egypt":
				case "syria":
				case "lebanon":
					calculationMethod = 3;
					break;
				//France 
				case "france":

					calculationMethod = 14;
					break;
			}

			return calculationMethod;
		}
	}
}
