/*
 * Exercises the app's location handling against the local replacement services. Typed addresses
 * and device positions become a stored place label, coordinates and calculation-method index. The
 * first start chooses between the device position and a last known location. Nearby venues come
 * back sorted by distance, and an unreachable geocoder ends in null plus the connection alert. The
 * constructor points both service variables at the shared listener and resets the app to a fresh
 * first start, so each test begins from the same stored state.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Locations;
using App_Code;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Services;
using Xunit;

namespace Tests
{
    public class LocationTests
    {
        /// <summary>
        /// This is static, so one listener on one free port serves every test of the class, while
        /// the constructor runs again for each test.
        /// </summary>
        static readonly ReplacementServices services = new ReplacementServices();

        public LocationTests()
        {
            Environment.SetEnvironmentVariable("GEOCODING_URL", services.Url);
            Environment.SetEnvironmentVariable("VENUES_URL", services.Url);
            Host.FirstRun();
        }

        [Fact]
        public async Task TypedAddressSetsPlaceAndCountryMethod()
        {
            Assert.True(await helperMethods.tryUpdatetoCustomLocation("karachi, Pakistan"));
            Assert.Equal(new[] { "Karachi City,Pakistan", "24.8607", "67.0011" }, helperMethods.getLocationInformation());
            // The country of the matched place sets method index 13.
            Assert.Equal(13, StoreRetrieveSettingsAssist.getCMIndex());

            // A country with no method of its own keeps the current one.
            StoreRetrieveSettingsAssist.changethisSetting("calculationMethod", 5);
            Assert.True(await helperMethods.tryUpdatetoCustomLocation("London"));
            Assert.Equal("Greater London,United Kingdom", StoreRetrieveSettingsAssist.getLocation());
            Assert.Equal(5, StoreRetrieveSettingsAssist.getCMIndex());

            Assert.True(await helperMethods.tryUpdatetoCustomLocation("Kabul"));
            Assert.Equal("Kabul,Afghanistan", StoreRetrieveSettingsAssist.getLocation());
            Assert.Equal(13, StoreRetrieveSettingsAssist.getCMIndex());

            // An address that no place matches returns false and leaves the stored place
            // unchanged.
            Assert.False(await helperMethods.tryUpdatetoCustomLocation("Atlantis"));
            Assert.Equal("Kabul,Afghanistan", StoreRetrieveSettingsAssist.getLocation());
        }

        [Fact]
        public async Task DevicePositionIsReverseGeocoded()
        {
            CrossGeolocator.Current.DevicePosition = new Position { Latitude = 24.87, Longitude = 67.02 };
            Assert.True(await helperMethods.tryUpdateLocation(true));
            // The stored coordinates are the device's own (24.87, 67.02), not those of the matched
            // place (24.8607, 67.0011).
            Assert.Equal(new[] { "Karachi City,Pakistan", "24.87", "67.02" }, helperMethods.getLocationInformation());
            Assert.Equal(13, StoreRetrieveSettingsAssist.getCMIndex());

            // A place with a country and no level 2 area is labelled by its country.
            StoreRetrieveSettingsAssist.changethisSetting("calculationMethod", 5);
            CrossGeolocator.Current.DevicePosition = new Position { Latitude = 34.55, Longitude = 69.2 };
            Assert.True(await helperMethods.tryUpdateLocation(true));
            Assert.Equal("Afghanistan", StoreRetrieveSettingsAssist.getLocation());
            Assert.Equal(13, StoreRetrieveSettingsAssist.getCMIndex());

            // Mid-ocean, where no place is in range, the position is stored as unknown; with
            // location off nothing is stored.
            CrossGeolocator.Current.DevicePosition = new Position { Latitude = 0, Longitude = -30 };
            Assert.True(await helperMethods.tryUpdateLocation(true));
            Assert.Equal(new[] { "Unknown Location", "0", "-30" }, helperMethods.getLocationInformation());
            CrossGeolocator.Current.DevicePosition = null;
            Assert.False(await helperMethods.tryUpdateLocation(true));
            Assert.Equal("Unknown Location", StoreRetrieveSettingsAssist.getLocation());
        }

        [Fact]
        public void FirstRunTakesTheDevicePlaceElseTheBestLastFix()
        {
            Host.Preferences.Edit().PutBoolean("isFirstRun", true).Commit();
            CrossGeolocator.Current.DevicePosition = new Position { Latitude = 43.7, Longitude = -79.4 };
            runSettingsInitializer.SetupAppforFirstRun();
            // The first start resolves the device position in the background, so this polls every
            // 50 ms for up to 10 seconds while the Mecca default is still stored.
            for (int waited = 0; StoreRetrieveSettingsAssist.getLocation().StartsWith("Mecca") && waited < 10000; waited += 50)
                Thread.Sleep(50);
            Assert.Equal(new[] { "Toronto,Canada", "43.7", "-79.4" }, helperMethods.getLocationInformation());
            Assert.Equal(5, StoreRetrieveSettingsAssist.getCMIndex());

            Host.FirstRun();
            LocationManager.LastKnownFixes["network"] = new Location { Latitude = 24.9, Longitude = 67.1, Accuracy = 900 };
            LocationManager.LastKnownFixes["gps"] = new Location { Latitude = 24.86, Longitude = 67.01, Accuracy = 20 };
            // Host.FirstRun already ran the setup once with no last known locations, so the flag
            // is set again for this setup to run as a first start with both of them.
            Host.Preferences.Edit().PutBoolean("isFirstRun", true).Commit();
            runSettingsInitializer.SetupAppforFirstRun();
            // With location off, the gps entry is stored, which is the one with the smaller
            // accuracy value (20 against 900), and it is stored at once, so no waiting is needed.
            Assert.Equal(new[] { "Your Location", "24.86", "67.01" }, helperMethods.getLocationInformation());
        }

        [Fact]
        public async Task NearbyPlacesAreTheirCategoryWithinTheRadius()
        {
            // Haversine distances from Karachi's centre.
            var mosques = (await myMosqueNearbyProxy.getMosques("24.8607", "67.0011")).response.venues;
            Assert.Equal(new[] { "Memon Masjid", "Masjid-e-Tooba", "Grand Jamia Mosque" }, mosques.Select(v => v.name));
            // Distances are rounded to whole metres and the list runs nearest first.
            Assert.Equal(new[] { 1057, 7932, 35035 }, mosques.Select(v => v.location.distance));

            RootObject_HalalNearby halal = await myHalalNearbyProxy.getHalal("24.8607", "67.0011");
            Assert.Equal(200, halal.meta.code);
            Assert.Equal(new[] { "Student Biryani", "Kolachi" }, halal.response.venues.Select(v => v.name));
            Assert.Equal(new[] { 2796, 10686 }, halal.response.venues.Select(v => v.location.distance));
            Assert.Equal("Saddar, Karachi", halal.response.venues[0].location.address);
        }

        [Fact]
        public async Task UnreachableGeocoderShowsTheConnectionAlert()
        {
            // A listener is started only to get a free loopback port and is stopped at once, so
            // the geocoder address points at a port where nothing listens.
            var closed = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            closed.Start();
            Environment.SetEnvironmentVariable("GEOCODING_URL", "http://127.0.0.1:" + ((System.Net.IPEndPoint)closed.LocalEndpoint).Port);
            closed.Stop();
            TextWriter console = Console.Out;
            var shown = new StringWriter();
            // The alert dialog writes to standard output, so the output is captured here and
            // restored in finally even when the assertion fails.
            Console.SetOut(shown);
            try
            {
                Assert.Null(await myCoordinatesProxy.getmyCoordinates("Karachi"));
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("No Internet Connection", shown.ToString());
        }
    }
}
