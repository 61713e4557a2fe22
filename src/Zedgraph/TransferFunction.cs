/*
 * Holds one response and its display settings for the plotting methods in Curves. One constructor
 * takes complex data; the other takes a dictionary of [magnitude, phase] arrays and also copies
 * them into parallel arrays. The base constructor runs Initialize first, so InitializeText's Dot
 * phase style replaces the base Dash.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Numerics;
using MinPhase.Types;
using MinPhase.FileIO;

namespace MinPhase.Zedgraph
{
    class TransferFunction : ZedgraphBase
    {
        public ComplexDictionary complexData;
        public double[] magnitude;
        public double[] phase;

        public DoubleDictionary doubleData;
        public TransferFunction(string prependName, ComplexDictionary data, Color magColor, Color phaseColor)
        {
            complexData = data;
            InitializeText(prependName, magColor, phaseColor);
        }
        public TransferFunction(string prependName, DoubleDictionary data, Color magColor, Color phaseColor)
        {
            doubleData = data;
            PopulateArrays();
            InitializeText(prependName, magColor, phaseColor);
        }
        private void PopulateArrays()
        {
            // Both arrays are sized by FrequencyRange.DynamicFreqs and filled in dictionary order,
            // so doubleData must not hold more entries than that length.
            magnitude = new double[FrequencyRange.DynamicFreqs.Length];
            phase = new double[FrequencyRange.DynamicFreqs.Length];
            int ix = 0;

            foreach (KeyValuePair<double, double[]> cd in doubleData)
            {
                double freq = cd.Key;
                double[] v = cd.Value;
                magnitude[ix] = v[0];
                phase[ix] = v[1];
                ix++;
            }
        }

        private TransferFunction() { }

        public void InitializeText(string prependName, Color magColor, Color phaseColor)
        {
            // Appending to a null string yields just the right side, so a first call with "Driver"
            // gives "Driver Magnitude". Tag and title get the same text.
            tagSPLMag += prependName + " Magnitude";
            tagSPLPhase += prependName + " Phase";
            titleSPLMag += prependName + " Magnitude";
            titleSPLPhase += prependName + " Phase";
            colorSPLMag = magColor;
            colorSPLPhase = phaseColor;
            dashStyleMag = DashStyle.Solid;
            dashStylePhase = DashStyle.Dot;
            splAdjust += 0; // how far up or down should be offset (Active only)
        }
    }
}
