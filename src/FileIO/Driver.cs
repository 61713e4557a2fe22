/*
 * Holds one driver's measured response and the arrays derived from it, filled by methods that each
 * read fields the previous one wrote. Read imports the file into transferFunction_DD. Interpolate
 * resamples it onto FrequencyRange.DynamicFreqs. NormalizeToZeroSPL puts the peak at 0 dB and
 * finds the measured band. AddMissingMagnitudes extends the band with fixed slopes, and
 * ConvertToNepers rescales the result. Export reads extendedMagnitudes, maxMagnitude and
 * calculatedMinimumPhases from here.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using MinPhase.Types;

namespace MinPhase.FileIO
{
    class Driver
    {
        public string filename;
        public ComplexDictionary transferFunction_CD;
        public DoubleDictionary transferFunction_DD;
        public DoubleDictionary originalTransferFunction_DD;
        public double[] interpolatedMagnitudes;
        public double[] interpolatedPhases;
        public double[,] interpolatedData;
        public double[] normalizedMagnitudes;
        public double[] extendedMagnitudes;
        public double maxMagnitude;
        public double[] nepers;
        public double[] calculatedMinimumPhases;
        public ComplexDictionary minimumPhaseTF_CD;
        public DoubleDictionary minimumPhaseTF_DD;
        public DoubleDictionary exportTF;
        /// <summary>
        /// Indexes in DynamicFreqs of the first and last nonzero normalized magnitudes; a zero
        /// marks a grid point with no measured data.
        /// </summary>
        public int firstMagnitudeIndex;
        public int lastMagnitudeIndex;
        public double FcHP;
        public double FcLP;
        public double originalFcHP;
        public double originalFcLP; 
        public double[] originalNormalizedMagnitudes;
        public double[] originalExtendedMagnitudes;
        public double slopeHP = 12.0;
        public double slopeLP = -30.0;
        public double originalSlopeHP = 12.0;
        public double originalSlopeLP = -30.0;


        /// <summary>
        /// Needs normalizedMagnitudes and both indexes from NormalizeToZeroSPL. Each filled point
        /// is computed from the edge value, not from its neighbour, so the fill is a straight line
        /// on a log-frequency axis. Example: an edge of -6 dB at 100 Hz gives -18 dB at 50 Hz, and
        /// an edge of -3 dB at 10 kHz gives -33 dB at 20 kHz.
        /// </summary>
        public void AddMissingMagnitudes()
        {
            double[] frequencies = FrequencyRange.DynamicFreqs;
            double[] fullMagnitude = (double[])normalizedMagnitudes.Clone();
            double[] t1 = new double[firstMagnitudeIndex];
            double[] t2;
            // The condition decrements i before the body runs, so i-1 goes from
            // firstMagnitudeIndex-1 down to 0; when firstMagnitudeIndex is 0 the loop does not
            // run.
            for (int i = firstMagnitudeIndex+1; i-- > 1; )
            {
                t1[i - 1] = Math.Log(frequencies[firstMagnitudeIndex] / frequencies[i - 1], 2);
                double y1 = slopeHP * t1[i - 1];
                double z1 = fullMagnitude[firstMagnitudeIndex] - y1;
                fullMagnitude[i - 1] = z1;
            }
            t2 = new double[frequencies.Length - lastMagnitudeIndex];
            for (int i = lastMagnitudeIndex; i < frequencies.Length - 1; i++)
            {
                // The ratio is below 1 here, so the octave count is negative; the negative slopeLP
                // turns it into a positive amount, which is then subtracted.
                t2[i - lastMagnitudeIndex] = Math.Log(frequencies[lastMagnitudeIndex] / frequencies[i + 1], 2);
                double y2 = slopeLP * t2[i - lastMagnitudeIndex];
                fullMagnitude[i + 1] = fullMagnitude[lastMagnitudeIndex] - y2;
            }
            extendedMagnitudes = fullMagnitude;
        }
        public void NormalizeToZeroSPL()
        {
            normalizedMagnitudes = new double[interpolatedMagnitudes.Length];
            // Zero counts as no data, so it is left out of the peak; if every value is zero, Max
            // throws InvalidOperationException.
            maxMagnitude = interpolatedMagnitudes.Where(x => x != 0).Max();
            for (int i = 0; i < interpolatedMagnitudes.Length; i++)
            {
                if (interpolatedMagnitudes[i] != 0)
                {
                    normalizedMagnitudes[i] = interpolatedMagnitudes[i] - maxMagnitude;
                }
            }
            // Example: [0,0,80,86,83,0] has a max of 86 and normalizes to [0,0,-6,0,-3,0], which
            // gives a first index of 2 and a last index of 4.
            firstMagnitudeIndex = normalizedMagnitudes.TakeWhile(x => x == 0.0).Count();
            lastMagnitudeIndex = Array.FindLastIndex(normalizedMagnitudes, x => x != 0.0);
            originalNormalizedMagnitudes = (double[])normalizedMagnitudes.Clone();
            FcHP = FrequencyRange.DynamicFreqs[firstMagnitudeIndex];
            FcLP = FrequencyRange.DynamicFreqs[lastMagnitudeIndex];
            originalFcHP = Math.Round(FcHP);
            originalFcLP = Math.Round(FcLP);
        }
        public void ConvertToNepers()
        {
            nepers = new double[extendedMagnitudes.Length];
            for (int i = 0; i < extendedMagnitudes.Length; i++)
            {
                // 8.685889638 is 20/ln(10), the number of decibels in one neper.
                nepers[i] = extendedMagnitudes[i] / 8.685889638;
            }
        }
        public void Interpolate()
        {
            // interpolate measured magnitudes to new frequency values found above
            double[] freqMeas = new double[transferFunction_DD.Count];
            double[] magMeas = new double[transferFunction_DD.Count];
            double[] phaseMeas = new double[transferFunction_DD.Count];

            // Copies the dictionary into three parallel arrays in its enumeration order;
            // Interpolate.Execute walks fileFrequencies forward, so that order must rise with
            // frequency.
            int i = 0;
            foreach (var item in transferFunction_DD)
            {
                freqMeas[i] = item.Key;
                magMeas[i] = item.Value[0];
                phaseMeas[i++] = item.Value[1];
            }
            interpolatedData = MinPhase.FileIO.Interpolate.Execute(freqMeas, magMeas, phaseMeas, FrequencyRange.DynamicFreqs);
            // interpolatedData is [n,3], and Length counts every element, so dividing by 3 gives
            // the row count; column 1 holds magnitude and column 2 holds phase.
            interpolatedMagnitudes = new double[interpolatedData.Length / 3];
            interpolatedPhases = new double[interpolatedData.Length / 3];
            for (int x = 0; x < interpolatedMagnitudes.Length; x++)
            {
                interpolatedMagnitudes[x] = interpolatedData[x, 1];
                interpolatedPhases[x] = interpolatedData[x, 2] * 180.0 / Math.PI; // convert back to degrees
            }
        }

        /// <summary>
        /// Read in the provided file, validate and import into program memory.
        /// The file is checked for valid numerics before finalizing the import.
        /// </summary>
        public bool Read(string filename)
        {
            bool result = false;
            transferFunction_DD = new DoubleDictionary();
            Tuple<bool, string> valid = CvsExtension.Import(filename, out transferFunction_DD);
            if (!valid.Item1)
            {
                return false;
            }
            else
            {
                originalTransferFunction_DD = transferFunction_DD;
                if (valid.Item1)
                {
                    result = true;
                }
            }
            return result;
        }
        /// <summary>
        /// Returns the chosen path, or an empty string on cancel, on an exception, or when the
        /// dialog's CheckFileExists option is off; callers must treat an empty string as no file.
        /// </summary>
        public string GetFilename(OpenFileDialog dialog)
        {
            try
            {
                switch (dialog.ShowDialog())
                {
                    case DialogResult.OK:
                        if (dialog.CheckFileExists)
                        {
                            return dialog.FileName;
                        }
                        else MessageBox.Show("File does not exist, cannot continue");
                        break;
                    case DialogResult.Cancel:
                        break;
                }
            }
            catch (Exception) { MessageBox.Show("File read error, cannot continue"); }
            return string.Empty;
        }

    }
}
