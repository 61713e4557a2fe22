/*
 * Computes a minimum-phase value at points of a frequency grid from per-point amplitude steps in
 * deltaA. Each step is weighted by Utils.WeightingFunctionW against the centre frequency, the
 * steps below and above the centre are summed, and the total is divided by pi.
 * CalculateMinimumPhase uses every grid point, while the sliding-window methods use only a fixed
 * number of neighbours on each side of the centre. Tasks and SlidingWindowTasks cut the decades of
 * FrequencyRange.DynamicFreqs from 1E0 to 1E5 into nine index ranges and run them as parallel
 * tasks. Those tasks write into one shared result array by frequency index, and the methods wait
 * for all of them before returning.
 */
using MinPhase.FileIO;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace MinPhase.Transforms
{
    public class MinimumPhase
    {
        public MinimumPhase()
        {
        }

        // The Minimum Phase at each Fc in the Frequency Array is the sum of the contributions
        // of the data points below Fc and the data points above Fc, divided by pi.

        public static double CalculateMinimumPhase(double[] extendedFrequencies, double[] deltaA, int arrayNumber)
        {
            // Initialize results
            double phaseBelowFc = 0;
            double phaseAboveFc = 0;

            // The value at arrayNumber is the centre frequency. The grid is taken to ascend, so
            // earlier indices count as below the centre and later ones as above.
            double Fc = extendedFrequencies[arrayNumber];
            
            // At the first grid point there is nothing below, so the lower sum is skipped and
            // stays 0.
            if (Fc > extendedFrequencies.First())
            {
                phaseBelowFc = CalculateMinimumPhaseBelowFc(extendedFrequencies, deltaA, arrayNumber);
            }

            // Likewise, at the last grid point the upper sum stays 0.
            if (extendedFrequencies.Last() > Fc)
            {
                phaseAboveFc = CalculateMinimumPhaseAboveFc(extendedFrequencies, deltaA, arrayNumber);
            }

            // Example: a lower sum of 0.5 and an upper sum of 1.0 give 1.5 / pi ≈ 0.477.
            double minPhase = (1.0 / Math.PI) *(phaseBelowFc + phaseAboveFc);

            return minPhase;
        }

        /// <summary>
        /// Adds deltaA[i] times the weighting for every index before arrayNumber. The point's own
        /// angular frequency is passed first and the centre second.
        /// </summary>
        private static double CalculateMinimumPhaseBelowFc(double[] extendedFrequencies, double[] deltaA, int arrayNumber)
        {
            double calculatedDeltaPhase = 0;

            double Fc = extendedFrequencies[arrayNumber];
            double w_Fc = 2 * Math.PI * Fc;
            // Example: arrayNumber 3 adds the terms for indices 0, 1 and 2. arrayNumber 0 adds
            // nothing.
            for (int i = 0; i < arrayNumber; i++)
                {
                double w1 = 2 * Math.PI * extendedFrequencies[i];

                calculatedDeltaPhase = calculatedDeltaPhase + CalculateDelta(deltaA[i], w1, w_Fc);
            }

            return calculatedDeltaPhase;
        }

        /// <summary>
        /// Walks down from the second-to-last index to just above arrayNumber, so the last grid
        /// point never contributes to the upper sum.
        /// </summary>
        private static double CalculateMinimumPhaseAboveFc(double[] extendedFrequencies, double[] deltaA, int arrayNumber)
        {
            double calculatedDeltaPhase = 0;

            double Fc = extendedFrequencies[arrayNumber];
            double w_Fc = 2 * Math.PI * Fc;
            // Example: with 10 points and arrayNumber 6, only indices 8 and 7 are summed.
            for (int i = extendedFrequencies.Length - 2; i > arrayNumber; i--)
                {
                    double w2 = 2 * Math.PI * extendedFrequencies[i];

                    // The centre is passed first here, the reverse of the lower sum, so for
                    // ascending data the weighting always receives the lower angular frequency
                    // first.
                    calculatedDeltaPhase = calculatedDeltaPhase + CalculateDelta(deltaA[i], w_Fc, w2);
            }

            return calculatedDeltaPhase;
        }

        /// <summary>
        /// Scales one amplitude step by the weighting for a pair of angular frequencies. The
        /// full-range sums and both sliding-window methods call it, so they all share the same
        /// per-point term.
        /// </summary>
        private static double CalculateDelta(double deltaA, double w1, double w2)
        {
            double weighting = Utils.WeightingFunctionW(w1, w2);
            double deltaPhase = deltaA * weighting;

            return deltaPhase;
        }

        // =========================================================

        public static double[] Tasks(double[] deltaA, int arraySize)
        {
            // The task library will allow creation of separate tasks to run on the available threads
            // of the specific computer. Running in parallel will increase speed of execution.

            double[] minimumPhaseDecades = new double[arraySize];

            // Calculate the indices of each decade for the number of arrays that are to run in parallel

            // Local variables used to save the frequency index, then the index is used to save the calculated
            // minimum phase.

            int Start0  =   Array.IndexOf(FrequencyRange.DynamicFreqs, 1E-3);
            int End0    =   Array.IndexOf(FrequencyRange.DynamicFreqs, 1E-2);
            int Start1  =   Array.IndexOf(FrequencyRange.DynamicFreqs, 1E-2);
            int End1    =   Array.IndexOf(FrequencyRange.DynamicFreqs, 1E-1);

            int Start    =   Array.IndexOf(FrequencyRange.DynamicFreqs, 1E-1);
            int End      =   Array.IndexOf(FrequencyRange.DynamicFreqs, 1E0);
            // Array.IndexOf compares doubles exactly, so each decade value must appear in
            // DynamicFreqs exactly as written, or the index is -1. Each decade's end index is the
            // next decade's start, and the loops treat it as exclusive, so a boundary point is
            // computed by the higher decade.
            int Start4  =   Array.IndexOf(FrequencyRange.DynamicFreqs, 1E0);
            int End4    =   Array.IndexOf(FrequencyRange.DynamicFreqs, 1E1);
            int Start5  =   Array.IndexOf(FrequencyRange.DynamicFreqs, 1E1);
            int End5    =   Array.IndexOf(FrequencyRange.DynamicFreqs, 1E2);
            int Start6  =   Array.IndexOf(FrequencyRange.DynamicFreqs, 1E2);
            int End6    =   Array.IndexOf(FrequencyRange.DynamicFreqs, 1E3);
            int Start7  =   Array.IndexOf(FrequencyRange.DynamicFreqs, 1E3);
            int End7    =   Array.IndexOf(FrequencyRange.DynamicFreqs, 1E4);
            int Start8  =   Array.IndexOf(FrequencyRange.DynamicFreqs, 1E4);
            int End8    =   Array.IndexOf(FrequencyRange.DynamicFreqs, 1E5);
            int Start9  =   Array.IndexOf(FrequencyRange.DynamicFreqs, 1E5);
            int End9    =   Array.IndexOf(FrequencyRange.DynamicFreqs, 1E6);
            int Start10 =   Array.IndexOf(FrequencyRange.DynamicFreqs, 1E6);
            int End10   =   Array.IndexOf(FrequencyRange.DynamicFreqs, 1E7);

            // decade4:     10^0  -> 10^1     G1 & G4
            // decade5:     10^1  -> 10^2     G2 & G5
            // decade6:     10^2  -> 10^3     G3 & G6
            // decade7-1:   10^3  -> 10^4 (<) G7 & G10
            // decade7-2:   10^3  -> 10^4 (>) G8
            // decade7-3:   10^3  -> 10^4 (>) G9
            // decade8-1:   10^4  -> 10^5 (<) G7 & G10
            // decade8-2:   10^4  -> 10^5 (>) G8
            // decade8-3:   10^4  -> 10^5 (>) G9

            Task[] calculateTask = new Task[9];
            // Local variables are supplied to the lambda functions
            // and are not changing
            calculateTask[0] = new Task(() =>
            {
                // Every task captures the same result array and the same deltaA. Each call reads
                // the whole grid, so one centre costs a pass over every point.
                for (int decadeStart = Start4; decadeStart < End4; decadeStart++)
                {
                    double Result = MinimumPhase.CalculateMinimumPhase(FrequencyRange.DynamicFreqs, deltaA, decadeStart);
                    minimumPhaseDecades[decadeStart] = Result;
                }
                //-----------------------------------------------------------
            });

            calculateTask[1] = new Task(() =>
            {
                for (int decadeStart = Start5; decadeStart < End5; decadeStart++)
                {
                    double Result = MinimumPhase.CalculateMinimumPhase(FrequencyRange.DynamicFreqs, deltaA, decadeStart);
                    minimumPhaseDecades[decadeStart] = Result;
                }
                //-----------------------------------------------------------
            });

            calculateTask[2] = new Task(() =>
            {
                for (int decadeStart = Start6; decadeStart < End6; decadeStart++)
                {
                    double Result = MinimumPhase.CalculateMinimumPhase(FrequencyRange.DynamicFreqs, deltaA, decadeStart);
                    minimumPhaseDecades[decadeStart] = Result;
                }
                //-----------------------------------------------------------
            });

            calculateTask[3] = new Task(() =>
            {
                // The 10^3 to 10^4 decade is split three ways. Example: if it holds 2400 points
                // from index S, the ranges are S to S+800, S+800 to S+1600 and S+1600 to S+2400,
                // each end exclusive.
                for (int decadeStart = Start7; decadeStart < End7 - 1600; decadeStart++)
                    {
                        double Result = MinimumPhase.CalculateMinimumPhase(FrequencyRange.DynamicFreqs, deltaA, decadeStart);
                        minimumPhaseDecades[decadeStart] = Result;
                    }
                        //-----------------------------------------------------------
            });

            calculateTask[4] = new Task(() =>
            {
                for (int decadeStart = Start7+800; decadeStart < End7-800; decadeStart++)
                    {
                        double Result = MinimumPhase.CalculateMinimumPhase(FrequencyRange.DynamicFreqs, deltaA, decadeStart);
                        minimumPhaseDecades[decadeStart] = Result;
                    }
                        //-----------------------------------------------------------
            });

            calculateTask[5] = new Task(() =>
            {
                for (int decadeStart = Start7+1600; decadeStart < End7; decadeStart++)
                    {
                        double Result = MinimumPhase.CalculateMinimumPhase(FrequencyRange.DynamicFreqs, deltaA, decadeStart);
                        minimumPhaseDecades[decadeStart] = Result;
                    }
                        //-----------------------------------------------------------
            });

            calculateTask[6] = new Task(() =>
            {
                // The 10^4 to 10^5 decade uses the same three-way split as the previous decade.
                for (int decadeStart = Start8; decadeStart < End8 - 1600; decadeStart++)
                    {
                        double Result = MinimumPhase.CalculateMinimumPhase(FrequencyRange.DynamicFreqs, deltaA, decadeStart);
                        minimumPhaseDecades[decadeStart] = Result;
                    }
                        //-----------------------------------------------------------
            });

            calculateTask[7] = new Task(() =>
            {
                for (int decadeStart = Start8+800; decadeStart < End8 - 800; decadeStart++)
                    {
                        double Result = MinimumPhase.CalculateMinimumPhase(FrequencyRange.DynamicFreqs, deltaA, decadeStart);
                        minimumPhaseDecades[decadeStart] = Result;
                    }
                        //-----------------------------------------------------------
            });

            calculateTask[8] = new Task(() =>
            {
                for (int decadeStart = Start8+1600; decadeStart < End8; decadeStart++)
                    {
                        double Result = MinimumPhase.CalculateMinimumPhase(FrequencyRange.DynamicFreqs, deltaA, decadeStart);
                        minimumPhaseDecades[decadeStart] = Result;
                    }
                        //-----------------------------------------------------------
            });

            // Start all the tasks.

            for (int tasknum = 0; tasknum < calculateTask.Length; tasknum++)
                {
                    // The tasks were built unstarted with new Task, so none of them runs until
                    // this loop starts it.
                    calculateTask[tasknum].Start();
                }

            // WaitAll blocks until every range is finished, so the array is complete when it is
            // returned. An exception in any task is rethrown here inside an AggregateException.
            Task.WaitAll(calculateTask);

            // Indices outside the nine ranges, including the decades below 1E0 and from 1E5 up,
            // are left at 0. arraySize must reach past the last index of the 10^4 decade.
            return minimumPhaseDecades;
        }

        // =========================================================
        // Sliding window calculations
        // =========================================================

        public static double[] CalculateBySlidingWindow(double[] deltaA, int windowSize)
        {
            // The result covers the whole grid. Centres too close to either end for a full window
            // keep 0.
            double[] minimumPhaseDecades = new double[FrequencyRange.DynamicFreqs.Length];

            // Example: with 100 points and windowSize 10, centres run from 10 to 79. The first
            // reads indices 0 to 9 below, and the last reads 80 to 89 above, so no index leaves
            // the array.
            for (int arrayNumber = windowSize; arrayNumber < FrequencyRange.DynamicFreqs.Length - 2*windowSize; arrayNumber++)
            {
                // Initialize results
                double phaseBelowFc = 0;
                double phaseAboveFc = 0;

                int Fc_i = arrayNumber;
                int start = Fc_i - windowSize;
                int end = Fc_i + 1;
                double Fc = FrequencyRange.DynamicFreqs[arrayNumber];


                // Takes exactly windowSize points directly below the centre, from Fc_i -
                // windowSize through Fc_i - 1.
                for (int i = start; i < start + windowSize; i++)
                {
                    double w_Fc = 2 * Math.PI * Fc;
                    double w = 2 * Math.PI * FrequencyRange.DynamicFreqs[i];

                    phaseBelowFc = phaseBelowFc + CalculateDelta(deltaA[i], w, w_Fc);
                }

                // Starts at Fc_i + 1, so the centre point itself never contributes to either sum.
                for (int i = end; i < end + windowSize; i++)
                {
                    double w_Fc = 2 * Math.PI * Fc;
                    double w = 2 * Math.PI * FrequencyRange.DynamicFreqs[i];

                    phaseAboveFc = phaseAboveFc + CalculateDelta(deltaA[i], w_Fc, w);
                }

                minimumPhaseDecades[Fc_i] = (1.0 / Math.PI) * (phaseBelowFc + phaseAboveFc);
            }
            return minimumPhaseDecades;
        }

        // ========================================================

        public static void SlidingWindowTask(double[] minimumPhaseDecades, double[] deltaA, int indexStart, int indexEnd, int windowSize, bool sizeCheck)
        {
            // Calculate the indices with respect to the windowsize and the index at the start and end
            // of each decade to be calculated.
            int checkedIndexStart = indexStart;
            int checkedIndexEnd = indexEnd;

            // Test if the start causes the calculation to exceed the array left-hand boundary
            if ((indexStart - windowSize) < 0)
            {
                // Example: indexStart 5 with windowSize 10 gives 5 - 10 < 0, so the first centre
                // becomes 15 and its lower window covers indices 5 to 14.
                checkedIndexStart = indexStart + windowSize;
            }

            // Test if the end causes the calculation to exceed the array right-hand boundary
            if (!((indexEnd + windowSize) < deltaA.Length))
            {
                // Example: with 100 entries, indexEnd 95 and windowSize 10, 105 is not below 100,
                // so the end becomes 85 and the last centre, 84, reads indices 85 to 94 above. The
                // bound is taken from deltaA while the frequencies come from DynamicFreqs, so both
                // arrays are expected to share indices.
                checkedIndexEnd = indexEnd - windowSize;
            }

            // Now perform the calculation with the moving window data, Fc is calculated from the data
            // above and below Fc (the data at Fc is omitted).

            for (int i = checkedIndexStart; i < checkedIndexEnd; i++)
            {
                // Initialize results
                double phaseBelowFc = 0;
                double phaseAboveFc = 0;

                int Fc_i = i;
                int start = Fc_i - windowSize;
                int end = Fc_i + 1;
                double Fc = FrequencyRange.DynamicFreqs[i];

                // Uses the same windows as CalculateBySlidingWindow: windowSize points below and
                // windowSize above, with the centre excluded.
                for (int j = start; j < start + windowSize; j++)
                {
                    double w_Fc = 2 * Math.PI * Fc;
                    double w = 2 * Math.PI * FrequencyRange.DynamicFreqs[j];

                    phaseBelowFc = phaseBelowFc + CalculateDelta(deltaA[j], w, w_Fc);
                }

                for (int j = end; j < end + windowSize; j++)
                {
                    double w_Fc = 2 * Math.PI * Fc;
                    double w = 2 * Math.PI * FrequencyRange.DynamicFreqs[j];

                    phaseAboveFc = phaseAboveFc + CalculateDelta(deltaA[j], w_Fc, w);
                }

                // Only slots from the checked start to the checked end are written, which lets
                // several tasks fill one shared array.
                minimumPhaseDecades[Fc_i] = (1.0 / Math.PI) * (phaseBelowFc + phaseAboveFc);
            }
        }

        // ========================================================

        public static double[] SlidingWindowTasks(double[] deltaA, int window)
        {
            // The task library will allow creation of separate tasks to run on the available threads
            // of the specific computer. Running in parallel will increase speed of execution.

            double[] minimumPhaseDecades = new double[deltaA.Length];

            // Calculate the indices of each decade for the number of arrays that are to run in parallel

            // Local variables used to save the frequency index, then the index is used to save the calculated
            // minimum phase.

            int Start0 = Array.IndexOf(FrequencyRange.DynamicFreqs, 1E-3);
            int End0 = Array.IndexOf(FrequencyRange.DynamicFreqs, 1E-2);
            int Start1 = Array.IndexOf(FrequencyRange.DynamicFreqs, 1E-2);
            int End1 = Array.IndexOf(FrequencyRange.DynamicFreqs, 1E-1);

            int Start = Array.IndexOf(FrequencyRange.DynamicFreqs, 1E-1);
            int End = Array.IndexOf(FrequencyRange.DynamicFreqs, 1E0);
            // Trimming inside SlidingWindowTask happens only near the ends of deltaA. Split points
            // between neighbouring ranges therefore keep full windows that read across into the
            // adjacent decade.
            int Start4 = Array.IndexOf(FrequencyRange.DynamicFreqs, 1E0);
            int End4 = Array.IndexOf(FrequencyRange.DynamicFreqs, 1E1);
            int Start5 = Array.IndexOf(FrequencyRange.DynamicFreqs, 1E1);
            int End5 = Array.IndexOf(FrequencyRange.DynamicFreqs, 1E2);
            int Start6 = Array.IndexOf(FrequencyRange.DynamicFreqs, 1E2);
            int End6 = Array.IndexOf(FrequencyRange.DynamicFreqs, 1E3);
            int Start7 = Array.IndexOf(FrequencyRange.DynamicFreqs, 1E3);
            int End7 = Array.IndexOf(FrequencyRange.DynamicFreqs, 1E4);
            int Start8 = Array.IndexOf(FrequencyRange.DynamicFreqs, 1E4);
            int End8 = Array.IndexOf(FrequencyRange.DynamicFreqs, 1E5);
            int Start9 = Array.IndexOf(FrequencyRange.DynamicFreqs, 1E5);
            int End9 = Array.IndexOf(FrequencyRange.DynamicFreqs, 1E6);
            int Start10 = Array.IndexOf(FrequencyRange.DynamicFreqs, 1E6);
            int End10 = Array.IndexOf(FrequencyRange.DynamicFreqs, 1E7);

            // decade4:     10^0  -> 10^1     G1 & G4
            // decade5:     10^1  -> 10^2     G2 & G5
            // decade6:     10^2  -> 10^3     G3 & G6
            // decade7-1:   10^3  -> 10^4 (<) G7 & G10
            // decade7-2:   10^3  -> 10^4 (>) G8
            // decade7-3:   10^3  -> 10^4 (>) G9
            // decade8-1:   10^4  -> 10^5 (<) G7 & G10
            // decade8-2:   10^4  -> 10^5 (>) G8
            // decade8-3:   10^4  -> 10^5 (>) G9

            Task[] calculateTask = new Task[9];
            // Local variables are supplied to the lambda functions
            // and are not changing
            calculateTask[0] = new Task(() =>
            {
                SlidingWindowTask(minimumPhaseDecades, deltaA, Start4, End4, window, true);
            });

            calculateTask[1] = new Task(() =>
            {
                SlidingWindowTask(minimumPhaseDecades, deltaA, Start5, End5, window, true);
            });

            calculateTask[2] = new Task(() =>
            {
                SlidingWindowTask(minimumPhaseDecades, deltaA, Start6, End6, window, false);
            });

            calculateTask[3] = new Task(() =>
            {
                // Same three-way split of the 10^3 to 10^4 decade as in Tasks.
                SlidingWindowTask(minimumPhaseDecades, deltaA, Start7, End7-1600, window, false);
            });

            calculateTask[4] = new Task(() =>
            {
                SlidingWindowTask(minimumPhaseDecades, deltaA, Start7+800, End7-800, window, false);
            });

            calculateTask[5] = new Task(() =>
            {
                SlidingWindowTask(minimumPhaseDecades, deltaA, Start7+1600, End7, window, false);
            });

            calculateTask[6] = new Task(() =>
            {
                SlidingWindowTask(minimumPhaseDecades, deltaA, Start8, End8-1600, window, true);
            });

            calculateTask[7] = new Task(() =>
            {
                SlidingWindowTask(minimumPhaseDecades, deltaA, Start8+800, End8-800, window, true);
            });

            calculateTask[8] = new Task(() =>
            {
                SlidingWindowTask(minimumPhaseDecades, deltaA, Start8+1600, End8, window, true);
            });

            // Start all the tasks.

            for (int tasknum = 0; tasknum < calculateTask.Length; tasknum++)
            {
                // As in Tasks, nothing runs until each task is started here.
                calculateTask[tasknum].Start();
            }

            // Waiting on all nine makes every write visible before the array is returned.
            Task.WaitAll(calculateTask);

            // Centres outside the nine ranges, or trimmed near the array ends, stay 0.
            return minimumPhaseDecades;
        }

    } // End MinimumPhase
}
