/*
 * Turns response data into ZedGraph curves and overlay objects on a frequency plot. Each AddSPL
 * method reads a TransferFunction and first removes any curve with the same tag, so a re-plot
 * replaces the old curve instead of duplicating it. It then builds point lists of magnitude
 * against the left Y axis and phase in degrees against Y2, and hands them to AddPPList, which does
 * all line and legend styling. Curves are found again only through their Tag strings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Numerics;
using ZedGraph;
using MinPhase.FileIO;
using MinPhase.Transforms;

namespace MinPhase.Zedgraph
{
    static class Curves
    {
        #region ZEDGRAPHS
        /// <summary>
        /// Plots magnitude and phase from complexData with no frequency filtering. The magnitude is
        /// the linear |z|, not decibels. Both old curves are removed first, then the new pair is
        /// added and the axes rescaled.
        /// </summary>
        public static void AddSPL_CD(ZedGraphControl myZGC, TransferFunction xfer)
        {
            // Remove previous SPL curve
            RemoveCurve(myZGC, xfer.tagSPLMag);
            RemoveCurve(myZGC, xfer.tagSPLPhase);
            myZGC.Refresh();

            PointPairList plistmag = new PointPairList();
            PointPairList plistphase = new PointPairList();

            foreach (KeyValuePair<double, Complex> cd in xfer.complexData)
            {
                double freq = cd.Key;
                Complex z = cd.Value;
                double mag = 0;

                // magnitude Only!
                mag = z.Magnitude;

                // Complex.Phase lies in (-π, π], so degrees fall in (-180, 180]; for example z = 0
                // + 1i gives π/2, which becomes 90.
                double phaseDegrees = z.Phase * 180.0 / Math.PI;

                // Remove negative zero
                if(Math.Abs(phaseDegrees) == 0.0)
                {
                    phaseDegrees = 0.0;
                }
                plistmag.Add(freq, mag);
                plistphase.Add(freq, phaseDegrees);
            }

            // Update Curves
            AddPPList(myZGC, plistmag, xfer.tagSPLMag, xfer.titleSPLMag, xfer.colorSPLMag,
                                        isY2Axis: false,
                                        style: DashStyle.Solid,
                                        lineWidth: 1.6f);
            AddPPList(myZGC, plistphase, xfer.tagSPLPhase, xfer.titleSPLPhase, xfer.colorSPLPhase,
                                        isY2Axis: true,
                                        style: DashStyle.Dash,
                                        lineWidth: 1.6f);
            myZGC.AxisChange();
            myZGC.Refresh();
        }
        /// <summary>
        /// Plots doubleData, where each value array holds magnitude at index 0 and phase in radians
        /// at index 1, keeping only frequencies from 1 Hz to 100 kHz inclusive. The flags choose
        /// which rebuilt curves are added; the axes are rescaled but the control is not refreshed
        /// afterwards.
        /// </summary>
        public static void AddSPL_DD(ZedGraphControl myZGC, TransferFunction xfer, bool addMagnitude = true, bool addPhase = true, DashStyle dashStylePhase = DashStyle.DashDot)
        {
            // Remove previous SPL curve
            RemoveCurve(myZGC, xfer.tagSPLMag);
            RemoveCurve(myZGC, xfer.tagSPLPhase);

            PointPairList plistmag = new PointPairList();
            PointPairList plistphase = new PointPairList();

            foreach (KeyValuePair<double, double[]> cd in xfer.doubleData)
            {
                if (cd.Key >= 1.0 && cd.Key <= 100000.0)
                {
                    plistmag.Add(cd.Key, cd.Value[0]);

                    double phaseInDegrees = cd.Value[1]* 180.0 / Math.PI;

                    // Wrap into graphing range
                    phaseInDegrees = Phase.WrapPhaseDegrees(phaseInDegrees);

                    //Remove negative zero
                    if(Math.Abs(phaseInDegrees) == 0.0)
                    {
                        phaseInDegrees = 0.0;
                    }

                    // Wrap it again for final graph display
                    plistphase.Add(cd.Key, Phase.WrapPhaseDegrees(phaseInDegrees));

                }
            }

            // Both old curves were removed above regardless of these flags, so passing false
            // deletes the existing curve without replacing it.
            if(addMagnitude)
            {
                AddPPList(myZGC, plistmag, xfer.tagSPLMag, xfer.titleSPLMag, xfer.colorSPLMag,
                                        isY2Axis: false,
                                        style: DashStyle.Solid,
                                        lineWidth: 1.6f);
            }
            if(addPhase)
            {
                // Only DashStyle.Custom is passed through, which gives AddPPList's 1-on, 2-off
                // pattern; every other value, including the DashDot default, draws as Dash.
                if (dashStylePhase == DashStyle.Custom)
                {
                    AddPPList(myZGC, plistphase, xfer.tagSPLPhase, xfer.titleSPLPhase, xfer.colorSPLPhase,
                                        isY2Axis: true,
                                        style: dashStylePhase,
                                        lineWidth: 1.6f);
                }
                else
                {
                    AddPPList(myZGC, plistphase, xfer.tagSPLPhase, xfer.titleSPLPhase, xfer.colorSPLPhase,
                                        isY2Axis: true,
                                        style: DashStyle.Dash,
                                        lineWidth: 1.6f);
                }
            }

            myZGC.AxisChange();
        }

        #region ADD LINE
        /// <summary>
        /// Adds one styled curve to the pane. The tag is stored as the curve's Tag for later lookup
        /// by tag, while the legend shows the title. The color parameters default to an empty
        /// Color.
        /// </summary>
        private static void AddPPList(ZedGraphControl zgc, PointPairList ppList, string tag, string title, Color lineColor,
                                        bool isY2Axis = false, DashStyle style = DashStyle.Solid, float lineWidth = 1.6f,
                                        float font = 9, Color symbolFillColor = new Color(), bool clearGraph = false,
                                        Color lineFill = new Color())
        {
            if (clearGraph)  // appy once. Removes anything
                zgc.GraphPane.CurveList.Clear();

            LineItem myLine = zgc.GraphPane.AddCurve(tag, ppList, lineColor, SymbolType.None);
            // Custom style needs an explicit pattern: dash 1 on, 2 off. The style itself is set to
            // Custom further down.
            if (style == DashStyle.Custom)
            {
                myLine.Line.DashOn = 1;
                myLine.Line.DashOff = 2;
            }
            zgc.GraphPane.Legend.IsVisible = true;
            zgc.GraphPane.Legend.Border.IsVisible = false;
            zgc.GraphPane.Legend.FontSpec = new FontSpec("TimesNewRoman", font, Color.Black, false, false, false);

            myLine.IsY2Axis = isY2Axis;
            myLine.IsVisible = true;

            myLine.Label.IsVisible = true;
            myLine.Label.Text = title;
            myLine.Tag = tag;

            myLine.Line.Width = lineWidth;
            myLine.Line.Color = lineColor;
            myLine.Line.IsSmooth = false;
            myLine.Line.SmoothTension = 1.0f;
            myLine.Line.IsAntiAlias = true;
            myLine.Line.Style = style;
            myLine.Line.Fill = new Fill(lineFill);
            myLine.Line.IsOptimizedDraw = true;

            // Set symbol issues
            myLine.Symbol.Fill = new Fill(symbolFillColor);
            myLine.Symbol.Size = 2f;
        }
        /// <summary>
        /// Adds a red two-point curve at xThreshold that spans the Y axis minimum and maximum as
        /// they are at call time, so it does not stretch if the scale changes later. Because its
        /// Tag is the label, it can be removed by tag; no redraw is done here.
        /// </summary>
        public static void AddVerticalLine(ZedGraphControl myZGC, double xThreshold, string label)
        {
            LineItem line = new LineItem(label, new double[] { xThreshold, xThreshold }, new double[] { myZGC.GraphPane.YAxis.Scale.Min, myZGC.GraphPane.YAxis.Scale.Max }, Color.Red, SymbolType.None);
            line.Line.Style = DashStyle.Solid;
            line.Line.Width = 1.0f;
            line.Tag = label;
            myZGC.GraphPane.CurveList.Add(line);
        }
        /// <summary>
        /// Draws a black two-point curve at height Y from lowX to highX, using lineFill as its
        /// fill. Its tag and title are empty, so removing by an empty tag finds the first such
        /// line.
        /// </summary>
        public static void AddFilledHorizontalLine(ZedGraphControl myZGC, double lowX = 1.0, double highX = 100000.0, double Y = 5, Color lineFill = new Color())
        {
            PointPairList lineGraph = new PointPairList();
            lineGraph.Add(lowX, Y);
            lineGraph.Add(highX, Y);
            AddPPList(myZGC, lineGraph, "", "", Color.Black, lineFill: lineFill);
            myZGC.AxisChange();
            myZGC.Refresh();
        }

        /// <summary>
        /// The red line at xThreshold goes into GraphObjList, not CurveList, so tag-based removal
        /// does not reach it; it is drawn behind the chart fill.
        /// </summary>
        public static void AddLineObjectX(ZedGraphControl myZGC, double xThreshold)
        {
            double offset = xThreshold;

            LineObj crossoverRegion = new LineObj(Color.Red, offset, myZGC.GraphPane.YAxis.Scale.Min,
                                            offset, myZGC.GraphPane.YAxis.Scale.Max);
            crossoverRegion.ZOrder = ZOrder.G_BehindChartFill;
            myZGC.GraphPane.GraphObjList.Add(crossoverRegion);
            myZGC.Refresh();
        }
		/// <summary>
		/// Same idea as AddLineObjectX, but it spans the Y2 (phase) range, uses X/Y2 scale
		/// coordinates and sits behind the grid.
		/// </summary>
		public static void AddLineObject(ZedGraphControl myZGC, double xThreshold)
		{
			LineObj crossovers = new LineObj(Color.Red, xThreshold, myZGC.GraphPane.Y2Axis.Scale.Min,
                                    xThreshold, myZGC.GraphPane.Y2Axis.Scale.Max);
            crossovers.Location.CoordinateFrame = CoordType.AxisXY2Scale;
            crossovers.Location.AlignH = AlignH.Left;
            crossovers.Location.AlignV = AlignV.Top;
            crossovers.ZOrder = ZOrder.F_BehindGrid;
            myZGC.GraphPane.GraphObjList.Add(crossovers);
			myZGC.Refresh();
		}
        /// <summary>
        /// Removes only the first curve whose Tag matches. IndexOfTag returns -1 when none does,
        /// which leaves the list unchanged; the control is refreshed either way.
        /// </summary>
        private static void RemoveCurve(ZedGraphControl zgc, string tag)
        {
            int ix = zgc.GraphPane.CurveList.IndexOfTag(tag);

            if (ix != -1)
            {
                zgc.GraphPane.CurveList.RemoveAt(ix);
            }

            zgc.Refresh();
        }

        #endregion

        #region SPL CONVENIENCE
        /// <summary>
        /// Replaces the magnitude curve with the real part of complexData between 1 Hz and 100 kHz.
        /// The phase curve is left untouched, and no rescale or refresh follows the add.
        /// </summary>
        public static void AddSPL_Real(ZedGraphControl myZGC, TransferFunction xfer)
        {
            // Remove previous SPL curve
            RemoveCurve(myZGC, xfer.tagSPLMag);

            PointPairList plistmag = new PointPairList();

            foreach (KeyValuePair<double, Complex> cd in xfer.complexData)
            {
                double freq = cd.Key;
                Complex z = cd.Value;
                double mag = 0;

                // real part only
                mag = z.Real;

                if(freq >= 1.0 && freq <= 100000.0)
                {
                    //Add the point to the List
                    plistmag.Add(freq, mag);
                }
            }
            AddPPList(myZGC, plistmag, xfer.tagSPLMag, xfer.titleSPLMag, xfer.colorSPLMag,
                                        isY2Axis: false,
                                        style: DashStyle.Solid,
                                        lineWidth: 1.6f);
        }

        #endregion

        /// <summary>
        /// Plots a caller-supplied curve on Y2 and replaces any curve with the same tag. The two
        /// arrays are read by the same index, so oneCurveData needs at least as many entries as
        /// frequencies.
        /// </summary>
        public static void AddMeasuredPhase(ZedGraphControl myZGC, double[] frequencies, double[] oneCurveData, string tag, string title, Color color)
        {
            RemoveCurve(myZGC, tag);
            myZGC.Refresh();

            PointPairList dataPP = new PointPairList();

            for(int ix = 0; ix < frequencies.Length; ix ++)
            {
                if(frequencies[ix] >= 1.0 && frequencies[ix] <= 100000.0)
                {
                    //Add the point to the List
                    dataPP.Add(frequencies[ix], oneCurveData[ix]);
                }
            }
            AddPPList(myZGC, dataPP, tag, title, color, isY2Axis:true);
            myZGC.AxisChange();
            myZGC.Refresh();
        }

        /// <summary>
        /// Finds the curve by its label text, not its Tag, and shifts it by -ix positions to index
        /// 0; for example, a curve at index 3 moves back three places.
        /// </summary>
        public static void CurveToFront(ZedGraphControl myZed, string label)
        {
            int ix = myZed.GraphPane.CurveList.IndexOf(label);
            myZed.GraphPane.CurveList.Move(ix, -ix);
        }
        #endregion

    }

}
