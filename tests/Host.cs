using System;
using Android.App;
using Android.Content;
using Android.Locations;
using App_Code;
using Plugin.Geolocator;
using Xunit;

// The stand-in's preferences, device and fixes are one shared state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Plays the device and the app's first start for the tests.</summary>
    static class Host
    {
        public static ISharedPreferences Preferences
        {
            get { return Application.Context.GetSharedPreferences("userInfo", FileCreationMode.Private); }
        }

        /// <summary>A fresh install on a device with location off and no cached fix.</summary>
        public static void FirstRun()
        {
            Preferences.Edit().PutBoolean("isFirstRun", true).Commit();
            CrossGeolocator.Current.DevicePosition = null;
            LocationManager.LastKnownFixes.Clear();
            runSettingsInitializer.SetupAppforFirstRun();
        }

        /// <summary>Compares clock hours modulo a day, within the given minutes.</summary>
        public static void SameHour(double expected, double actual, double minutes = 2)
        {
            double gap = Math.Abs(((actual - expected) % 24 + 36) % 24 - 12);
            Assert.True(gap < minutes / 60, "expected " + expected + " h, got " + actual + " h");
        }
    }
}
