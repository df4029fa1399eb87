namespace App_Code
{
    /// <summary>
    /// The choices stored as integers in the "userInfo" preferences, and the prayer order used by
    /// the adjustment and notification settings.
    /// </summary>
    public enum AutoLocationOptions
    {
        TurnedOff = 0
    }

    public enum UnitPreferenceOptions
    {
        Metric = 1
    }

    public enum AdjustTimingsOptions
    {
        TurnedOff = 0,
        TurnedOn = 1
    }

    public enum AJMethodLetters
    {
        Standard = 0,
        Hanafi = 1
    }

    public enum PrayerTimes
    {
        Fajr = 0,
        Dhuhr = 1,
        Asr = 2,
        Maghrib = 3,
        Isha = 4
    }

    public enum NotificationOptions
    {
        None = 0,
        TurnedOn = 1
    }

    public enum ClockPreferences
    {
        Preferences24Hour = 0,
        Preferences12Hour = 1
    }

    public enum ISlamicSect
    {
        Shia = 0,
        Sunni = 1,
        Ahmaddiya = 2
    }

    public enum HighLatitudeCorrection
    {
        None = 0,
        MiddleOfTheNight = 1,
        OneSeventhOfTheNight = 2,
        FollowConstantAngle = 3
    }
}
