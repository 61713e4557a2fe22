using System;
using System.Drawing;
using System.Windows.Forms;
using MinPhase.FileIO;
using MinPhase.Forms.Help;
using MinPhase.Transforms;
using MinPhase.Types;
using MinPhase.Zedgraph;

namespace MinPhase
{
    /// <summary>
    /// The main window: opens a measurement, computes its minimum phase, plots both phases and
    /// hands the result to the export, save and remove actions.
    /// </summary>
    public partial class Form1 : Form
    {
        Driver driver = new Driver();

        public Form1()
        {
            InitializeComponent();
            InitZedgraphs.SetZedgraphFormat(zedGraphControl1, 1, 100000);
            zedGraphControl1.ContextMenuBuilder += ZedgraphContextMenu.ContextMenuSaveSPL;
        }

        /// <summary>
        /// Reads the file, computes the minimum phase on the working grid and plots it beside the
        /// measured phase; a file that cannot be read leaves the chart as it was.
        /// </summary>
        public void OpenFile(string filename)
        {
            if (!driver.Read(filename))
            {
                return;
            }
            driver.filename = filename;
            driver.Interpolate();
            driver.NormalizeToZeroSPL();
            driver.AddMissingMagnitudes();
            driver.ConvertToNepers();

            // Step i spans point i to i+1; the last point has no step.
            double[] frequencies = FrequencyRange.DynamicFreqs;
            double[] deltaA = new double[frequencies.Length];
            for (int i = 0; i < frequencies.Length - 1; i++)
            {
                deltaA[i] = driver.nepers[i + 1] - driver.nepers[i];
            }
            driver.calculatedMinimumPhases = MinimumPhase.Tasks(deltaA, frequencies.Length);

            driver.minimumPhaseTF_DD = new DoubleDictionary();
            for (int i = 0; i < frequencies.Length; i++)
            {
                driver.minimumPhaseTF_DD.Add(frequencies[i], new double[] { driver.extendedMagnitudes[i], driver.calculatedMinimumPhases[i] });
            }

            Curves.AddSPL_DD(zedGraphControl1, new TransferFunction("Minimum-Phase", driver.minimumPhaseTF_DD, Color.Blue, Color.Red));
            Curves.AddMeasuredPhase(zedGraphControl1, frequencies, driver.interpolatedPhases, "Measured Phase", "Measured Phase", Color.Green);
            // Shade the ranges that the file did not cover.
            zedGraphControl1.GraphPane.GraphObjList.Clear();
            Zedgraph.Region.Draw(zedGraphControl1, 1, driver.FcHP, "Below measurement");
            Zedgraph.Region.Draw(zedGraphControl1, driver.FcLP, 100000, "Above measurement");
            zedGraphControl1.Refresh();
            exportToolStripMenuItem.Enabled = true;
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string filename = driver.GetFilename(openFileDialog1);
            if (filename != string.Empty)
            {
                OpenFile(filename);
            }
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new Export().Dialog(driver);
        }

        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new HelpForm().Show();
        }

        private void zedGraphControl1_MouseClick(object sender, MouseEventArgs e)
        {
            using (Graphics g = zedGraphControl1.CreateGraphics())
            {
                Remove.Command(zedGraphControl1, g, e);
            }
        }
    }
}
