using System;

namespace MinPhase.Transforms
{
    internal class Experimental
    {
        /// <summary>
        /// With 440 and 880 the ratio is 2, so this always returns 1 octave.
        /// </summary>
        public static double FreqDiff()
        {
            double F1 = 440;
            double F2 = 880;
            double ratio = F2 / F1;
            double numberOctaves = Math.Log(ratio, 2);
            return numberOctaves;
        }

        /// <summary>
        /// Inserts nine linearly interpolated points between each pair, giving (n - 1) * 10 + 1
        /// points; for n = 3 that is 21.
        /// </summary>
        public static Tuple<double[], double[]> CalculateExtendedArrays(double[] frequency, double[] magnitude)
        {
            int arraySize = frequency.Length;

            double[] extendedFreq = new double[(arraySize - 1) * 10 + 1];
            double[] extendedMag = new double[(arraySize - 1) * 10 + 1];

            for (int i = 0; i < arraySize - 1; i++)
            {
                double increment = (frequency[i + 1] - frequency[i]) / 10;
                // k runs to 10 inclusive, so each segment's last point is rewritten as the next
                // segment's first with the same value.
                for (int k = 0; k <= 10; k++)
                {
                    double F = frequency[i] + increment * k;
                    double MagF = magnitude[i] + (magnitude[i + 1] - magnitude[i]) * k / 10;
                    extendedFreq[i * 10 + k] = F;
                    extendedMag[i * 10 + k] = MagF;
                }
            }

            return new Tuple<double[], double[]>(extendedFreq, extendedMag);
        }

        // ========================================================

        public static double WeightingFunction(double freq, double wc)
        {
            double Wf;

            double w = 2 * Math.PI * freq;
            // Grows without bound as freq approaches 0 and tends to 1 at high frequency; freq = 0
            // gives infinity.
            Wf = 1 / Math.Tanh(w / (2 * wc));

            return Wf;
        }

        public static double MinimumPhaseBelowFc(double freq, double wc, double[] extendedFrequency, double[] extendedMagnitude)
        {
            // Frequency data going in are in Hz. Convert to radians.

            double w = 2 * Math.PI * freq;
            double phaseBelowFc = 0;

            for (int k = 0; k < extendedFrequency.Length - 1; k++)
            {
                // Compares the angular frequency with wc and skips points within 0.1 percent of
                // it, avoiding the singular region around the centre frequency.
                if ((2 * Math.PI * extendedFrequency[k] / wc) <= 0.999)
                {
                    double deltaFreq = extendedFrequency[k + 1] - extendedFrequency[k];
                    double deltaMagnitude = extendedMagnitude[k + 1] - extendedMagnitude[k];
                    double deltaAmplitude = Math.Pow(10, deltaMagnitude / 20) - 1;
                    // A step with no magnitude change adds no phase; its term would divide by zero.
                    if (deltaAmplitude == 0) continue;

                    double w1 = 2 * Math.PI * extendedFrequency[k];
                    double w2 = 2 * Math.PI * extendedFrequency[k + 1];
                    // This is the middle frequency, to calculate the weighting, to approximate the integral
                    double wMiddle = (w1 + w2) / 2;

                    // The Weighting Function, which takes the frequency in Hz
                    double weight = WeightingFunction(wMiddle / (2 * Math.PI), wc);

                    // Eq. (8a) Job Oldham:
                    double deltaPhaseBelowFc = (deltaFreq / deltaAmplitude) * Math.Pow(w / wMiddle, 2) * weight;

                    phaseBelowFc = phaseBelowFc + deltaPhaseBelowFc;
                }
            }

            return phaseBelowFc;
        }

        public static double MinimumPhaseAboveFc(double freq, double wc, double[] extendedFrequency, double[] extendedMagnitude)
        {
            // Frequency data going in are in Hz. Convert to radians.

            double w = 2 * Math.PI * freq;
            double phaseAboveFc = 0;


            for (int k = 0; k < extendedFrequency.Length - 1; k++)
            {
                // Mirrors the lower bound: points within 0.1 percent above wc are skipped.
                if ((2 * Math.PI * extendedFrequency[k] / wc) >= 1.001)
                {
                    double deltaFreq = extendedFrequency[k + 1] - extendedFrequency[k];
                    double deltaMagnitude = extendedMagnitude[k + 1] - extendedMagnitude[k];
                    double deltaAmplitude = Math.Pow(10, deltaMagnitude / 20) - 1;
                    if (deltaAmplitude == 0) continue;

                    double w1 = 2 * Math.PI * extendedFrequency[k];
                    double w2 = 2 * Math.PI * extendedFrequency[k + 1];
                    // This is the middle frequency, to calculate the weighting, to approximate the integral
                    double wMiddle = (w1 + w2) / 2;

                    // The Weighting Function, which takes the frequency in Hz
                    double weight = WeightingFunction(wMiddle / (2 * Math.PI), wc);

                    // Eq. (8b) Job Oldham:
                    double deltaPhaseAboveFc = (deltaFreq / deltaAmplitude) * Math.Pow(w / wMiddle, 2) * weight;

                    phaseAboveFc = phaseAboveFc + deltaPhaseAboveFc;
                }
            }

            return phaseAboveFc;
        }

        public static void Curious()
        {
        }

    } // End Experimental
}
