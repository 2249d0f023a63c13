using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Pelretix.Ts.Core
{
    /// <summary>
    /// Screen scale and drawing helpers shared by the controls.
    /// </summary>
    public static class GraphicsHelper
    {
        /// <summary>
        /// The screen's horizontal DPI over 96, e.g. 1.25 at 120 DPI.
        /// </summary>
        public static double GetDpiScale()
        {
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
            {
                return g.DpiX / 96.0;
            }
        }

        /// <summary>
        /// Draws the outline of a rectangle whose corners are quarter circles of the given radius.
        /// </summary>
        public static void DrawRoundedRectangle(Graphics g, Pen pen, float x, float y, float width, float height, float radius)
        {
            float diameter = radius * 2;
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddArc(x, y, diameter, diameter, 180, 90);
                path.AddArc(x + width - diameter, y, diameter, diameter, 270, 90);
                path.AddArc(x + width - diameter, y + height - diameter, diameter, diameter, 0, 90);
                path.AddArc(x, y + height - diameter, diameter, diameter, 90, 90);
                path.CloseFigure();
                g.DrawPath(pen, path);
            }
        }
    }
}
