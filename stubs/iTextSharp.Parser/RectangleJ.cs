// Stand-in for iTextSharp 5's System.util.RectangleJ (stubs/iTextSharp.Parser): the region given to
// RegionTextRenderFilter, in PDF user space (points, origin bottom-left), as x, y, width, height.
// The LGPL iTextSharp port also has a System.util namespace; this type lives in this assembly.
namespace System.util
{
    public class RectangleJ
    {
        internal readonly float X, Y, Width, Height;

        public RectangleJ(float x, float y, float width, float height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        /// <summary>
        /// True when the segment (x1, y1)-(x2, y2) touches the rectangle, edges included. A
        /// rectangle with no width or no height touches nothing.
        /// </summary>
        internal bool IntersectsLine(double x1, double y1, double x2, double y2)
        {
            if (Width <= 0 || Height <= 0) return false;
            // Liang-Barsky clipping of the segment against the four edges.
            double t0 = 0, t1 = 1, dx = x2 - x1, dy = y2 - y1;
            double[] p = { -dx, dx, -dy, dy };
            double[] q = { x1 - X, X + Width - x1, y1 - Y, Y + Height - y1 };
            for (int i = 0; i < 4; i++)
            {
                if (p[i] == 0)
                {
                    if (q[i] < 0) return false;
                }
                else
                {
                    double t = q[i] / p[i];
                    if (p[i] < 0) { if (t > t1) return false; if (t > t0) t0 = t; }
                    else { if (t < t0) return false; if (t < t1) t1 = t; }
                }
            }
            return true;
        }
    }
}
