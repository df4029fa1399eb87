/*
 * Plain data holder for a named place with an address, a distance and the unit that distance is
 * given in; it has no behaviour.
 */
using System;
using Plugin.Geolocator.Abstractions;
using System.Net.Http;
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
    public class tempInfo
    {
        public String mName { get; set; }
        public String mAddress { get; set; }
        public Double mDistance { get; set; }
        public String mUnit { get; set; }
    } 
}
