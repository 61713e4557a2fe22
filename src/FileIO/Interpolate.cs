using System;
using System.Linq;

namespace MinPhase.FileIO
{
    /// <summary>
    /// Interpolates x,y data sets. The bilinear method is chosen for simplicity
    /// and the complexity of the formula.
    /// </summary>
    public static class Interpolate
    {
        /// <summary>
        ///  Takes an input data set and frequency and interpolates a gain value based on the bilinear method
        /// </summary>
        /// <param name="fileFrequencies"> frequency array from the data, currently uses the first column from a data file</param>
        /// <param name="magData"> array of magnitudes from a measured transfer function, second column from the data file</param>
        /// <param name="phaseData"> array of phases from a measured transfer function, third column from the data file</param>
        /// <param name="frequencies"> user defined frequencies to use for the output arrays</param>
        public static double[,] Execute(double[] fileFrequencies, double[] magData, double[] phaseData, double[] frequencies)
        {
            double[,] measLine = new double[frequencies.Count(), 3];
            double x1, x2, y1, y2, x3, yr1, yr2, yi1, yi2, yri1, yri2, d;
            double[,] rp = new double[frequencies.Count(), 3];
            // l starts at the last index, so the zero-fill loop below leaves the final row
            // untouched.
            int l = frequencies.Count() - 1;
            double maxFreq = frequencies.Max();
            int i = 0;

            /* initialize recording variables at point 0 */
            x1 = fileFrequencies[i];
            // Needs at least two measured points; a file with fewer throws
            // IndexOutOfRangeException here.
            x2 = fileFrequencies[i + 1];
            y1 = magData[i];
            y2 = magData[i + 1];
            yi1 = phaseData[i];
            yi2 = phaseData[i + 1];

            bool eqfreqs = true;
            // SequenceEqual already demands exact equality, so the 1 Hz tolerance test inside can
            // never fail; the copy only runs when both arrays are identical.
            if(fileFrequencies.SequenceEqual(frequencies))
            {
                for (int x = 0; x < fileFrequencies.Count(); ++x )
                {
                    if (Math.Abs(fileFrequencies[x] - frequencies[x]) > 1)
                    {
                        eqfreqs = false;
                        break;
                    }
                    else
                    {
                        measLine[x, 0] = frequencies[x];
                        measLine[x, 1] = magData[x];
                        measLine[x, 2] = phaseData[x];
                    }
                }
            }
            else eqfreqs = false;

            if(eqfreqs)
            {
                return measLine;
            }

            /* Fill in first values of the output arrays with zeroes */
            int k = 0;
            // Pre-seeds every output frequency so rows that the interpolation loop never reaches
            // still carry their frequency with zero level and phase.
            while (k < l)
            {
                x3 = frequencies[k];
                rp[k, 0] = x3;
                rp[k, 1] = 0;
                rp[k, 2] = 0;
                ++k;
            }
            // Allows the last grid point to be processed only when the measurement extends beyond
            // the top of the grid.
            if(fileFrequencies[fileFrequencies.Count() - 1] > maxFreq)
            {
                ++l;
            }
            int j = 0;
            while (j < l)
            {
                x3 = frequencies[j];

                // Exit loop if any of the frequencies is above the maximum allowable or the arrays are exceeded
                if (x3 > maxFreq || x3 > fileFrequencies[fileFrequencies.Length - 1])
                {
                    break;
                }
                // Special case of x3 within the first part of the measured data set, we have no previous measured point to use
                if (x3 <= x1)
                {
                }
                else if (x3 > x2)
                {
                    // Advances through measured intervals until x3 falls inside one; if x3 exceeds
                    // the last measured frequency, i + 1 would run off the array, which the exit
                    // check above prevents.
                    while (x3 > x2)
                    {
                        // Get next interval from frequency file data
                        ++i;
                        x1 = fileFrequencies[i];
                        x2 = fileFrequencies[i + 1];
                    }
                    d = x2 - x1;

                    // Get interpolation point data
                    y1 = magData[i];
                    y2 = magData[i + 1];
                    yi1 = phaseData[i];
                    yi2 = phaseData[i + 1];
                    // Linear weights: for x1 = 100, x2 = 200, x3 = 150 both weights are 0.5,
                    // giving the mean of the two samples.
                    yr1 = Math.Abs((x2 - x3) / d);
                    yr2 = Math.Abs((x3 - x1) / d);
                    yri1 = yr1 * y1 + yr2 * y2;
                    yri2 = yr1 * yi1 + yr2 * yi2;

                    if (j <= l)
                    {
                        rp[j, 0] = x3;
                        rp[j, 1] = yri1;
                        rp[j, 2] = yri2;
                    }

                }
                else if (x3 > x1 && x3 < x2)
                {
                    // Get interpolation point data
                    d = x2 - x1;
                    y1 = magData[i];
                    y2 = magData[i + 1];
                    yi1 = phaseData[i];
                    yi2 = phaseData[i + 1];
                    yr1 = Math.Abs((x2 - x3) / d);
                    yr2 = Math.Abs((x3 - x1) / d);
                    yri1 = yr1 * y1 + yr2 * y2;
                    yri2 = yr1 * yi1 + yr2 * yi2;
                    if (x3 <= maxFreq)
                    {
                        rp[j, 0] = x3;
                        rp[j, 1] = yri1;
                        rp[j, 2] = yri2;
                    }
                }
                else
                {
                    // Reached when x3 equals x2 exactly; x2 is sample i + 1, since i has not
                    // advanced yet.
                    rp[j, 0] = x3;
                    rp[j, 1] = magData[i + 1];
                    rp[j, 2] = phaseData[i + 1];
                }
                ++j;
            }

            return rp;
        }

    }
}
