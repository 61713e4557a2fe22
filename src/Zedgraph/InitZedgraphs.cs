/*
 * Sets up a ZedGraphControl as a frequency-response plot, with log frequency on X, SPL on Y and
 * phase in degrees on Y2. SetZedgraphFormat sets the title and save-dialog defaults, changes the
 * library-wide Line and Y2Axis defaults and hooks the context-menu handler. It then calls
 * InitSPLAxes, which applies DefaultSettings first and the SPL-specific axis values after, and
 * finally rescales and redraws.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using ZedGraph;
using MinPhase.FileIO;

namespace MinPhase.Zedgraph
{
    static class InitZedgraphs
    {
        #region FUNCTIONS

        public static void SetZedgraphFormat(ZedGraphControl myZed, double graphMin, double graphMax)
        {
            myZed.GraphPane.Title.Text = "Minimum-Phase Calculation";
            myZed.SaveFileDialog.InitialDirectory = @"c:\";
            myZed.SaveFileDialog.DefaultExt = "jpg";
            myZed.SaveFileDialog.FileName = "DriverTransferFunction";

            // Qualified because a class named Line also exists in this namespace. These static
            // defaults apply to objects the library creates from now on, not only to this control.
            ZedGraph.Line.Default.IsSmooth = true;
            ZedGraph.Line.Default.SmoothTension = 1.0f;

            Y2Axis.Default.IsVisible = true;
            Y2Axis.Default.IsZeroLine = true;

            // Subscribed on every call, so calling this method twice registers the handler twice.
            myZed.ContextMenuBuilder += new ZedGraphControl.ContextMenuBuilderEventHandler(ZedgraphContextMenu.ContextMenuRemoveDefault);
            InitSPLAxes(myZed, graphMin, graphMax);
            myZed.AxisChange();
            myZed.Refresh();
        }
        /// <summary>
        /// Calls DefaultSettings first so the values below take effect over the common ones. Y is
        /// fixed to -120..0 and Y2 to -180..180.
        /// </summary>
        public static void InitSPLAxes(ZedGraphControl myZGC, double graphMin, double graphMax)
        {
            DefaultSettings(myZGC, graphMin, graphMax);
            myZGC.GraphPane.XAxis.Title.Text = "Frequency (Hz)";
            myZGC.GraphPane.YAxis.Title.Text = "SPL (db) Normalized to 0";
            myZGC.GraphPane.Y2Axis.Title.Text = "Acoustic Phase (Deg)";

            //Changed from normal
            myZGC.GraphPane.Y2Axis.Title.FontSpec.IsBold = false;
            myZGC.GraphPane.Y2Axis.Title.IsVisible = true;
            myZGC.GraphPane.YAxis.Scale.Min = -120;
            myZGC.GraphPane.YAxis.Scale.Max = 0;

            myZGC.GraphPane.Y2Axis.IsVisible = true;
            myZGC.GraphPane.Y2Axis.Scale.IsVisible = true;
            myZGC.GraphPane.Y2Axis.MajorTic.IsOpposite = false;
            myZGC.GraphPane.Y2Axis.MinorTic.IsOpposite = false;
            myZGC.GraphPane.Y2Axis.Scale.Min = -180;
            myZGC.GraphPane.Y2Axis.Scale.Max = 180;
            // With a 60-degree major step from -180 to 180, labels fall at -180, -120, -60, 0, 60,
            // 120 and 180.
            myZGC.GraphPane.Y2Axis.Scale.MajorStep = 60;
            myZGC.GraphPane.Y2Axis.Scale.MinorStep = 30;

            //Changed from normal
            myZGC.GraphPane.Y2Axis.Title.FontSpec.Size = 12;
            // Overwritten at the end of this method, so the gap that stays is 0.10.
            myZGC.GraphPane.Y2Axis.Scale.LabelGap = (float).05;
            myZGC.GraphPane.Y2Axis.Scale.FontSpec.Size = 12;
            myZGC.GraphPane.Y2Axis.Scale.LabelGap = (float).10;
        }
        /// <summary>
        /// Shared axis and font settings. X is logarithmic and fixed to graphMin..graphMax, so
        /// graphMin must be above zero for the log scale to make sense.
        /// </summary>
        static void DefaultSettings(ZedGraphControl myZGC, double graphMin, double graphMax)
        {
            // default
            myZGC.GraphPane.XAxis.Type = AxisType.Log;
            myZGC.GraphPane.YAxis.Type = AxisType.Linear;
            myZGC.GraphPane.XAxis.Scale.IsUseTenPower = false;

            //no change
            myZGC.GraphPane.XAxis.MajorGrid.IsVisible = true;
            // DashOff 0 draws the major grid solid; the minor grid below uses DashOff 1.
            myZGC.GraphPane.XAxis.MajorGrid.DashOff = 0;
            myZGC.GraphPane.XAxis.MinorGrid.IsVisible = true;
            myZGC.GraphPane.XAxis.MinorGrid.DashOff = 1;
            myZGC.GraphPane.XAxis.IsVisible = true;
            myZGC.GraphPane.XAxis.IsAxisSegmentVisible = true;
            myZGC.GraphPane.XAxis.MajorGrid.IsVisible = true;
            myZGC.GraphPane.XAxis.Scale.IsVisible = true;
            myZGC.GraphPane.XAxis.Scale.MaxAuto = false;
            myZGC.GraphPane.XAxis.Scale.Min = graphMin;
            myZGC.GraphPane.XAxis.Scale.Max = graphMax;
            myZGC.GraphPane.XAxis.Title.IsVisible = true;
            myZGC.GraphPane.XAxis.Title.IsOmitMag = true;
            myZGC.GraphPane.YAxis.MajorTic.IsOpposite = false;
            myZGC.GraphPane.YAxis.MinorTic.IsOpposite = false;
            myZGC.GraphPane.YAxis.MajorGrid.IsVisible = true;
            myZGC.GraphPane.YAxis.MajorGrid.DashOff = 0;
            myZGC.GraphPane.YAxis.Title.FontSpec.IsBold = false;
            myZGC.GraphPane.YAxis.Scale.MajorStep = 5;

            // Change from regular
            myZGC.GraphPane.IsFontsScaled = false;
            myZGC.GraphPane.Title.FontSpec.Size = 12;
            myZGC.GraphPane.TitleGap = (float).8;
            myZGC.GraphPane.Margin.Top = 6;

            myZGC.GraphPane.Legend.FontSpec.Size = 9;
            myZGC.GraphPane.XAxis.Title.FontSpec.Size = 12;
            myZGC.GraphPane.YAxis.Title.FontSpec.Size = 12;
            // These gaps are reassigned to 0.10 a few lines below, and that is the value that
            // stays.
            myZGC.GraphPane.XAxis.Scale.LabelGap = (float).05;
            myZGC.GraphPane.YAxis.Scale.LabelGap = (float).05;
            myZGC.GraphPane.XAxis.Scale.FontSpec.Size = 12;
            myZGC.GraphPane.YAxis.Scale.FontSpec.Size = 12;
            myZGC.GraphPane.XAxis.Scale.LabelGap = (float).10;
            myZGC.GraphPane.YAxis.Scale.LabelGap = (float).10;
            
        }
        #endregion
    }
}
