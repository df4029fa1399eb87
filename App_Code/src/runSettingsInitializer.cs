/*
 * Writes default settings into the private userInfo preferences the first time it runs, then tries
 * to replace the default location with the device's. The isFirstRun flag is read with a default of
 * true and set to false in the same commit as the defaults, so later calls return at once.
 * Defaults are committed before any location work, so a failed or throwing location step still
 * leaves complete settings at the fixed starting location. Being async void, it cannot be awaited
 * by callers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.App;
using Newtonsoft.Json;
using Android.Locations;

namespace App_Code
{
    public class runSettingsInitializer
    {
        public async static void SetupAppforFirstRun()
        {

            ISharedPreferences savePrefs = Application.Context.GetSharedPreferences("userInfo", FileCreationMode.Private);
            ISharedPreferencesEditor localSettings = savePrefs.Edit();
            if (!savePrefs.GetBoolean("isFirstRun", true))
                return;
            
            localSettings.PutBoolean("isFirstRun", false);


            // The review check date is stored as text in day, month and year form, so readers must
            // parse that same format.
            localSettings.PutString("checkforReviewDate", DateTime.Today.AddDays(7).ToString("dd MM yyyy"));
            localSettings.PutInt("hijriAdjustment", 0);
            localSettings.PutInt("appReviewStatus", 0);

            localSettings.PutInt("language", 0);

            // Method 8 maps to a Fajr angle of 20 and an Isha angle of 18 in
            // prayerTimesCalculator.
            localSettings.PutInt("calculationMethod", 8);
            localSettings.PutInt("islamicSect", (int)ISlamicSect.Sunni);

            localSettings.PutInt("juristicMethod", (int)AJMethodLetters.Standard);
            localSettings.PutInt("highLatitudeCorrection", (int)HighLatitudeCorrection.None);
            

            localSettings.PutInt("clockPreference", (int)ClockPreferences.Preferences12Hour);
            localSettings.PutInt("unitPreference", (int)UnitPreferenceOptions.Metric);

            List<int> timeadjustList = new List<int>();
            // Five zeros, matching the five entries that computePrayerTimes reads from
            // PrayerTimesCorrection.
            timeadjustList.AddRange(Enumerable.Repeat(0,5));

            localSettings.PutString("adjustmentInfo", JsonConvert.SerializeObject(timeadjustList));
            localSettings.PutInt("adjustmentRequired", (int)AdjustTimingsOptions.TurnedOff);


            Dictionary<string, int> notification_infoInitial = new Dictionary<string, int>();
            notification_infoInitial["fajrNotification"] = 3;
            notification_infoInitial["dhuhrNotification"] = 3;
            notification_infoInitial["asrNotification"] = 3;
            notification_infoInitial["maghribNotification"] = 3;
            notification_infoInitial["ishaNotification"] = 3;

            localSettings.PutString("notificationInfo", JsonConvert.SerializeObject(notification_infoInitial));
            localSettings.PutInt("notificationRequired", (int)NotificationOptions.TurnedOn);


            localSettings.PutInt("reminderAlsoRequired", 0);
            localSettings.PutInt("reminderMinutes", 0);


            localSettings.PutInt("autoLocation", 1);

            // Location is stored as a JSON list of name, latitude and longitude strings. The
            // starting coordinates equal the qibla target's.
            List<string> initialLocation = new List<string>();
            initialLocation.Add("Mecca,Saudi Arabia");
            initialLocation.Add("21.4225");
            initialLocation.Add("39.8262");
            localSettings.PutString("locationInfo", JsonConvert.SerializeObject(initialLocation));

                localSettings.Commit();

            try
            {
                // If the update reports no location, the best last known fix, if any, is stored
                // under the label Your Location; when there is none the defaults remain.
                bool isLocationSet = await helperMethods.tryUpdateLocation(settingUpdateRequired: true);
                if (!isLocationSet)
                {
                    List<string> lastLocationInfo = new List<string>();
                    Location lastLocation = userLocationManager.getlastKnownLocation();
                    if (lastLocation != null)
                    {
                        lastLocationInfo.Add("Your Location");
                        lastLocationInfo.Add(lastLocation.Latitude.ToString());
                        lastLocationInfo.Add(lastLocation.Longitude.ToString());

                        // The same editor is reused and committed a second time.
                        localSettings.PutString("locationInfo", JsonConvert.SerializeObject(lastLocationInfo));
                        localSettings.Commit();
                    }
                }
            }
            catch(Exception)
            {
                // Any exception from the location step shows the internet error and leaves the
                // committed defaults in place.
                helperMethods.ShowErrorInternet();
            }
        }
    }
}
