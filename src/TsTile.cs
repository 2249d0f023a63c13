/*
 * Base for tiles: subclasses supply bounds and shifting, while the default centre comes from the
 * bounds, the default hit test is the bounding rectangle and the distance to the origin is
 * measured from the centre.
 */
using System;

namespace Pelretix.Ts.Core
{
    public abstract class TsTile
    {
        public abstract TsRectangle Bounds { get; }
        public abstract void Shift(double xOffset, double yOffset);

        public virtual double CenterX { get { return Bounds.CenterX; } }
        public virtual double CenterY { get { return Bounds.CenterY; } }

        /// <summary>
        /// Edges count as inside, e.g. bounds 0..9 contain x = 9 but not 10.
        /// </summary>
        public virtual bool Contains(double x, double y) { if (x < Bounds.X1 || x > Bounds.X2 || y < Bounds.Y1 || y > Bounds.Y2) return false; return true; }

        public virtual double DistanceToOrigin
        {
            get
            {
                double dy;
                double dx = Math.Abs(this.CenterX);
                dy = Math.Abs(this.CenterY);
                return Math.Sqrt((dx * dx) + (dy * dy));
            }
        }
    }
}
