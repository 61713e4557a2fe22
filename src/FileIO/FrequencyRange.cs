using System;

namespace MinPhase.FileIO
{
    /// <summary>
    /// The working frequency grid, log-spaced from 1 Hz to 100 kHz with 2400 points per decade.
    /// </summary>
    static class FrequencyRange
    {
        public static readonly double[] DynamicFreqs = SetFullRange(12001, 1, 100000);

        /// <summary>
        /// Returns points log-spaced frequencies from min to max, both included. Multiplying before
        /// dividing keeps every decade boundary exact, so Array.IndexOf finds 10, 100, 1000 ...
        /// </summary>
        public static double[] SetFullRange(int points, int min, int max)
        {
            double lo = Math.Log10(min);
            double hi = Math.Log10(max);
            double[] frequencies = new double[points];
            for (int i = 0; i < points; i++)
            {
                frequencies[i] = Math.Pow(10, lo + i * (hi - lo) / (points - 1));
            }
            return frequencies;
        }
    }
}
