/*
 * Trigonometry helpers that take and return degrees by converting through radians, plus wrapping
 * of values into one turn or one day.
 */
using System;

namespace App_Code
{
	public class DMath
	{
		static public double dtr(double d) { return (d) * Math.PI / 180.0; }
		static public double rtd(double r) { return (r) * 180.0 / Math.PI; }
		static public double sin(double d) { return Math.Sin(dtr(d)); }
		static public double cos(double d) { return Math.Cos(dtr(d)); }
		static public double tan(double d) { return Math.Tan(dtr(d)); }

		static public double arcsin(double d) { return rtd(Math.Asin(d)); }
		static public double arccos(double d) { return rtd(Math.Acos(d)); }
		static public double arctan(double d) { return rtd(Math.Atan(d)); }

		static public double arccot(double x) { return rtd(Math.Atan(1.0 / x)); }
		static public double arctan2(double y, double x) { return rtd(Math.Atan2(y, x)); }
		static public double fixAngle(double a) { return fix(a, 360.0); }
		static public double fixHour(double a) { return fix(a, 24.0); }
		/// <summary>
		/// Subtracts whole multiples of b to land in [0, b); fix(-30, 360) gives -30 - 360 * -1 =
		/// 330 and fix(370, 360) gives 10.
		/// </summary>
		static public double fix(double a, double b) { a = a - b * (Math.Floor(a / b)); return (a < 0) ? a + b : a; }
	}
}
