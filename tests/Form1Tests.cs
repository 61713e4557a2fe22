/*
 * Runs the user's jobs through a shown Form1, with a new window and temporary folder for each
 * test. Controls are found by their designer names, and results are read back from ZedGraph curves
 * found by tag, or from files saved through dialogs that Dialogs.Run answers. The input is a
 * synthetic second-order Butterworth high-pass file, because its magnitude at the 100 Hz corner
 * (-3 dB below the pass band) and its phase there (+90 degrees) are known.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;
using ZedGraph;
using MinPhase.FileIO;
using MinPhase.Forms;

namespace MinPhase.Tests
{
    /// <summary>
    /// The jobs as a user runs them, through the main window.
    /// </summary>
    public class Form1Tests : IDisposable
    {
        readonly string folder = Path.Combine(Path.GetTempPath(), "MinPhaseTests" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The form is shown in the constructor so that its handles exist before CreateGraphics or
        /// the context menu are used; Dispose closes it.
        /// </summary>
        readonly Form1 form = new Form1();
        readonly ZedGraphControl chart;

        public Form1Tests()
        {
            Directory.CreateDirectory(folder);
            form.Show();
            chart = (ZedGraphControl)Actions.FindControl(form, "zedGraphControl1");
        }

        public void Dispose()
        {
            form.Close();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// A 2nd-order Butterworth high-pass at 100 Hz, 90 dB in the pass band, measured from
        /// 10 Hz to 20 kHz.
        /// </summary>
        string WriteButterworth()
        {
            string path = Path.Combine(folder, "highpass.frd");
            // The using block flushes and closes the file before OpenFile reads it.
            using (var writer = new StreamWriter(path))
            {
                writer.WriteLine("* 2nd-order Butterworth high-pass at 100 Hz");
                // 201 points at f = 10 · 2000^(i/200): i = 0 gives 10 Hz and i = 200 gives 20 kHz.
                for (int i = 0; i <= 200; i++)
                {
                    double f = 10 * Math.Pow(2000, i / 200.0);
                    double x = f / 100;
                    // |H| = x²/√(1+x⁴); at x = 1 this is 1/√2, so 100 Hz sits at about 86.99 dB.
                    double db = 90 + 20 * Math.Log10(x * x / Math.Sqrt(1 + x * x * x * x));
                    // At x → 0 the phase is 180 degrees, at x = 1 it is 180 - 90 = 90, and for
                    // large x it falls towards 0.
                    double phase = 180 - Math.Atan2(Math.Sqrt(2) * x, 1 - x * x) * 180 / Math.PI;
                    // "R" keeps full double precision, and the comma separator is one that Read
                    // accepts.
                    writer.WriteLine(f.ToString("R") + "," + db.ToString("R") + "," + phase.ToString("R"));
                }
            }
            return path;
        }

        CurveItem Curve(string tag)
        {
            // Calling Equals on tag avoids a null Tag. The result is null when no curve carries
            // the tag, which the tests use to confirm that a curve is absent.
            return chart.GraphPane.CurveList.FirstOrDefault(c => tag.Equals(c.Tag));
        }

        static double At(CurveItem curve, double frequency)
        {
            for (int k = 0; k < curve.NPts; k++)
            {
                // Returns the first point at or above the frequency; on the grid, 100 Hz is stored
                // exactly, so that point is 100 Hz itself.
                if (curve.Points[k].X >= frequency)
                {
                    return curve.Points[k].Y;
                }
            }
            throw new ArgumentException("no point at " + frequency);
        }

        ToolStripItem MenuItem(string name)
        {
            // Items[name] looks an item up by its Name, not by its Text.
            return ((MenuStrip)Actions.FindControl(form, "menuStrip1")).Items[name];
        }

        [Fact]
        public void OpenPlotsMinimumPhaseBesideMeasuredPhase()
        {
            Assert.False(MenuItem("exportToolStripMenuItem").Enabled);
            form.OpenFile(WriteButterworth());

            // With 0 decimals, the magnitude must round to -3, i.e. lie within 0.5 of it, since
            // the pass band is normalised to 0 dB.
            Assert.Equal(-3.0, At(Curve("Minimum-Phase Magnitude"), 100), 0);
            Assert.InRange(At(Curve("Minimum-Phase Phase"), 100), 86, 90);
            Assert.InRange(At(Curve("Measured Phase"), 100), 89, 91);
            // The two shaded regions lie below 10 Hz and above 20 kHz.
            Assert.Equal(2, chart.GraphPane.GraphObjList.Count);
            Assert.True(MenuItem("exportToolStripMenuItem").Enabled);
        }

        [Fact]
        public void FileWithoutUsableLineIsRefused()
        {
            string path = Path.Combine(folder, "bad.frd");
            // Both the semicolon line and the two-field line are reported, which leaves no data
            // line, so Read fails.
            File.WriteAllLines(path, new[] { "* no data", "100;90;0", "200 90" });
            Dialogs.Step messages = Dialogs.MessageBox("OK");

            Dialogs.Run(() => form.OpenFile(path), messages);

            Assert.Equal(2, messages.Count);
            // A failed Read returns from OpenFile before anything is plotted or enabled.
            Assert.Null(Curve("Minimum-Phase Phase"));
            Assert.False(MenuItem("exportToolStripMenuItem").Enabled);
        }

        [Fact]
        public void ExportCustomWritesAbsoluteLevelsAndDegrees()
        {
            form.OpenFile(WriteButterworth());
            string path = Path.Combine(folder, "export.frd");
            Dialogs.Step save = Dialogs.SaveAs(path, "Text Files (.FRD)");

            // Three modal dialogs appear in turn: the preset chooser, the custom settings form,
            // then the save dialog.
            Dialogs.Run(() => MenuItem("exportToolStripMenuItem").PerformClick(),
                Dialogs.Form("Export Minimum-Phase to File", f =>
                {
                    f.Controls.OfType<ComboBox>().Single().SelectedItem = "Custom";
                    Dialogs.ClickButton(f, "Accept");
                }),
                Dialogs.Form("Custom File Export Settings", f =>
                {
                    NumericUpDown[] updowns = f.Controls.OfType<NumericUpDown>().ToArray();
                    // In the order the controls collection lists them: start 100 Hz, stop 10 kHz,
                    // 21 points.
                    updowns[0].Value = 100;
                    updowns[1].Value = 10000;
                    updowns[2].Value = 21;
                    Dialogs.ClickButton(f, "Accept");
                }),
                save);

            Assert.Equal(1, save.Count);
            string[] lines = File.ReadAllLines(path);
            Assert.Equal("* Frequency    Magnitude    Phase", lines[0]);
            double[][] rows = lines.Skip(1).Select(l => l.Split(' ').Select(double.Parse).ToArray()).ToArray();
            // 21 log-spaced points from 100 Hz to 10 kHz, a tenth of a decade apart.
            Assert.Equal(21, rows.Length);
            for (int i = 0; i < rows.Length; i++)
            {
                // 100 · 10^(i/10): i = 10 gives 1 kHz and i = 20 gives 10 kHz.
                Assert.Equal(100 * Math.Pow(10, i / 10.0), rows[i][0], 4);
            }
            // Levels are absolute: 90 - 3 = 87 dB at the corner.
            Assert.Equal(87.0, rows[0][1], 0);
            Assert.InRange(rows[0][2], 86, 90);
            // Row 19 is about 7.9 kHz, deep in the pass band, so about 90 dB.
            Assert.Equal(90.0, rows[19][1], 0);
        }

        [Fact]
        public void ContextMenuSaveWritesPlottedMinimumPhase()
        {
            form.OpenFile(WriteButterworth());
            // Showing the menu runs the context menu builder, which adds the save item.
            chart.ContextMenuStrip.Show(chart, new Point(100, 100));
            ToolStripItem item = chart.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Save minimum phase response to file");
            string path = Path.Combine(folder, "saved.frd");
            Dialogs.Step save = Dialogs.SaveAs(path, "Text Files (.FRD)");
            Dialogs.Step messages = Dialogs.MessageBox("OK");

            Dialogs.Run(() => item.PerformClick(), save, messages);

            Assert.Equal(1, save.Count);
            Assert.Equal(0, messages.Count);
            CurveItem magnitude = Curve("Minimum-Phase Magnitude");
            CurveItem phase = Curve("Minimum-Phase Phase");
            string[] lines = File.ReadAllLines(path);
            // One line per plotted point, with no header line, unlike Export.
            Assert.Equal(magnitude.NPts, lines.Length);
            int k = FrequencyRange.DynamicFreqs.ToList().IndexOf(100);
            // Each line is the plotted frequency, magnitude and phase in default double
            // formatting, separated by spaces.
            Assert.Equal(magnitude.Points[k].X + " " + magnitude.Points[k].Y + " " + phase.Points[k].Y, lines[k]);
        }

        [Fact]
        public void ClickOnLegendEntryRemovesCurveAfterYes()
        {
            form.OpenFile(WriteButterworth());
            GraphPane pane = chart.GraphPane;
            int target = pane.CurveList.IndexOfTag("Measured Phase");
            Point entry = Point.Empty;
            using (Graphics g = chart.CreateGraphics())
            {
                // AxisChange and Draw lay the pane out so that Legend.Rect holds real pixel
                // bounds.
                pane.AxisChange(g);
                pane.Draw(g);
                RectangleF legend = pane.Legend.Rect;
                // Whole pixels inside the legend, whatever fonts place its corner between pixels.
                for (int x = (int)Math.Ceiling(legend.Left); x < legend.Right && entry.IsEmpty; x++)
                {
                    for (int y = (int)Math.Ceiling(legend.Top); y < legend.Bottom && entry.IsEmpty; y++)
                    {
                        int index;
                        // FindPoint reports which legend entry, if any, lies under the pixel; the
                        // scan stops at the first pixel on the target entry.
                        if (pane.Legend.FindPoint(new PointF(x, y), pane, pane.CalcScaleFactor(), out index) && index == target)
                        {
                            entry = new Point(x, y);
                        }
                    }
                }
            }
            Dialogs.Step yes = Dialogs.MessageBox("Yes");
            // OnMouseClick is protected, so reflection raises MouseClick just as a real click
            // would, reaching Form1's handler and Remove.Command.
            MethodInfo onMouseClick = typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance);

            // Removal waits for a Yes/No message box, answered here with Yes.
            Dialogs.Run(() => onMouseClick.Invoke(chart, new object[] { new MouseEventArgs(MouseButtons.Left, 1, entry.X, entry.Y, 0) }), yes);

            Assert.Equal(1, yes.Count);
            Assert.Null(Curve("Measured Phase"));
            Assert.NotNull(Curve("Minimum-Phase Phase"));
        }

        /// <summary>
        /// A Mono runtime function, resolved from the running process, that sets the arguments
        /// Environment.GetCommandLineArgs returns.
        /// </summary>
        [DllImport("__Internal")]
        static extern int mono_runtime_set_main_args(int argc, string[] argv);

        [Fact]
        public void HelpShowsHelpText()
        {
            // HelpForm finds its files beside the exe that Application.ExecutablePath names, the
            // first command-line argument; here the program's exe takes the test host's place.
            string[] args = Environment.GetCommandLineArgs();
            // Points the first argument at MinPhase.exe beside the test assembly.
            mono_runtime_set_main_args(1, new[] { Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MinPhase.exe") });
            try
            {
                Dialogs.Run(() => MenuItem("helpToolStripMenuItem").PerformClick());
                // The help window opens with Show, not modally, so Run has nothing to answer; the
                // form is then looked up by name.
                Form help = Actions.FindForm("HelpForm");
                RichTextBox text = (RichTextBox)Actions.FindControl(help, "helpRichTextBox");
                Assert.Contains("Bode's gain-phase relation", text.Text);
                help.Close();
            }
            finally
            {
                // Restores the host's own arguments, even when an assertion fails.
                mono_runtime_set_main_args(args.Length, args);
            }
        }
    }
}
