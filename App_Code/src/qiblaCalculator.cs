/*
 * Computes the compass bearing from a position to the fixed target at 21.4225, 39.8262 and turns
 * it into a unit vector for drawing. qiblaAngle normalises the longitude and handles positions
 * almost on the target's latitude directly. Otherwise it takes an arctangent of a
 * spherical-triangle expression built from the gap returned by determineLongitudeDifference. It
 * then maps that angle into a 0 to 360 bearing by which side of the target the position lies.
 * circlePoints calls qiblaAngle and converts its degrees into an x, y pair.
 */
using System;
using System.Collections.Generic;

namespace App_Code
{
    public class qiblaCalculator
    {
        //Fetch The Qibla Direction
        public static double qiblaAngle(double my_lat, double my_lng)
        {
            double return_qibla = 0.0;
            double qibla_lat = 21.4225;
            double qibla_lng = 39.8262;
            // A longitude more than 180 degrees west of the target gains 360, so -150 becomes 210
            // and is then treated as east of the target.
            if (my_lng < qibla_lng - 180) my_lng += 360;
            // Within 0.01 degree of the target's latitude, the formula would be near-degenerate,
            // so due west (east of the target), due east (west of it) or 0 is returned directly.
            if (Math.Abs(my_lat - qibla_lat) < 0.01)
            {
                if (my_lng - qibla_lng >= 0.01)
                {
                    return 270.0;
                }
                else if (Math.Abs(my_lng - qibla_lng) < 0.01)
                {
                    return 0.0;
                }
                else
                {
                    return 90.0;
                }

            }
            double longitudeDifference = determineLongitudeDifference(my_lng, qibla_lng);
            // The arctangent of sin(lat)/tan(gap) - cos(lat)tan(targetLat)/sin(gap) gives an angle
            // that the branches below turn into a bearing measured clockwise from north.
            double difference_of_angle_1 = DMath.sin(my_lat) / DMath.tan(longitudeDifference);
            double difference_of_angle_2 = DMath.cos(my_lat) * DMath.tan(qibla_lat) / DMath.sin(longitudeDifference);
            return_qibla = DMath.arctan(difference_of_angle_1 - difference_of_angle_2);

            // East of the target the bearing is 270 minus the angle, and west of it 90 plus the
            // angle. An angle of exactly 0 falls to the last branch.
            if(return_qibla>0 && my_lng>qibla_lng)
            {
                return 270.0-return_qibla;
            }
            else if(return_qibla>0 && my_lng<qibla_lng)
            {
                return 90+return_qibla;
            }
            else if(return_qibla<0 && my_lng<qibla_lng)
            {
                return 90+return_qibla;
            }
            else
            {
                return 270 - return_qibla;
            }
        }

        //find the longitude difference
        static double determineLongitudeDifference(double my_lng, double qibla_lng)
        {
            double longDifference;

            // For a positive longitude the gap is the absolute difference, so 100 gives 60.1738.
            // For a longitude strictly between -140.1738 and 0 it is |lng| + 39.8262, so -74 gives
            // 113.8262. Otherwise it is 360 minus that sum.
            if(my_lng>0)
            {
                if(qibla_lng<my_lng)
                {
                    longDifference = my_lng - qibla_lng;
                }
                else
                {
                    longDifference = qibla_lng - my_lng;
                }
            }
            else
            {
                double oppositeLongitude = Math.Abs(my_lng);
                if(oppositeLongitude>0 && oppositeLongitude<180-qibla_lng)
                {
                    longDifference = oppositeLongitude + qibla_lng;
                }
                else
                {
                    longDifference = 360 - (oppositeLongitude + qibla_lng);
                }
            }
            return longDifference;
        }
        public static List<double> circlePoints(double my_lat, double my_lng)
        {
            List<double> unitVector = new List<double>();
            double x = 0;
            double y = 0;
            double qiblaDegree = qiblaCalculator.qiblaAngle(my_lat,my_lng);
            // Bearings within 0.01 degree of an axis snap to exact axis vectors. Elsewhere x = sin
            // and y = -cos, so 0 degrees gives (0, -1), 90 gives (1, 0) and y grows southward; the
            // list holds x then y.
            if (Math.Abs(qiblaDegree - 90) < 0.01 || Math.Abs(qiblaDegree - 270) < 0.01 || Math.Abs(qiblaDegree - 0) < 0.01 || Math.Abs(qiblaDegree - 180) < 0.01)
            {
                if (Math.Abs(qiblaDegree - 90) < 0.01 || Math.Abs(qiblaDegree - 270) < 0.01)
                {
                    if (Math.Abs(qiblaDegree - 90) < Math.Abs(qiblaDegree - 270))
                    {
                        x = 1;
                        y = 0;
                    }
                    else
                    {
                        x = -1;
                        y = 0;
                    }
                }
                else if (Math.Abs(qiblaDegree - 0) < 0.01 || Math.Abs(qiblaDegree - 180) < 0.01)
                {
                    if (Math.Abs(qiblaDegree - 0) < Math.Abs(qiblaDegree - 180))
                    {
                        x = 0;
                        y = -1;
                    }
                    else
                    {
                        x = 0;
                        y = 1;
                    }
                }
            }
            else
            {
                x = DMath.sin(qiblaDegree);
                y = -DMath.cos(qiblaDegree);

            }
            unitVector.Add(x);
            unitVector.Add(y);
            return unitVector;
        }
    }
}
