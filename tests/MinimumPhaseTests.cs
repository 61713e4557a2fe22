using System;
using MinPhase.FileIO;
using MinPhase.Transforms;
using Xunit;

namespace MinPhase.Tests
{
    public class MinimumPhaseTests
    {
        /// <summary>
        /// Amplitude steps in nepers of a first-order high-pass at 100 Hz on the working grid,
        /// whose minimum phase at the corner is +45 degrees.
        /// </summary>
        static double[] HighPassSteps()
        {
            double[] f = FrequencyRange.DynamicFreqs;
            double[] nepers = new double[f.Length];
            for (int i = 0; i < f.Length; i++)
            {
                double x = f[i] / 100;
                nepers[i] = Math.Log(x / Math.Sqrt(1 + x * x));
            }
            double[] deltaA = new double[f.Length];
            for (int i = 0; i < f.Length - 1; i++)
            {
                deltaA[i] = nepers[i + 1] - nepers[i];
            }
            return deltaA;
        }

        static readonly int corner = Array.IndexOf(FrequencyRange.DynamicFreqs, 100.0);

        static double Degrees(double radians)
        {
            return radians * 180 / Math.PI;
        }

        [Fact]
        public void TasksGivesPhaseOfHighPassAtCorner()
        {
            double[] phase = MinimumPhase.Tasks(HighPassSteps(), FrequencyRange.DynamicFreqs.Length);

            Assert.InRange(Degrees(phase[corner]), 43, 47);
            // The decades on either side are computed too: 84 and 0.6 degrees for the full
            // response, less what the grid's ends leave out.
            Assert.InRange(Degrees(phase[Array.IndexOf(FrequencyRange.DynamicFreqs, 10.0)]), 78, 86);
            Assert.InRange(Degrees(phase[Array.IndexOf(FrequencyRange.DynamicFreqs, 10000.0)]), 0.1, 3);
        }

        [Fact]
        public void SlidingWindowGivesPhaseOfSameSignAndSize()
        {
            double[] deltaA = HighPassSteps();

            double whole = Degrees(MinimumPhase.CalculateBySlidingWindow(deltaA, 2400)[corner]);
            double tasks = Degrees(MinimumPhase.SlidingWindowTasks(deltaA, 2400)[corner]);

            Assert.InRange(whole, 35, 47);
            Assert.Equal(whole, tasks, 9);
        }
    }
}
