using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ZedGraph;

using MinPhase.Forms;

namespace MinPhase.Zedgraph
{
    /// <summary>
    /// This class provides an event handler method that exports the minimum phase curve data of a zedgraph control to a file. 
    /// The user selects a file name, and a file is created with one line of frequency, magnitude and phase per data point. 
    /// </summary>
    internal static class ZedgraphExport
    {
        ///<summary>
        /// Sender is the ToolStripDropDownItem invoking the event handler. Its Name selects the file type filter.
        /// The magnitude and phase curves tagged "Minimum-Phase" are written to the selected file.
        /// </summary>
        public static void ToFile(object sender, EventArgs e)
        {
            // The cast yields null for any other sender type, so the Name read below assumes a
            // ToolStripDropDownItem.
            ToolStripDropDownItem ddItem = sender as ToolStripDropDownItem;
            string name = ddItem.Name;

            //Open a SaveFileDialog box to allow the user to enter the filename.
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            switch (name)
            {
                case "minimumPhaseSPL":
                    {
                        saveFileDialog1.Filter = "Text Files (.FRD)|*.frd|All Files (*.*)|*.*";
                        break;
                    }
                // Any other item name leaves the dialog without a filter; the dialog still opens
                // afterwards.
                default:
                    {
                        MessageBox.Show("Ooops. This is the default. No option case to handle this.");
                        break;
                    }
            }


            saveFileDialog1.FilterIndex = 1;
            saveFileDialog1.CheckPathExists = true;
            DialogResult r = saveFileDialog1.ShowDialog();
            if (r == DialogResult.OK)
            {
                // Opening the writer creates or truncates the file before any curve data is known
                // to exist, so a missing curve leaves an empty file.
                StreamWriter writer = null;
                try
                {
                    writer = new StreamWriter(saveFileDialog1.FileName);
                    List<double> Freq, Mag, Phase;
                    // The form and control names must match the designer Name properties, not
                    // their captions.
                    GetCurve("Form1", "zedGraphControl1", "Minimum-Phase", out Freq, out Mag, out Phase);

                    // Only the frequency count is checked; writing assumes the magnitude and phase
                    // lists have at least as many entries.
                    if (Freq.Count > 0)
                    {
                        for(int k=0;k<Freq.Count;k++)
                        {
                            // ToString uses the current culture, so the decimal separator in the
                            // file follows the user's regional settings.
                            writer.WriteLine(Freq[k].ToString() + " " + Mag[k].ToString() + " " + Phase[k].ToString());
                        }
                        
                    }
                    else
                    {
                        MessageBox.Show("Curve data not found.");
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("Error saving {0}: {1}", saveFileDialog1.FileName, ex));
                }
                finally
                {
                    writer?.Close();
                }
            }
            saveFileDialog1.Dispose();
        }
        /// <summary>
        /// Collects the points of the curves tagged "&lt;tagPrepend&gt; Magnitude" and
        /// "&lt;tagPrepend&gt; Phase"; X values are taken from the magnitude curve only, so both
        /// curves must share the same frequency points in the same order.
        /// </summary>
        internal static void GetCurve(string formName, string zedgraphControlName, string tagPrepend, out List<double> Freq, out List<double> Mag, out List<double> Phase)
        {
            // FindForm returns null when no open form has this name, and FindControl then fails on
            // it.
            Form form1 = Actions.FindForm(formName);
            Control control = Actions.FindControl(form1, zedgraphControlName);
            ZedGraphControl zedGraph = (ZedGraphControl)control;

            List<CurveItem> curveitemlist = new List<CurveItem>();
            foreach (var item in zedGraph.GraphPane.CurveList)
            {
                curveitemlist.Add(item);
            }

            Freq = new List<double>();
            Mag = new List<double>();
            Phase = new List<double>();
            foreach (var item in curveitemlist)
            {
                // A curve with a null Tag throws here, which aborts the export through the
                // caller's catch.
                if (item.Tag.Equals(tagPrepend + " Magnitude"))
                {
                    for (int k = 0; k < item.NPts; k++)
                    {
                        PointPair pp = item.Points[k];
                        Freq.Add(pp.X);
                        Mag.Add(pp.Y);
                    }
                }

                if (item.Tag.Equals(tagPrepend + " Phase"))
                {
                    for (int k = 0; k < item.NPts; k++)
                    {
                        PointPair pp = item.Points[k];
                        Phase.Add (pp.Y);
                    }
                }
            }

        }   // end GetCurve


    }   // end class
}
