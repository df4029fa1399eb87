/*
 * Tests the prayer-app helpers through their static entry points: qibla bearings and their compass
 * components, Hijri conversion with a stored day adjustment, per-prayer time adjustments,
 * per-prayer notification choices, and the display names of stored settings. Each test that reads
 * stored settings calls Host.FirstRun first, so it starts from the values the assertions expect.
 * It then writes settings through StoreRetrieveSettingsAssist and checks how the readers respond.
 * All date-based checks share one fixed Gregorian date, so results can be compared across calls.
 */
using System;
using System.Collections.Generic;
using App_Code;
using Xunit;

namespace Tests
{
    public class SettingsQiblaHijriTests
    {
        static readonly DateTime Ramadan20 = new DateTime(2025, 3, 20);

        [Fact]
        public void QiblaPointsToMakkahFromEastAndWest()
        {
            // Great-circle bearings from Karachi and London.
            Assert.Equal(267.74, qiblaCalculator.qiblaAngle(24.8607, 67.0011), 1);
            Assert.Equal(118.99, qiblaCalculator.qiblaAngle(51.5074, -0.1278), 1);
            // circlePoints turns the bearing into a unit vector whose first entry is the sine and
            // second the negated cosine, as the next two assertions check.
            List<double> london = qiblaCalculator.circlePoints(51.5074, -0.1278);
            Assert.Equal(DMath.sin(118.99), london[0], 2);
            Assert.Equal(-DMath.cos(118.99), london[1], 2);
            // West of 140.17 W the short way runs west across the date line.
            Assert.Equal(336.95, qiblaCalculator.qiblaAngle(21.3, -157.8), 1);
            // On Makkah's latitude the bearing snaps to due west from the east, due east from the west.
            Assert.Equal(new List<double> { -1, 0 }, qiblaCalculator.circlePoints(21.4225, 55.0));
            // From 30.0 E, west of Makkah on the same latitude, the bearing snaps to due east, 90.
            Assert.Equal(90.0, qiblaCalculator.qiblaAngle(21.4225, 30.0));
            // Within 0.01 degree of Makkah it is 0, and across the date line the short way is west.
            Assert.Equal(0.0, qiblaCalculator.qiblaAngle(21.4225, 39.83));
            Assert.Equal(270.0, qiblaCalculator.qiblaAngle(21.4225, -150.0));
        }

        [Fact]
        public void HijriDateFollowsTheStoredAdjustment()
        {
            Host.FirstRun();
            Assert.Equal("20-09-1446", hijriConverter.GregoriantoHijri(Ramadan20));
            // A stored adjustment of 10 moves 20-09-1446 to 01-10-1446, so the shift rolls into
            // the next month.
            StoreRetrieveSettingsAssist.changethisSetting("hijriAdjustment", 10);
            Assert.Equal("01-10-1446", hijriConverter.GregoriantoHijri(Ramadan20));
            // The long-form date and the month getter both read the same stored adjustment.
            Assert.Equal("01 Shawwal 1446", hijriConverter.specialHijriDate(Ramadan20));
            Assert.Equal(10, hijriConverter.getHijriMonth(Ramadan20));
        }

        [Fact]
        public void AdjustmentsShiftOnlyTheirPrayerOnceTurnedOn()
        {
            Host.FirstRun();
            List<double> before = helperMethods.getPrayerTimes(Ramadan20);
            StoreRetrieveSettingsAssist.changePrayerAdjustSettings((int)PrayerTimes.Asr, 30);
            // A stored adjustment alone changes nothing until adjustmentRequired is turned on.
            Assert.Equal(before, helperMethods.getPrayerTimes(Ramadan20));

            StoreRetrieveSettingsAssist.changethisSetting("adjustmentRequired", (int)AdjustTimingsOptions.TurnedOn);
            List<double> after = helperMethods.getPrayerTimes(Ramadan20);
            // Prayer times are fractional hours, so a 30-minute adjustment adds 0.5 to index 3.
            Assert.Equal(before[3] + 0.5, after[3], 6);
            // Restoring index 3 and comparing the whole list shows that no other prayer moved.
            after[3] = before[3];
            Assert.Equal(before, after);
        }

        [Fact]
        public void NotificationChoiceIsKeptPerPrayer()
        {
            Host.FirstRun();
            StoreRetrieveSettingsAssist.setNoneOrSilentOrSoundOrAzan("maghribNotification", 1);
            Assert.Equal(1, StoreRetrieveSettingsAssist.getNoneOrSilentOrSoundOrAzan((int)PrayerTimes.Maghrib));
            // Isha keeps the value stored by FirstRun, so setting Maghrib leaves the other prayers
            // alone.
            Assert.Equal(3, StoreRetrieveSettingsAssist.getNoneOrSilentOrSoundOrAzan((int)PrayerTimes.Isha));
            // An index outside the named prayers reads as 0.
            Assert.Equal(0, StoreRetrieveSettingsAssist.getNoneOrSilentOrSoundOrAzan(7));
        }

        [Fact]
        public void DisplayGettersNameTheStoredChoices()
        {
            Host.FirstRun();
            Assert.Equal("Mecca,Saudi Arabia", StoreRetrieveSettingsAssist.getLocation());
            Assert.Equal("Muslim World League", StoreRetrieveSettingsAssist.getCM());
            Assert.Equal("Standard", StoreRetrieveSettingsAssist.getAJ());
            Assert.Equal("Sunni", StoreRetrieveSettingsAssist.getIS());
            Assert.Equal("None", StoreRetrieveSettingsAssist.getHLC());
            Assert.Equal("12 Hour", StoreRetrieveSettingsAssist.getCP());
            // 13.5 hours is shown as 01:30 PM under the starting 12-hour preference.
            Assert.Equal("01:30 PM", helperMethods.userSpecifiedTimeFormat(13.5, Ramadan20));

            // The test expects stored method 13 to be displayed as the Karachi method name.
            StoreRetrieveSettingsAssist.changethisSetting("calculationMethod", 13);
            StoreRetrieveSettingsAssist.changethisSetting("juristicMethod", (int)AJMethodLetters.Hanafi);
            StoreRetrieveSettingsAssist.changethisSetting("islamicSect", (int)ISlamicSect.Shia);
            StoreRetrieveSettingsAssist.changethisSetting("highLatitudeCorrection", (int)HighLatitudeCorrection.OneSeventhOfTheNight);
            StoreRetrieveSettingsAssist.changethisSetting("clockPreference", (int)ClockPreferences.Preferences24Hour);
            Assert.Equal("University of Islamic Sciences,Karachi", StoreRetrieveSettingsAssist.getCM());
            Assert.Equal("Hanafi", StoreRetrieveSettingsAssist.getAJ());
            Assert.Equal("Shia", StoreRetrieveSettingsAssist.getIS());
            Assert.Equal("One-Seventh of Night", StoreRetrieveSettingsAssist.getHLC());
            Assert.Equal("24 Hour", StoreRetrieveSettingsAssist.getCP());
            // The same 13.5 hours is shown as 13:30 once the 24-hour preference is stored.
            Assert.Equal("13:30", helperMethods.userSpecifiedTimeFormat(13.5, Ramadan20));
        }
    }
}
