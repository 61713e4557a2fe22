/*
 * Removes curves from a graph, either interactively from a legend click or by tag or label.
 * Command hit-tests the mouse position; when that lands on a legend entry, it asks for
 * confirmation and passes that curve's tag to RemoveTag. Both removal methods drop only the first
 * match, then rescale and redraw.
 */
using System;
using System.Windows.Forms;
using ZedGraph;
using System.Drawing;

namespace MinPhase.Zedgraph
{
    public class Remove
    {
        public static bool Command(ZedGraphControl zedGraphControl, Graphics g, MouseEventArgs e)
        {
            bool removedElement = false;

            GraphPane pane = zedGraphControl.GraphPane;
            int index = int.MinValue;
            object nearestObject;

            // For a legend hit, the code uses index as the CurveList position of the clicked
            // entry.
            if (pane.FindNearestObject(e.Location, g, out nearestObject, out index))
            {
                // Check Legend Line
                if (nearestObject is Legend)
                {
                    if (pane.Legend != null && index >= 0)
                    {
                        LineItem li = (LineItem)pane.CurveList[index];
                        string tag = li.Tag.ToString();

                        DialogResult output = MessageBox.Show("Do you want to erase the curve "
                                                                + tag + "?",
                                                                "Curve Delete Request",
                                                                MessageBoxButtons.YesNoCancel);

                        // Only Yes removes the curve and makes the method return true; No and
                        // Cancel change nothing.
                        switch (output)
                        {
                            case DialogResult.Yes:
                                RemoveTag(zedGraphControl, tag);
                                removedElement = true;
                                break;
                            case DialogResult.No:
                                break;
                            case DialogResult.Cancel:
                                break;
                        }
                    }

                    return removedElement;
                }
            }
            return removedElement;
        }
        public static void RemoveTag(ZedGraphControl graph, string primaryTag)
        {
            int ix = graph.GraphPane.CurveList.IndexOfTag(primaryTag);

            if (ix != -1)
            {
                graph.GraphPane.CurveList.RemoveAt(ix);
            }
            graph.AxisChange();
            graph.Refresh();
        }
        public static void RemoveTitle(ZedGraphControl graph, string primaryTitle)
        {
            // IndexOf(string) matches the label text, not the Tag. Curves made by Curves.AddPPList
            // carry the title as label and the tag as Tag.
            int ix = graph.GraphPane.CurveList.IndexOf(primaryTitle);

            if (ix != -1)
            {
                graph.GraphPane.CurveList.RemoveAt(ix);
            }
            graph.AxisChange();
            graph.Refresh();
        }


    }

}
