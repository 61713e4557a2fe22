/*
 * Draw adds a light gray box from xMin to xMax in X/Y2 scale coordinates. The box is clipped to
 * the chart area and drawn behind the grid; the method neither refreshes nor rescales the control.
 */
using System.Drawing;
using ZedGraph;
using MinPhase.FileIO;

namespace MinPhase.Zedgraph
{
    class Region
    {
        public static void Draw(ZedGraphControl myZGC, double xMin, double xMax, string regName)
        {

            BoxObj highpassPL = new BoxObj(
                xMin, 5, xMax - xMin, 120, Color.Empty, Color.LightGray);
            highpassPL.Location.CoordinateFrame = CoordType.AxisXY2Scale;
            highpassPL.Location.AlignH = AlignH.Left;
            highpassPL.Location.AlignV = AlignV.Top;
            highpassPL.IsClippedToChartRect = true;
            highpassPL.ZOrder = ZOrder.F_BehindGrid;
            myZGC.GraphPane.GraphObjList.Add(highpassPL);



        }

        
    }

}
