/*
 * Declares an empty Line class with no fields or methods.
 */
using System.Drawing.Drawing2D;
using ZedGraph;

namespace MinPhase.Zedgraph
{
    class Line
    {
    }
}
