/*
 * Xunit tests that call the program's helpers directly and check their results. They cover phase
 * wrapping, decibel and pressure conversion, the experimental phase estimates, ZedGraph curve
 * handling and help-text printing. Each test builds its own objects, so no state is shared between
 * them. Printing is checked without a printer: Pages drives a PrintDocument's page handler onto a
 * bitmap and counts the pages.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MinPhase.Forms.Help;
using MinPhase.Transforms;
using MinPhase.Types;
using MinPhase.Zedgraph;
using Xunit;
using ZedGraph;

namespace MinPhase.Tests
{
    /// <summary>
    /// The public calls that the program's parts offer beside the main window's jobs.
    /// </summary>
    public class PartsTests
    {
        [Fact]
        public void PhaseHelpersWrapIntoOneTurn()
        {
            // Worked cases: 540 and -190 move by one full turn to -180 and 170, while 180 is
            // returned unchanged.
            Assert.Equal(180, Phase.WrapPhaseDegrees(180));
            Assert.Equal(-180, Phase.WrapPhaseDegrees(540));
            Assert.Equal(170, Phase.WrapPhaseDegrees(-190));
            // Unwrapping 90 subtracts a full turn to give -270, but 0 is left alone.
            Assert.Equal(-270, Phase.UnWrapPhaseDegrees(90));
            Assert.Equal(0, Phase.UnWrapPhaseDegrees(0));
            // The radian helpers shift by fixed amounts here: 3π/2 drops by 2π, and both
            // inversions subtract π.
            Assert.Equal(-Math.PI / 2, Phase.RotatePhase(3 * Math.PI / 2), 12);
            Assert.Equal(-3 * Math.PI / 4, Phase.InvertPhase(Math.PI / 4), 12);
            Assert.Equal(3 * Math.PI / 4, Phase.InvertPhase(7 * Math.PI / 4), 12);
        }

        [Fact]
        public void DecibelsAndPressureConvertBothWays()
        {
            // 120 dB and 1e-6 must map onto each other, while -3 dB and 0 must each give 0.
            Assert.Equal(1e-6, Transforms.Acoustics.ConvertDBToAbsolute(120), 15);
            Assert.Equal(120, Transforms.Acoustics.ConvertAbsoluteToDB(1e-6), 9);
            Assert.Equal(0, Transforms.Acoustics.ConvertDBToAbsolute(-3));
            Assert.Equal(0, Transforms.Acoustics.ConvertAbsoluteToDB(0));
            // The Acoustics.Acoustic versions must give the same round trip; here 0 dB and an
            // absolute value of -1 each give 0.
            Assert.Equal(1e-6, Acoustics.Acoustic.ConvertDBToAbsolute(120), 15);
            Assert.Equal(120, Acoustics.Acoustic.ConvertAbsoluteToDB(1e-6), 9);
            Assert.Equal(0, Acoustics.Acoustic.ConvertDBToAbsolute(0));
            Assert.Equal(0, Acoustics.Acoustic.ConvertAbsoluteToDB(-1));
        }

        [Fact]
        public void ExperimentalHelpers()
        {
            // Three points give two spans and 21 points, which fits ten steps per span plus the
            // end point.
            Tuple<double[], double[]> extended = Experimental.CalculateExtendedArrays(new double[] { 100, 200, 300 }, new double[] { 0, 10, 30 });

            Assert.Equal(21, extended.Item1.Length);
            // Index 5 falls halfway through the first span and index 15 halfway through the
            // second, so both arrays hold the span midpoints there.
            Assert.Equal(new[] { 150.0, 250 }, new[] { extended.Item1[5], extended.Item1[15] });
            Assert.Equal(new[] { 5.0, 20 }, new[] { extended.Item2[5], extended.Item2[15] });
            Assert.Equal(1, Experimental.FreqDiff());
            // The expected value is the hyperbolic cotangent of 0.5.
            Assert.Equal(1 / Math.Tanh(0.5), Experimental.WeightingFunction(1, 2 * Math.PI), 12);

            // Centre 1 kHz as an angular frequency: 100 to 200 Hz lies below it, 2 to 4 kHz above,
            // and the flat steps from 200 Hz to 2 kHz and from 4 to 8 kHz add nothing; each weight
            // is taken at the step's middle frequency in Hz.
            double[] frequency = { 100, 200, 2000, 4000, 8000 };
            double[] magnitude = { 0, 6, 6, 0, 0 };
            double wc = 2 * Math.PI * 1000;
            // Step 100 to 200 Hz rising 0 to 6 dB: its 100 Hz width is divided by 10^(6/20) - 1,
            // multiplied by (1000/150)², then divided by tanh(150/2000).
            double below = 100 / (Math.Pow(10, 0.3) - 1) * Math.Pow(1000 / 150.0, 2) / Math.Tanh(150 / 2000.0);
            // Step 2 to 4 kHz falling 6 to 0 dB: its 2000 Hz width is divided by 10^(-6/20) - 1,
            // which is negative, multiplied by (1000/3000)², then divided by tanh(3000/2000).
            double above = 2000 / (Math.Pow(10, -0.3) - 1) * Math.Pow(1000 / 3000.0, 2) / Math.Tanh(3000 / 2000.0);
            Assert.Equal(below, Experimental.MinimumPhaseBelowFc(1000, wc, frequency, magnitude), 6);
            Assert.Equal(above, Experimental.MinimumPhaseAboveFc(1000, wc, frequency, magnitude), 6);
        }

        [Fact]
        public void ChartHelpersReplaceWrapAndRemoveCurves()
        {
            var chart = new ZedGraphControl();
            InitZedgraphs.SetZedgraphFormat(chart, 1, 100000);
            // Each entry maps a frequency to a magnitude and a phase in radians.
            var data = new DoubleDictionary { { 0.5, new[] { -1.0, 0 } }, { 100, new[] { -3.0, 3 * Math.PI / 2 } }, { 1000, new[] { 0.0, -Math.PI / 4 } } };

            // The same name is added twice, but only one magnitude curve and one phase curve must
            // remain.
            Curves.AddSPL_DD(chart, new TransferFunction("Woofer", data, Color.Blue, Color.Red));
            Curves.AddSPL_DD(chart, new TransferFunction("Woofer", data, Color.Blue, Color.Red));
            Curves.AddMeasuredPhase(chart, new double[] { 0.5, 100 }, new double[] { 10, 20 }, "Measured", "Measured Phase", Color.Green);
            // This adds one shaded box from 1 to 100 to the chart's objects, not a curve.
            Zedgraph.Region.Draw(chart, 1, 100, "Below");

            Assert.Equal(new[] { "Woofer Magnitude", "Woofer Phase", "Measured" }, chart.GraphPane.CurveList.Select(c => c.Tag));
            CurveItem phase = chart.GraphPane.CurveList[1];
            // 0.5 Hz lies outside the chart's range; 270 degrees wraps to -90.
            Assert.Equal(new[] { 100.0, 1000 }, Enumerable.Range(0, phase.NPts).Select(k => phase.Points[k].X));
            Assert.Equal(new[] { -90.0, -45 }, Enumerable.Range(0, phase.NPts).Select(k => Math.Round(phase.Points[k].Y, 9)));
            Assert.True(phase.IsY2Axis);
            Assert.Equal(1, chart.GraphPane.CurveList[2].NPts);
            BoxObj box = Assert.IsType<BoxObj>(chart.GraphPane.GraphObjList.Single());
            Assert.Equal(new[] { 1.0, 100 }, new[] { box.Location.X, box.Location.X2 });

            // The curve is found by its label "Measured Phase" and not by its tag, and it ends up
            // first in the list.
            Curves.CurveToFront(chart, "Measured Phase");
            Assert.Equal("Measured", chart.GraphPane.CurveList[0].Tag);

            // RemoveTitle matches curve labels and RemoveTag matches tags, so these two calls
            // leave only the woofer phase curve.
            Remove.RemoveTitle(chart, "Measured Phase");
            Remove.RemoveTag(chart, "Woofer Magnitude");
            Assert.Equal(new[] { "Woofer Phase" }, chart.GraphPane.CurveList.Select(c => c.Tag));
        }

        /// <summary>No printer here: the document's pages are drawn onto a bitmap until it has no more.</summary>
        static int Pages(PrintDocument document)
        {
            // OnPrintPage is protected, so it is called through reflection to run the document's
            // page handler.
            MethodInfo onPrintPage = typeof(PrintDocument).GetMethod("OnPrintPage", BindingFlags.NonPublic | BindingFlags.Instance);
            int pages = 0;
            using (var bitmap = new Bitmap(400, 300))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                PrintPageEventArgs page;
                do
                {
                    // New arguments are made for each page because the handler sets HasMorePages
                    // on the arguments it receives.
                    page = new PrintPageEventArgs(g, new Rectangle(0, 0, 400, 300), new Rectangle(0, 0, 400, 300), null);
                    onPrintPage.Invoke(document, new object[] { page });
                    pages++;
                }
                while (page.HasMorePages && pages < 100);
            }
            // The limit of 100 stops a document that never clears HasMorePages.
            return pages;
        }

        [Fact]
        public void InitPrintPrintsTextPageByPageInChosenFont()
        {
            var help = new HelpForm();
            PrintDocument document = null;
            string text = string.Join("\n", Enumerable.Range(1, 200).Select(i => "Line " + i));

            // The Font dialog is cancelled here, so no font is chosen through the dialog for this
            // count.
            Dialogs.Run(() => document = help.InitPrint(text), Dialogs.Form("Font", f => Dialogs.ClickButton(f, "Cancel")));
            int formFontPages = Pages(document);
            // The dialog is private, so reflection is used to give it a 24-point font before it
            // opens; clicking OK then chooses that font.
            var fontDialog = (FontDialog)typeof(HelpForm).GetField("fontDialog1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(help);
            fontDialog.Font = new Font(help.Font.FontFamily, 24);
            Dialogs.Run(() => document = help.InitPrint(text), Dialogs.Form("Font", f => Dialogs.ClickButton(f, "OK")));

            Assert.InRange(formFontPages, 2, 30);
            // The larger font must at least double the page count, and staying under 99 shows the
            // loop ended on HasMorePages and not on the cap of 100.
            Assert.InRange(Pages(document), 2 * formFontPages, 99);
        }
    }
}
