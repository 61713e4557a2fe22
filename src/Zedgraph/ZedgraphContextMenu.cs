/*
 * Handlers with the ContextMenuBuilder signature that edit a graph's right-click menu.
 * ContextMenuSaveSPL appends an item whose click calls ZedgraphExport.ToFile.
 * ContextMenuRemoveDefault deletes the item tagged set_default.
 */
using System;
using System.Windows.Forms;
using ZedGraph;
using System.Drawing;

namespace MinPhase.Zedgraph
{
    class ZedgraphContextMenu
    {
        #region CONTEXT MENU FUNCTIONS (rt click event)

        public static void ContextMenuSaveSPL(ZedGraphControl control, ContextMenuStrip menuStrip, Point mousePt, ZedGraphControl.ContextMenuObjectState objState)
        {
            ToolStripMenuItem item = new ToolStripMenuItem();
            item.Name = "minimumPhaseSPL";
            item.Tag = "minimumPhase";
            item.Text = "Save minimum phase response to file";
            item.Click += new System.EventHandler(ZedgraphExport.ToFile);
            menuStrip.Items.Add(item);
        }

        public static void ContextMenuRemoveDefault(ZedGraphControl control, ContextMenuStrip menuStrip, Point mousePt, ZedGraphControl.ContextMenuObjectState objState)
        {
            foreach (ToolStripMenuItem menuItem in menuStrip.Items)
            {
                if ((string)menuItem.Tag == "set_default")
                {
                    menuStrip.Items.Remove(menuItem);
                    // Stopping after the first removal is needed, because changing Items while the
                    // foreach enumerates it would invalidate the enumeration.
                    break;
                }
            }
        }
        #endregion
    }
}
