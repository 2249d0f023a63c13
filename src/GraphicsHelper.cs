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
        /// The screen's horizontal DPI over 96, e.g. 1.25 at 120 DPI; 1 when the screen cannot be
        /// read.
        /// </summary>
        public static double GetDpiScale()
        {
            try
            {
                using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                {
                    if (g.DpiX > 0)
                    {
                        return g.DpiX / 96.0;
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(String.Format("GraphicsHelper.GetDpiScale(): Cannot read the screen [{0}]", ex.Message));
            }
            return 1.0;
        }

        /// <summary>
        /// Draws the outline of a rectangle whose corners are quarter circles of the given radius.
        /// </summary>
        public static void DrawRoundedRectangle(Graphics g, Pen pen, float x, float y, float width, float height, float radius)
        {
            if (radius <= 0)
            {
                g.DrawRectangle(pen, x, y, width, height);
                return;
            }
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
