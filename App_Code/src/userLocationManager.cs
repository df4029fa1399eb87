/*
 * Provides the device location in two ways. getlastKnownLocation picks the most accurate cached
 * fix among enabled providers, and getAutoLocation asks the geolocator plugin for a fresh
 * position. Both need the current activity from CrossCurrentActivity. holidayInfo is a separate
 * record of three strings: a holiday's name and its Hijri and Gregorian dates.
 */
using System;
using System.Collections.Generic;
using Plugin.Geolocator.Abstractions;
using System.Threading.Tasks;
using System.Net.Http;
using System.IO;
using Newtonsoft.Json;
using Plugin.Geolocator;
using Android.Preferences;
using Android.Views;
using Plugin.CurrentActivity;
using Android.Content;
using Android.App;
using Android.Locations;
using Android.OS;

namespace App_Code
{
    public class holidayInfo
    {
        public String holidayName { get; set; }
        public String holidayHijriDate { get; set; }
        public String holidayEnglishDate { get; set; }
    }
    public class userLocationManager
    {
        public static bool isLocationAccessAllowed()
        {
            if (CrossGeolocator.Current.IsGeolocationEnabled)
                return true;
            return false;
        }
        public static Location getlastKnownLocation()
        {
            var locationManager = CrossCurrentActivity.Current.Activity.GetSystemService(Context.LocationService) as LocationManager;

            // Only enabled providers are asked. A smaller Accuracy value, the estimated radius,
            // wins, and null comes back when no provider has a cached fix.
            IList<string> acceptableLocationProviders = locationManager.GetProviders(true);
            Location bestLocation = null;
            foreach (string provider in acceptableLocationProviders)
            {
                Location providerLocation = locationManager.GetLastKnownLocation(provider);
                if (providerLocation != null)
                {
                    if (bestLocation == null || providerLocation.Accuracy < bestLocation.Accuracy)
                    {
                        bestLocation = providerLocation;
                    }
                }
            }
            return bestLocation;
        }
        public async static Task<Position> getAutoLocation()
        {
            // When geolocation is off, a dialog is shown and null is returned without asking for a
            // position.
            if (!isLocationAccessAllowed())
            {
                AlertDialog.Builder noGPSalertDialog = new AlertDialog.Builder(CrossCurrentActivity.Current.Activity);
                noGPSalertDialog.SetTitle("Location Access Not Allowed");
                noGPSalertDialog.SetMessage("Please Check Location Settings On Your Device");
                noGPSalertDialog.Create().Show();
            }
            else
            {
                try
                {
                    var locator = CrossGeolocator.Current;
                    // Accuracy is set on the shared CrossGeolocator instance, so it persists for
                    // other callers. The request passes a timeout of 10000, and any failure shows
                    // the internet error and yields null.
                    locator.DesiredAccuracy = 700;
                    return await locator.GetPositionAsync(10000);
                }
                catch (System.Exception)
                {
                    helperMethods.ShowErrorInternet();
                }
            }
            return null;
        }
    }
}
