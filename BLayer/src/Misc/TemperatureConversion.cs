/*
 * Converts between Celsius and Fahrenheit in two ways: absolute readings use the 32-degree offset,
 * while magnitudes such as temperature differences use only the scale factor. All four methods
 * round their result to two decimals with Math.Round's default to-even midpoint rule.
 */
using System;
using System.Xml.Serialization;

namespace BLayer.Misc
{
    public class TemperatureConversion
    {
        #region Convert Celcius to Farenheight
        public static double ToFarenheight(double Celcius)
        {
            // Example: 25 * 1.8 + 32 = 77.
            double F = Celcius * 1.8000 + 32;
            return Math.Round(F, 2);
        }
        #endregion

        #region Convert Farenheight to Celcius
        public static double ToCelcius(double F)
        {
            // 212 F gives (212 - 32) * 0.5555555555555556 = 100 C.
            double C = ((F - 32) * 0.5555555555555556);
            return Math.Round(C, 2);
        }

        #endregion

        #region Convert Celcius magnitude to Farenheight

        public static double ToFarenheightMagnitude(double Celcius)
        {
            // With no offset, a 10 degree Celsius span becomes an 18 degree Fahrenheit span.
            double F = Celcius * 1.8000;
            return Math.Round(F, 2);
        }       

        #endregion

        #region Convert Farenheight magnitude to Celcius

        public static double ToCelciusMagnitude(double F)
        {
            double C = F * 0.5555555555555556;
            return Math.Round(C, 2);
        }

        #endregion

    }
}
