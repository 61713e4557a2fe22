using System.Numerics;

namespace MinPhase.Transforms
{
    /// <summary>
    /// Provides methods for converting absolute values to and from decibels (dB),
    /// relative to a reference value of 1e-12. Values at or below zero return 0.
    /// </summary>
    public class Acoustics
    {

        /// <summary>
        /// Non-positive dB returns 0 rather than the reference level; for example 120 dB gives
        /// 1e-12 * 10^6 = 1e-6.
        /// </summary>
        public static double ConvertDBToAbsolute(double db)
        {
            if (db <= 0)
            {
                return 0;
            }
            double absolute = 0;
            double pRef = 0.000000000001;
            absolute = pRef * System.Math.Pow(10, db / 20);

            return absolute;
        }

        /// <summary>
        /// Non-positive input returns 0 dB instead of minus infinity; for example 1e-6 gives 20 *
        /// log10(1e6) = 120 dB.
        /// </summary>
        public static double ConvertAbsoluteToDB(double abs)
        {
            if (abs <= 0)
            {
                return 0;
            }

            double db = 0;
            double pRef = 0.000000000001;
            db = 20 * System.Math.Log10(abs / pRef);

            return db;
        }

    }   // End Acoustics
}
