/*
 * Phase helpers that wrap angles into one turn in degrees or radians, shift positive angles down a
 * turn, invert by half a turn, and convert between dB and absolute values against 1e-12.
 */
using System;

namespace MinPhase.Transforms
{
    public class Phase
    {
        public static double WrapPhaseDegrees(double phase)
        {
            // Values already within -180 to 180 return unchanged, so 180 stays 180. By contrast,
            // 540 loops through 180 to -180, and other inputs land from -180 up to below 180.
            if ((phase >= -180) && (phase <= 180))
            {
                return phase;
            }

            while (phase < -180 || phase >= 180)
            {
                if (phase >= 180)
                {
                    phase = phase - 360;
                }
                if (phase < -180)
                {
                    phase = phase + 360;
                }
            }
            return phase;
        }

        // ==============================================================================================================

        public static double UnWrapPhaseDegrees(double phase)
        {
            // Only one turn is removed: 90 becomes -270, while 0 and negative values are
            // unchanged.
            if (phase > 0)
            {
                phase = phase - 360;
            }
            return phase;
        }

        private double ConvertDBToAbsolute(double db)
        {
            double absolute;
            double pRef = 0.000000000001;
            // There is no zero guard, so 0 dB gives 1e-12.
            absolute = pRef * System.Math.Pow(10, db / 20);

            return absolute;
        }

        // ==============================================================================================================

        private double ConvertAbsoluteToDB(double abs)
        {
            double db;
            double pRef = 0.000000000001;
            // Example: 1e-12 maps to 0 dB and 1 maps to 240 dB.
            db = 20 * System.Math.Log10(abs / pRef);

            return db;
        }

        // ==============================================================================================================

        public static double InvertPhase(double phase)
        {
            // Brings the value into -pi to pi with RotatePhase first.
            while (phase < -Math.PI || phase > Math.PI)
            {
                phase = RotatePhase(phase);
            }

            // Negative angles gain pi and the rest lose pi, so -pi/2 becomes pi/2 and 0 becomes
            // -pi.
            if (phase < 0)
            {
                phase = phase + Math.PI;
            }
            else
            {
                phase = phase - Math.PI;
            }

            return phase;
        }

        // ==============================================================================================================

        public static double RotatePhase(double phase)
        {
            // Works like WrapPhaseDegrees in radians. Example: 4 becomes 4 - 2pi ≈ -2.283.
            if ((phase >= (-Math.PI)) && (phase <= Math.PI))
            {
                return phase;
            }

            while (phase < -Math.PI || phase >= Math.PI)
            {
                if (phase >= Math.PI)
                {
                    phase = phase - 2 * Math.PI;
                }
                if (phase < -Math.PI)
                {
                    phase = phase + 2 * Math.PI;
                }
            }
            return phase;
        }

        // ==============================================================================================================

    }   // End Phase
}
