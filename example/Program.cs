// Plays the app's screens, which are not part of this code, on the stand-in host:
// dotnet run --project example -- [address] [chapter]
using System;
using System.Collections.Generic;
using System.Threading;
using App_Code;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Services;

// Both arguments are optional, with Karachi as the address and 1 as the chapter; a chapter that is
// not a whole number makes int.Parse throw before anything runs.
string address = args.Length > 0 ? args[0] : "Karachi";
int chapter = args.Length > 1 ? int.Parse(args[1]) : 1;

// The host's part: a device in Toronto, the replacement services, the app's first start.
CrossGeolocator.Current.DevicePosition = new Position { Latitude = 43.65, Longitude = -79.38 };
var services = new ReplacementServices();
// Both variables point at the local replacement and are set before the first-run setup, because
// that setup already looks up the device position.
Environment.SetEnvironmentVariable("GEOCODING_URL", services.Url);
Environment.SetEnvironmentVariable("VENUES_URL", services.Url);
runSettingsInitializer.SetupAppforFirstRun();
// The first-run lookup finishes in the background, so this polls every 50 ms while the Mecca
// default is still stored and gives up after 10 seconds.
for (int waited = 0; StoreRetrieveSettingsAssist.getLocation() == "Mecca,Saudi Arabia" && waited < 10000; waited += 50)
    Thread.Sleep(50);

Show();
// The list holds the place label, latitude and longitude as strings, so the coordinates are parsed
// back to numbers.
List<string> place = helperMethods.getLocationInformation();
double lat = double.Parse(place[1]), lng = double.Parse(place[2]);
List<double> arrow = qiblaCalculator.circlePoints(lat, lng);
Console.WriteLine($"Qibla: {qiblaCalculator.qiblaAngle(lat, lng):F1}° (arrow {arrow[0]:F3}, {arrow[1]:F3})");
Console.WriteLine("Hijri date: " + hijriConverter.specialHijriDate(DateTime.Today));

// An address that no place matches gives false and leaves the stored location as it was.
Console.WriteLine($"\nSet location to \"{address}\": {await helperMethods.tryUpdatetoCustomLocation(address)}");
Show();
place = helperMethods.getLocationInformation();
var mosques = await myMosqueNearbyProxy.getMosques(place[1], place[2]);
foreach (var venue in mosques.response.venues)
    Console.WriteLine($"Mosque: {venue.name}, {venue.location.address} ({venue.location.distance} m)");
var halal = await myHalalNearbyProxy.getHalal(place[1], place[2]);
foreach (var venue in halal.response.venues)
    Console.WriteLine($"Halal: {venue.name}, {venue.location.address} ({venue.location.distance} m)");

Console.WriteLine($"\nQuran, chapter {chapter}:");
// A chapter whose files are not among the assets throws ArgumentOutOfRangeException, which is
// caught so the run ends with a message.
try
{
    foreach (Verses_fromBooks verse in QuranProxy.getQuranVerses(chapter))
        Console.WriteLine($"{verse.index}. {verse.arabic}\n   {verse.transliteration}\n   {verse.english}");
}
catch (ArgumentOutOfRangeException)
{
    Console.WriteLine("Only chapters 1 and 112 ship with the assets.");
}

static void Show()
{
    Console.WriteLine("Location: " + StoreRetrieveSettingsAssist.getLocation());
    Console.WriteLine($"Method: {StoreRetrieveSettingsAssist.getCM()}; Asr: {StoreRetrieveSettingsAssist.getAJ()}; " +
        $"sect: {StoreRetrieveSettingsAssist.getIS()}; high latitudes: {StoreRetrieveSettingsAssist.getHLC()}; clock: {StoreRetrieveSettingsAssist.getCP()}");
    List<double> times = helperMethods.getPrayerTimes(DateTime.Today);
    // There are six hours, in the order Fajr, sunrise, Dhuhr, Asr, Maghrib, Isha.
    for (int i = 0; i < 6; i++)
        Console.WriteLine($"  {helperMethods.getPrayerNameforNotification(i),-8} {helperMethods.userSpecifiedTimeFormat(times[i], DateTime.Today)}");
    List<string> next = helperMethods.getNextPrayerInfo(DateTime.Today);
    // next[1] is normally an hour written with ToString, and any text that does not parse is
    // printed as it is.
    Console.WriteLine($"Next prayer: {next[0]} at " +
        (double.TryParse(next[1], out double hours) ? helperMethods.userSpecifiedTimeFormat(hours, DateTime.Today) : next[1]));
}
