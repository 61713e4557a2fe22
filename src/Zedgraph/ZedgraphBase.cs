/*
 * Holds the per-curve display settings shared by graph data classes: tags, titles, colors, line
 * widths, dash styles and smoothing. The constructor calls the virtual Initialize, which sets
 * width 1.6, solid magnitude and dashed phase; an override runs before the derived constructor
 * body. Tag and title strings stay null until set.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Numerics;

namespace MinPhase.Zedgraph
{
    class ZedgraphBase
    {
        public string tagSPLMag;
        public string tagSPLPhase;
        public string titleSPLMag;
        public string titleSPLPhase;
        public Color colorSPLMag;
        public Color colorSPLPhase;
        public double splAdjust;     // extra spl adjustment for a provide graph 

        public float lineWidthSPLMag;    // 1.6
        public float lineWidthSPLPhase;  // 1.6
        public DashStyle dashStyleMag;
        public DashStyle dashStylePhase;

        public bool lineIsSmooth;
        public bool lineIsAntiAlias;
        public float lineSmoothTension;
       
        
        public ZedgraphBase()
        {
            Initialize();
        }


        public virtual void Initialize()
        {
            lineWidthSPLMag = 1.6f;
            lineWidthSPLPhase = 1.6f;
            dashStyleMag = DashStyle.Solid;
            dashStylePhase = DashStyle.Dash;
            lineIsSmooth = true;
            lineIsAntiAlias = true;
            lineSmoothTension = 1.0f;
        }

    }
}
