/*
 * Stores a triangle as three corner points and keeps its bounding rectangle in step with them: the
 * constructor and Shift both set the points, then call UpdateBounds to recompute the rectangle.
 */
using System;

namespace Pelretix.Ts.Core
{
    /// <summary>
    /// A tile of three corner points; its bounds are the smallest rectangle around them.
    /// </summary>
    public class TsTriangleTile : TsTile
    {
        private double _x1, _y1, _x2, _y2, _x3, _y3;

        /// <summary>
        /// Made once and changed in place, so a caller holding the Bounds object also sees later
        /// shifts.
        /// </summary>
        private TsRectangle bounds = new TsRectangle();

        public TsTriangleTile(double x1, double y1, double x2, double y2, double x3, double y3)
        {
            _x1 = x1;
            _y1 = y1;
            _x2 = x2;
            _y2 = y2;
            _x3 = x3;
            _y3 = y3;

            UpdateBounds();
        }

        public override TsRectangle Bounds
        {
            get { return bounds; }
        }

        private void UpdateBounds()
        {
            // E.g. corners (0,0), (10,0) and (5,8) give X1 0, Y1 0, X2 10 and Y2 8.
            bounds.X1 = Math.Min(_x1, Math.Min(_x2, _x3));
            bounds.Y1 = Math.Min(_y1, Math.Min(_y2, _y3));
            bounds.X2 = Math.Max(_x1, Math.Max(_x2, _x3));
            bounds.Y2 = Math.Max(_y1, Math.Max(_y2, _y3));
        }

        public override void Shift(double xOffset, double yOffset)
        {
            _x1 += xOffset;
            _x2 += xOffset;
            _x3 += xOffset;
            _y1 += yOffset;
            _y2 += yOffset;
            _y3 += yOffset;
            UpdateBounds();
        }
    }
}
