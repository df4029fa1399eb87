/*
 * Checks prayer times against reference hours. The first-run defaults are compared with Makkah
 * times computed in UTC and shifted by the device's offset for each date. The next-prayer lookup
 * is checked for past and future days. The calculator's juristic, Isha-interval and high-latitude
 * options are tested through Compute, with zero per-prayer adjustments. Host.SameHour compares
 * clock hours modulo a day, so times that wrap past midnight still match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App_Code;
using Xunit;

namespace Tests
{
    public class PrayerTimesTests
    {
        static readonly DateTime Ramadan20 = new DateTime(2025, 3, 20);
        // Makkah on 20 March 2025 in UTC hours, from NOAA's solar formulas: Fajr at 20°, sunrise,
        // noon, Asr at shadow factor 1, sunset, Isha at 18°.
        static readonly double[] MakkahUtc = { 2.0358, 3.4121, 9.4681, 12.8809, 15.5294, 16.7627 };
        const double MakkahHanafiAsrUtc = 13.8370;
        const double MakkahDecemberNoonUtc = 9.3057;

        /// <summary>
        /// This is the local UTC offset at noon on the reference date, added to the UTC references
        /// because the app returns local clock hours.
        /// </summary>
        static double Zone
        {
            get { return TimeZoneInfo.Local.GetUtcOffset(Ramadan20.AddHours(12)).TotalHours; }
        }

        /// <summary>
        /// Returns six hours in the order Fajr, sunrise, Dhuhr, Asr, Maghrib, Isha.
        /// </summary>
        static List<double> Compute(DateTime day, double lat, double lng, int method = 8, int sect = 1, int juristic = 0, int correction = 0)
        {
            var calculator = new prayerTimesCalculator
            {
                calculationMethod = method, islamicSect = sect, juristicMethod = juristic,
                highLatitudeCorrection = correction, PrayerTimesCorrection = Enumerable.Repeat(0, 5).ToList()
            };
            return calculator.computePrayerTimes(day.Year, day.Month, day.Day, lat, lng);
        }

        [Fact]
        public void FirstRunDefaultsGiveMakkahTimes()
        {
            Host.FirstRun();
            List<double> times = helperMethods.getPrayerTimes(Ramadan20);
            Assert.Equal(6, times.Count);
            for (int i = 0; i < 6; i++)
                Host.SameHour(MakkahUtc[i] + Zone, times[i]);

            // Each date takes the device's offset on that date: Toronto is 4 hours behind UTC on
            // 20 March and 5 on 20 December.
            string zone = Environment.GetEnvironmentVariable("TZ");
            // On Unix, .NET takes the local zone from TZ, and ClearCachedData makes
            // TimeZoneInfo.Local read it again; the old value is restored in finally.
            Environment.SetEnvironmentVariable("TZ", "America/Toronto");
            TimeZoneInfo.ClearCachedData();
            try
            {
                Host.SameHour(MakkahUtc[2] - 4, helperMethods.getPrayerTimes(Ramadan20)[2]);
                Host.SameHour(MakkahDecemberNoonUtc - 5, helperMethods.getPrayerTimes(new DateTime(2025, 12, 20))[2]);
            }
            finally
            {
                Environment.SetEnvironmentVariable("TZ", zone);
                TimeZoneInfo.ClearCachedData();
            }
        }

        [Fact]
        public void NextPrayerIsLastOfAPastDayAndFirstOfAFutureDay()
        {
            Host.FirstRun();
            List<string> past = helperMethods.getNextPrayerInfo(Ramadan20);
            // The reference date is past, so the next prayer is that day's Isha, with its hour
            // given as the string that ToString makes.
            Assert.Equal(new[] { "Isha", helperMethods.getPrayerTimes(Ramadan20)[5].ToString() }, past);

            DateTime future = DateTime.Today.AddDays(40);
            Assert.Equal(new[] { "Fajr", helperMethods.getPrayerTimes(future)[0].ToString() }, helperMethods.getNextPrayerInfo(future));
            Assert.Equal("Fajr", helperMethods.getNextNamazInfo(future)[0]);
        }

        [Fact]
        public void JuristicMethodSetsTheAsrShadowFactor()
        {
            Host.SameHour(MakkahUtc[3] + Zone, Compute(Ramadan20, 21.4225, 39.8262, juristic: 0)[3]);
            Host.SameHour(MakkahHanafiAsrUtc + Zone, Compute(Ramadan20, 21.4225, 39.8262, juristic: 1)[3]);
            Assert.True(Compute(Ramadan20, 21.4225, 39.8262, juristic: 2)[3] < Compute(Ramadan20, 21.4225, 39.8262)[3] - 0.25);
        }

        [Fact]
        public void IshaOfMethods11And12FollowsMaghrib()
        {
            Host.FirstRun();
            DateTime shawwal = new DateTime(2025, 4, 20);
            foreach (var (day, method, hours) in new[] { (Ramadan20, 11, 1.5), (Ramadan20, 12, 2.0), (shawwal, 12, 1.5) })
            {
                List<double> times = Compute(day, 21.4225, 39.8262, method);
                // Isha follows Maghrib within 0.01 minutes: 1.5 h for method 11, and for method
                // 12, 2 h on 20 March 2025 but 1.5 h on 20 April.
                Host.SameHour(times[4] + hours, times[5], 0.01);
            }
        }

        [Fact]
        public void HighLatitudeCorrectionsFillFajrAndIsha()
        {
            // London at midsummer: the sun never reaches 18° or 20° below the horizon.
            DateTime midsummer = new DateTime(2025, 6, 21);
            List<double> none = Compute(midsummer, 51.5074, -0.1278);
            Assert.True(double.IsNaN(none[0]) && double.IsNaN(none[5]));
            Assert.Equal("---", helperMethods.userSpecifiedTimeFormat(none[0], midsummer));

            // Night runs from sunset to sunrise, and the double modulo keeps it between 0 and 24.
            // For example, sunset 20.3 and sunrise 4.7 give (4.7 - 20.3) % 24 = -15.6, and adding
            // 24 gives 8.4 hours.
            double sunrise = none[1], sunset = none[4], night = ((sunrise - sunset) % 24 + 24) % 24;
            List<double> middle = Compute(midsummer, 51.5074, -0.1278, correction: 1);
            Host.SameHour(sunset + night / 2, middle[0], 0.01);
            // Correction 1 puts Fajr at the middle of the night and Isha a quarter hour before it.
            Host.SameHour(sunset + night / 2 - 0.25, middle[5], 0.01);

            List<double> seventh = Compute(midsummer, 51.5074, -0.1278, correction: 2);
            Host.SameHour(sunrise - night / 7, seventh[0], 0.01);
            Host.SameHour(sunset + night / 7, seventh[5], 0.01);

            // Method 8's Isha angle of 18° gives 18/60 of the night.
            List<double> angle = Compute(midsummer, 51.5074, -0.1278, correction: 3);
            // For example, an 8-hour night puts Fajr 2.4 hours before sunrise and Isha 2.4 hours
            // after sunset.
            Host.SameHour(sunrise - 0.3 * night, angle[0], 0.01);
            Host.SameHour(sunset + 0.3 * night, angle[5], 0.01);
            // Sunrise, Dhuhr, Asr and Maghrib are the same with or without the correction.
            Assert.Equal(none.Skip(1).Take(4), angle.Skip(1).Take(4));
        }
    }
}
