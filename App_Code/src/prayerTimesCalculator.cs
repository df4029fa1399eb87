/*
 * Computes daily prayer times in decimal hours for a date and position from the sun's position,
 * using settings held in the class's properties. computePrayerTimes stores the date and
 * coordinates, derives the Julian date and shifts it by longitude. It then fills eqt and decl
 * through sunPosition, and every later step reads those fields, so that order must hold. Each time
 * is Dhuhr plus or minus an hour angle from timedifference, with the sect, juristic method and
 * calculation method choosing the angles. The high-latitude mode can replace Fajr and Isha.
 * islamicSect, juristicMethod, calculationMethod, highLatitudeCorrection and PrayerTimesCorrection
 * must be set before the call.
 */
using System;
using System.Collections.Generic;

namespace App_Code
{
    public class prayerTimesCalculator
    {
        public int year { get; set; }
        public int month { get; set; }
        public int day { get; set; }
        public double julianDate { get; set; }
        public double eqt { get; set; }
        public double decl { get; set; }
        public double lat { get; set; }
        public double lng { get; set; }
        public int islamicSect { get; set; }
        public int highLatitudeCorrection { get; set; }
        public int juristicMethod { get; set; }
        public int calculationMethod { get; set; }
        public List<int> PrayerTimesCorrection { get; set; }
        /// <summary>
        /// Gives the Julian day at 0h of the date. January and February count as months 13 and 14
        /// of the prior year, and B applies the Gregorian correction. For 2000-01-01 the inputs
        /// become y=1999, m=13, so A=19 and B=-13. That gives 2452653 + 428 + 1 - 13 - 1524.5 =
        /// 2451544.5.
        /// </summary>
        public double julian(int y, int m, int d)
        {
            if (m <= 2)
            {
                y -= 1;
                m += 12;
            }
            double A = Math.Floor((double)y / 100);
            double B = 2 - A + Math.Floor(A / 4);
            return Math.Floor(365.25 * (y + 4716)) + Math.Floor(30.6001 * (m + 1)) + d + B - 1524.5;
        }
        /// <summary>
        /// Sets eqt, the equation of time in hours, and decl, the sun's declination, from
        /// julianDate. D counts days from 2451545.0; g and q are the sun's mean anomaly and mean
        /// longitude, L its ecliptic longitude and e the obliquity. Right ascension is divided by
        /// 15 to turn degrees into hours.
        /// </summary>
        public void sunPosition()
        {
            double D = julianDate - 2451545.0;
            double g = DMath.fixAngle(357.529 + 0.98560028 * D);
            double q = DMath.fixAngle(280.459 + 0.98564736 * D);
            double L = DMath.fixAngle(q + 1.915 * DMath.sin(g) + 0.020 * DMath.sin(2 * g));

            double e = 23.439 - 0.00000036 * D;
            double RA = DMath.arctan2(DMath.cos(e) * DMath.sin(L), DMath.cos(L)) / 15;
            eqt = q / 15 - DMath.fixHour(RA);

            decl = DMath.arcsin(DMath.sin(e) * DMath.sin(L));
        }
        public void getModifiedJulianDate()
        {
            // Subtracts one hour of time per 15 degrees of longitude, expressed in days: at lng 90
            // this is 0.25 day.
            julianDate -= lng /360;
        }
        public List<double> computePrayerTimes(int _y, int _m, int _d, double _latitude, double _longitude)
        {
            year = _y; month = _m; day = _d;
            lat = _latitude; lng = _longitude;
            julianDate = julian(year, month, day);
            getModifiedJulianDate();
            sunPosition();

            List<double> to_return = new List<double>();

            // Sunrise and sunset are where the sun is 0.833 degrees below the horizon. Fajr lies
            // before Dhuhr and Asr after it by their own hour angles.
            double Dhuhr = specialcomputeDhuhr();
            double Sunrise = Dhuhr - timedifference(0.833);
            double Sunset = Dhuhr + timedifference(0.833);
            double Fajr = Dhuhr - specialcomputeFajr();
            double Asr = Dhuhr + specialcomputeAsr();
            // Maghrib is computed before Isha because methods 11 and 12 set Isha from Maghrib, and
            // Midnight needs Fajr, Sunrise and Sunset first.
            double Maghrib = specialcomputeMaghrib(Dhuhr, Sunset);
            double Isha = specialcomputeIsha(Dhuhr, Maghrib);
            double Midnight = specialcomputeMidnight(Fajr, Sunrise, Sunset);

            // NaN values are replaced only when a correction mode is active, and the replaced
            // Sunrise and Maghrib are also what gets returned. Midnight is used only by the
            // correction and is not part of the result.
            if (!highLatitudeCorrection.Equals((int)HighLatitudeCorrection.None))
            {
                if(Double.IsNaN(Sunset))
                {
                    Sunset = 12.0;
                }
                if(Double.IsNaN(Midnight))
                {
                    Midnight = 0.0;
                }
                if(Double.IsNaN(Sunrise))
                {
                    Sunrise = 0.0;
                }
                if(Double.IsNaN(Maghrib))
                {
                    Maghrib = 0.0;
                }
                List<double> correctedTimes = correctforHighLatitude(Sunset, Midnight, Sunrise, Fajr, Isha);
                Fajr = correctedTimes[0];
                Isha = correctedTimes[1];
            }
        
            // Six values come back: Fajr, Sunrise, Dhuhr, Asr, Maghrib and Isha. Corrections are
            // in minutes, so PrayerTimesCorrection needs at least five entries, and a value of 30
            // adds 0.5 hours. Sunrise gets neither finalAdjust nor a correction.
            to_return.Add(finalAdjust(Fajr)+PrayerTimesCorrection[0] / 60.0);
            to_return.Add(Sunrise);
            to_return.Add(finalAdjust(Dhuhr) + PrayerTimesCorrection[1] / 60.0);
            to_return.Add(finalAdjust(Asr) + PrayerTimesCorrection[2] / 60.0);
            to_return.Add(finalAdjust(Maghrib) + PrayerTimesCorrection[3] / 60.0);
            to_return.Add(finalAdjust(Isha) + PrayerTimesCorrection[4] / 60.0);

            return to_return;
        }
        /// <summary>
        /// NaN passes through. A negative time gains 24 once, so -1.5 becomes 22.5; any other time
        /// wraps with mod 24, so 26.14 becomes 2.14.
        /// </summary>
        double finalAdjust(double prayerT) 
        {
            if(Double.IsNaN(prayerT))
            {
                return prayerT;
            }
            if(prayerT<0)
            {
                return prayerT + 24;
            }
            return prayerT % 24;
        }
        /// <summary>
        /// Returns Fajr then Isha. Middle of the night uses midnight, one seventh splits the night
        /// into sevenths, the constant angle uses the Isha angle divided by 60 as a fraction of the
        /// night, and None or any other value keeps the given times.
        /// </summary>
        List<double> correctforHighLatitude(double sunset, double midnight, double sunrise, double fajr, double isha)
        {
            List<double> to_return_list = new List<double>();
            // With sunset 21 and sunrise 3 the night is 6 hours. One seventh gives Fajr 26.14 and
            // Isha 21.86. The constant angle with an 18 degree Isha angle (fraction 0.3) gives
            // Fajr 25.2 and Isha 22.8. finalAdjust later wraps values above 24.
            switch (highLatitudeCorrection)
            {
                case (int)HighLatitudeCorrection.MiddleOfTheNight:
                    to_return_list.Add(midnight);
                    // Isha is set 0.25 hours, 15 minutes, before midnight.
                    to_return_list.Add(midnight-0.25);
                    break;

                case (int)HighLatitudeCorrection.OneSeventhOfTheNight:
                    double nightSeventh = (1.0 / 7.0) * ((24 - sunset) + sunrise);
                    to_return_list.Add(sunset + 6 * nightSeventh);
                    to_return_list.Add(sunset + 1 * nightSeventh);
                    break;

                case (int)HighLatitudeCorrection.FollowConstantAngle:
                    double nightFraction = getIshaAngle() / 60;
                    double night = 24 - sunset + sunrise;
                    to_return_list.Add(sunset + ((1 - nightFraction) * night));
                    to_return_list.Add(sunset + (night * nightFraction));
                    break;

                case (int)HighLatitudeCorrection.None:
                default:
                    to_return_list.Add(fajr);
                    to_return_list.Add(isha);
                    break;
            }
            return to_return_list;
        }
        /// <summary>
        /// Shia measures the night to Fajr, and other sects measure it to sunrise. The mod 24
        /// keeps a result past midnight in the 0..24 range.
        /// </summary>
        double specialcomputeMidnight(double fajr, double sunrise, double sunset)
        {
            // With sunset 18 and sunrise 6 the other-sect result is (18 + 6) % 24 = 0. With Fajr
            // 5, Shia gives (18 + 5.5) % 24 = 23.5.
            if (islamicSect.Equals((int)ISlamicSect.Shia))
            {
                return (sunset + (24 + fajr - sunset) / 2) %24;
            }
            return (sunset + (24 + sunrise - sunset) / 2) % 24;

        }
        /// <summary>
        /// Shia places Maghrib when the sun is 4 degrees below the horizon. Other sects use
        /// sunset.
        /// </summary>
        double specialcomputeMaghrib(double dhuhr, double sunset)
        {
            if(islamicSect.Equals((int)ISlamicSect.Shia))
            {
                return dhuhr + timedifference(4);
            }
            return sunset;
        }
        double specialcomputeDhuhr()
        {
            // Uses the device's UTC offset at noon on the requested date, not the offset at the
            // requested place. Results for another zone follow the device.
            double timezone = TimeZoneInfo.Local.GetUtcOffset(new DateTime(year, month, day, 12, 0, 0)).TotalHours;
            // Solar noon in local clock hours: 12 plus the zone offset, minus one hour per 15
            // degrees of east longitude, minus the equation of time. At longitude 39.8262 with
            // offset 3 this is 12.345 - eqt.
            double Dhuhr = 12 + timezone - lng / 15 - eqt;
            if (islamicSect.Equals((int)ISlamicSect.Ahmaddiya))
            {
                // Ahmaddiya adds 0.0180556 hours, which is 65 seconds.
                return Dhuhr + 0.018055555555555554;
            }
            return Dhuhr;
        }
        /// <summary>
        /// Asr half-arc from the shadow-length factor. Hanafi gives 2, Standard gives 1, and any
        /// other method gives 4/7.
        /// </summary>
        double specialcomputeAsr()
        {
            double lat2;
            // The latitude is clamped to plus or minus 60, as in timedifference.
            if (lat > 60)
            {
                lat2 = 60;
            }
            else if (lat < -60)
            {
                lat2 = -60;
            }
            else
            {
                lat2 = lat;
            }
            double juristicFactor;
            if (juristicMethod.Equals((int)AJMethodLetters.Hanafi))
            {
                juristicFactor = 2.0;
            }
            else if (juristicMethod.Equals((int)AJMethodLetters.Standard))
            {
                juristicFactor = 1.0;
            }
            else
            {
                juristicFactor = 0.5714285714285714;
            }

            // The Asr altitude is arccot of the shadow factor plus tan of the latitude-declination
            // gap. It is negated so that timedifference's -sin term turns it into a height above
            // the horizon. With factor 1 and latitude equal to decl, arccot(1) = 45 and t = -45.
            double t = -DMath.arccot(juristicFactor + DMath.tan(Math.Abs(lat2 - decl)));
            return timedifference(t);
        }
        /// <summary>
        /// Hour angle in hours between Dhuhr and the moment the sun is the given angle below the
        /// horizon; a negative angle means above it. It uses cos H = (-sin a - sin decl sin lat) /
        /// (cos decl cos lat), and the arccos result is divided by 15 to give hours.
        /// </summary>
        double timedifference(double angle)
        {
            // A latitude of 70 is computed as 60, and -70 as -60.
            double la = lat;
            if (lat > 60)
            {
                la = 60;
            }
            else if (lat < -60)
            {
                la = -60;
            }
            double return_val = -DMath.sin(angle) - DMath.sin(decl) * DMath.sin(la);
            return_val /= (DMath.cos(decl) * DMath.cos(la));
            double M = DMath.arccos(return_val)/15;

            if (angle > 90)
            {
                return -M;
            }
            return M;
        }
        /// <summary>
        /// Methods 11 and 12 set Isha a fixed time after Maghrib, with 12 using 2 hours in Ramadan
        /// and 1.5 otherwise. Other methods measure the Isha angle from Dhuhr.
        /// </summary>
        double specialcomputeIsha(double dhuhr, double maghrib)
        {
            if(calculationMethod.Equals(12))
            {
                if (thisisRamadaan())
                {
                    return maghrib + 2;
                }
                return maghrib + 1.50;
            }
            else if(calculationMethod.Equals(11))
            {
                return maghrib + 1.50;
            }
            // Isha lies after Dhuhr by the hour angle of the method's Isha angle, for example 18
            // degrees for method 2.
            return dhuhr+ timedifference(getIshaAngle());
        }
        double getIshaAngle()
        {
            // Methods without a case, such as 7, 11 and 12, get 17. specialcomputeIsha ignores
            // this value for 11 and 12, but the constant-angle high-latitude mode still uses it.
            switch(calculationMethod)
            {
                case 0:
                    return 15;
                case 1:
                    return 17;
                case 2:
                    return 18;
                case 3:
                    return 17.5;
                case 4:
                    return 14;
                case 5:
                    return 15;
                case 6:
                    return 18;
                case 8:
                    return 18;
                case 9:
                    return 14;
                case 10:
                    return 18;
                case 13:
                    return 18;
                case 14:
                    return 12;
                default:
                    return 17;
            }
        }
        bool thisisRamadaan()
        {
            // Hijri month 9 is Ramadan; the date comes from the year, month and day that
            // computePrayerTimes stored.
            if(hijriConverter.getHijriMonth(new DateTime(this.year, this.month, this.day)) == 9)
            {
                return true;
            }
            return false;
        }
        double specialcomputeFajr() {
            return timedifference(getFajrAngle());
        }
        double getFajrAngle()
        {
            // Method 7 and any unlisted value fall to the default of 18. The first-run default,
            // method 8, uses 20 here and 18 for Isha.
            switch (calculationMethod)
            {
                case 0:
                    return 16;
                case 1:
                    return 18;
                case 2:
                    return 20;
                case 3:
                    return 19.5;
                case 4:
                    return 17.7;
                case 5:
                    return 15;
                case 6:
                    return 20;
                case 8:
                    return 20;
                case 9:
                    return 16;
                case 10:
                    return 20;
                case 11:
                    return 19.5;
                case 12:
                    return 18.5;
                case 13:
                    return 18;
                case 14:
                    return 12;
                default:
                    return 18;
            }
        }
    }
}
