/*
 * Reads and writes user settings in the private "userInfo" shared-preferences file, which each
 * method opens again on every call. Plain integers are stored under their own keys. The five
 * prayer offsets and the per-prayer notification choices are stored as JSON strings, so writers
 * deserialize them, change one entry and write the whole string back. Getters turn stored integers
 * into booleans or display labels, and each supplies a default when its key is missing. Some pairs
 * read the same key in two forms, such as getCM with getCMIndex and getCP with getCPIndex.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.Content;
using Android.App;
using Newtonsoft.Json;

namespace App_Code
{
    public class StoreRetrieveSettingsAssist
    {
        /// <summary>
        /// Writes one integer setting to the "userInfo" preferences file.
        /// </summary>
        public static void changethisSetting(string settingName, int x)
        {
            // Each call opens the preferences again instead of keeping a cached handle, so the
            // value read always reflects the last commit.
            var prefs = Application.Context.GetSharedPreferences("userInfo", FileCreationMode.Private);
            var prefEditor = prefs.Edit();
            prefEditor.PutInt(settingName, x);
            // Commit writes synchronously before returning, so a read that follows in the same
            // process sees the new value.
            prefEditor.Commit();
        }

        /// <summary>
        /// setting_index must fall within 0..4. Throws if adjustmentInfo was never written, because
        /// the null string can't deserialize into a list.
        /// </summary>
        public static void changePrayerAdjustSettings(int setting_index, int val)
        {
            var prefs = Application.Context.GetSharedPreferences("userInfo", FileCreationMode.Private);
            var prefEditor = prefs.Edit();
            // The whole stored list is read, one slot is replaced and the list is written back.
            // Example: stored [0,0,0,0,0] with setting_index 2 and val 5 becomes [0,0,5,0,0]. An
            // index outside the list throws before anything is written.
            List<int> theAdjustmentsforPrayer = JsonConvert.DeserializeObject<List<int>>(prefs.GetString("adjustmentInfo", null));
            theAdjustmentsforPrayer[setting_index] = val;
            // The editor was created before the read, but it holds only this one PutString, so no
            // other key changes.
            prefEditor.PutString("adjustmentInfo", JsonConvert.SerializeObject(theAdjustmentsforPrayer));
            prefEditor.Commit();

        }

        public static int getAutoLocationSetting()
        {
            var prefs = Application.Context.GetSharedPreferences("userInfo", FileCreationMode.Private);
            // If the key is missing, this reads as turned off, even though first-run setup stores
            // 1.
            return prefs.GetInt("autoLocation", (int)AutoLocationOptions.TurnedOff);
        }
        /// <summary>
        /// Returns the raw stored unit preference, or Metric when the key is missing.
        /// </summary>
        public static int getUP()
        {
            var prefs = Application.Context.GetSharedPreferences("userInfo", FileCreationMode.Private);
            return prefs.GetInt("unitPreference", (int)UnitPreferenceOptions.Metric);
        }
        /// <summary>
        /// The Hijri day offset is stored as a plain integer, and 0 means no shift.
        /// </summary>
        public static int getHA()
        {
            var prefs = Application.Context.GetSharedPreferences("userInfo", FileCreationMode.Private);
            return prefs.GetInt("hijriAdjustment", 0);
        }
        /// <summary>
        /// The default 8 matches first-run setup. getCM shows 8 as Muslim World League through its
        /// fallback.
        /// </summary>
        public static int getCMIndex()
        {
            var prefs = Application.Context.GetSharedPreferences("userInfo", FileCreationMode.Private);
            return prefs.GetInt("calculationMethod", 8);
        }
        public static bool getAdjustPT()
        {
            var prefs = Application.Context.GetSharedPreferences("userInfo", FileCreationMode.Private);
            // Only a stored TurnedOn value yields true. A missing key or any unrecognised integer
            // falls through to false.
            switch (prefs.GetInt("adjustmentRequired",(int)AdjustTimingsOptions.TurnedOff))
            {
                case (int)AdjustTimingsOptions.TurnedOff:
                    return false;
                case (int)AdjustTimingsOptions.TurnedOn:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns null if adjustmentInfo is missing. The calculator then throws when it indexes
        /// the list.
        /// </summary>
        public static List<int> getPrayerTimeAdjustments()
        {
            var prefs = Application.Context.GetSharedPreferences("userInfo", FileCreationMode.Private);
            List<int> theAdjustmentsforPrayer = JsonConvert.DeserializeObject<List<int>>(prefs.GetString("adjustmentInfo", null));
            return theAdjustmentsforPrayer;
        }
        public static string getAJ()
        {
            var prefs = Application.Context.GetSharedPreferences("userInfo", FileCreationMode.Private);
            // Any value other than Standard or Hanafi is reported as Shia.
            int juristicMethod = prefs.GetInt("juristicMethod", (int)AJMethodLetters.Standard);

            if (juristicMethod == (int)AJMethodLetters.Standard)
            {
                return "Standard";
            }
            else if (juristicMethod == (int)AJMethodLetters.Hanafi)
            {
                return "Hanafi";
            }
            else
            {
                return "Shia";
            }
        }
        /// <summary>
        /// i is a PrayerTimes value. Any other value returns None. A missing key in stored JSON
        /// throws KeyNotFoundException.
        /// </summary>
        public static int getNoneOrSilentOrSoundOrAzan(int i)
        {
            var prefs = Application.Context.GetSharedPreferences("userInfo", FileCreationMode.Private);
            // The stored JSON maps keys such as "fajrNotification" to integers. A missing
            // notificationInfo key leaves nothing to deserialize, so the reads below depend on
            // first-run setup having written it.
            Dictionary<string, int> notification_Settings = JsonConvert.DeserializeObject<Dictionary<string, int>>(prefs.GetString("notificationInfo", null));


            // notificationSetting stays empty when i matches none of the five cases, and the empty
            // check below turns that into None.
            var notificationSetting=string.Empty;
            switch (i)
            {
                case (int)PrayerTimes.Fajr:
                    // The integer is turned into a string here and parsed back at the end.
                    // Example: a stored 3 becomes "3" and then 3.
                    notificationSetting = notification_Settings["fajrNotification"].ToString();
                    break;
                case (int)PrayerTimes.Dhuhr:
                    notificationSetting = notification_Settings["dhuhrNotification"].ToString();
                    break;
                case (int)PrayerTimes.Asr:
                    notificationSetting = notification_Settings["asrNotification"].ToString();
                    break;
                case (int)PrayerTimes.Maghrib:
                    notificationSetting = notification_Settings["maghribNotification"].ToString();
                    break;
                case (int)PrayerTimes.Isha:
                    notificationSetting = notification_Settings["ishaNotification"].ToString();
                    break;
                
            }

            // A matched entry always produces a non-empty string, so only an unmatched i reaches
            // this branch.
            if (String.IsNullOrEmpty(notificationSetting))
            {
                return Convert.ToInt32(NotificationOptions.None);
            }
            else
            {
                return Convert.ToInt32(notificationSetting);
            }
        }
        /// <summary>
        /// setting_name must match a key such as "fajrNotification". An unknown name adds a new
        /// entry.
        /// </summary>
        public static void setNoneOrSilentOrSoundOrAzan(string setting_name,int val)
        {
            var prefs = Application.Context.GetSharedPreferences("userInfo", FileCreationMode.Private);
            var prefEditor = prefs.Edit();
            Dictionary<string, int> notification_Settings = JsonConvert.DeserializeObject<Dictionary<string, int>>(prefs.GetString("notificationInfo", null));

            // The indexer overwrites an existing key or adds a new one. The whole dictionary is
            // then serialized back as a single string.
            notification_Settings[setting_name] = val;

            prefEditor.PutString("notificationInfo", JsonConvert.SerializeObject(notification_Settings));
            prefEditor.Commit();
        }
        public static bool getNotficationSettings()
        {
            var prefs = Application.Context.GetSharedPreferences("userInfo", FileCreationMode.Private);
            // This mirrors getAdjustPT. Only TurnedOn gives true, and a missing key reads as None.
            switch (prefs.GetInt("notificationRequired", (int)NotificationOptions.None))
            {
                case (int)NotificationOptions.None:
                    return false;
                case (int)NotificationOptions.TurnedOn:
                    return true;
            }
            return false;
        }

        public static string getCP()
        {
            var prefs = Application.Context.GetSharedPreferences("userInfo", FileCreationMode.Private);
            // The default is 12-hour here and in getCPIndex.
            switch (prefs.GetInt("clockPreference", (int)ClockPreferences.Preferences12Hour))
            {
                case (int)ClockPreferences.Preferences24Hour:
                    return "24 Hour";
                case (int)ClockPreferences.Preferences12Hour:
                    return "12 Hour";
            }
            return "12 Hour";
        }
        public static string getIS()
        {
            var prefs = Application.Context.GetSharedPreferences("userInfo", FileCreationMode.Private);
            // A stored value that matches none of the three sects falls through to "Sunni", which
            // is the same as the default for a missing key.
            switch (prefs.GetInt("islamicSect", (int)ISlamicSect.Sunni))
            {

                case (int)ISlamicSect.Shia:
                    return "Shia"; 
                case (int)ISlamicSect.Sunni:
                    return "Sunni";
                case (int)ISlamicSect.Ahmaddiya:
                    return "Ahmaddiya";
            } 
            return "Sunni";
        }
        public static string getHLC()
        {
            var prefs = Application.Context.GetSharedPreferences("userInfo", FileCreationMode.Private);
            // Unknown stored values show as "None", as does the missing-key default.
            switch (prefs.GetInt("highLatitudeCorrection", (int)HighLatitudeCorrection.None))
            {
                case (int)HighLatitudeCorrection.None:
                    return "None";
                case (int)HighLatitudeCorrection.MiddleOfTheNight:
                    return "Middle of Night";
                case (int)HighLatitudeCorrection.OneSeventhOfTheNight:
                    return "One-Seventh of Night";
                case (int)HighLatitudeCorrection.FollowConstantAngle:
                    return "Angle Based";
            }
            return "None";
        }
        public static int getCPIndex()
        {
            var prefs = Application.Context.GetSharedPreferences("userInfo", FileCreationMode.Private);
            // This is the raw integer that getCP turns into a label, so both read the same key and
            // use the same default.
            return prefs.GetInt("clockPreference", (int)ClockPreferences.Preferences12Hour);
        }
        public static string getLocation()
        {
            // Index 0 of the stored location list is its display name.
            List<string> locationInfo = helperMethods.getLocationInformation();
            // Index 0 is read without checking the list's length, so an empty list throws here.
            return locationInfo[0];
        }
        public static string getCM()
        {
            var prefs = Application.Context.GetSharedPreferences("userInfo", FileCreationMode.Private);
            // The indexes match getFajrAngle and getIshaAngle in prayerTimesCalculator. Example: 5
            // shows the ISNA label, and the calculator uses 15 degrees for both Fajr and Isha.
            // Index 8 has no case of its own. It shares the fallback label with any value outside
            // 0..14.
            switch (prefs.GetInt("calculationMethod", 8))
            {
                case 0:
                    return "Custom Angles(Fajr=16° Isha=15°)";
                case 1:
                    return "Diyanet Isleri Baskanligi";    
                case 2:
                    return "Egyptian General Authority(BIS)";
                case 3:
                    return "Egyptian General Authority of Survey";
                case 4:
                    return "Institute of Geophysics, University of Tehran";
                case 5:
                    return "Islamic Society of North America (ISNA)";
                case 6:
                    return "JAKIM(Jabatan Kemajuan Islam Malaysia)";
                case 7:
                    return "Majlis Ugama Islam Singapura(MUIS)";
                case 9:
                    return "Shia Ithna Ashari,Leva Research Institute,Qum";
                case 10:
                    return "SIHAT/KEMENAG(Kementerian Agama Republik Indonesia)";
                case 11:
                    return "UAE Islamic Affairs/Fixed Isha Angle";
                case 12:
                    return "Umm al-Qura University,Makkah";
                case 13:
                    return "University of Islamic Sciences,Karachi";
                case 14:
                    return "UOIF(France)";
            }
            // Reached for index 8, the first-run default, and for any stored value that no case
            // matches.
            return "Muslim World League";
        }
    }
}
