using System;

namespace MinPhase.FileIO
{
    static class Utils
    {
        /// <summary>
        /// The index of the entry nearest to freq.
        /// </summary>
        public static int FindClosestIndex(double freq, double[] frequencies)
        {
            int closest = 0;
            for (int i = 1; i < frequencies.Length; i++)
            {
                if (Math.Abs(frequencies[i] - freq) < Math.Abs(frequencies[closest] - freq))
                {
                    closest = i;
                }
            }
            return closest;
        }

        /// <summary>
        /// Weighting of Bode's gain-phase integral for an amplitude step at one angular frequency
        /// as seen from another, the lower one first: ln((w2 + w1) / (w2 - w1)), that is
        /// ln coth(|u| / 2) with u = ln(w2 / w1).
        /// </summary>
        public static double WeightingFunctionW(double w1, double w2)
        {
            return Math.Log((w2 + w1) / (w2 - w1));
        }
    }
}
