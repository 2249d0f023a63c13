/*
 * Models a circular tile whose rectangular bounds are recomputed whenever the centre or radius
 * changes or the tile is shifted. Bounds and hit test both treat coordinates as whole cells, so a
 * circle at 10 with radius 5 spans 5 through 14 on each axis.
 */
using System;

namespace Pelretix.Ts.Core
{
    public class TsCircleTile : TsTile
    {
        private double _centerX;
        private double _centerY;
        private double _radius;

        public TsCircleTile() : this(0, 0, 1)
        {
        }

        /// <summary>
        /// Field initialisers run before any constructor body, so bounds exists when the
        /// constructor calls UpdateBounds.
        /// </summary>
        private TsRectangle bounds = new TsRectangle();

        public TsCircleTile(double x, double y, double radius)
        {
            _centerY = y;
            _centerX = x;
            _radius = radius;

            UpdateBounds();
        }

        public double Y
        {
            get { return _centerY; }
            set { _centerY = value; UpdateBounds(); }
        }

        public double X
        {
            get { return _centerX; }
            set { _centerX = value; UpdateBounds(); }
        }

        public double Radius
        {
            get { return _radius; }
            set { _radius = value; UpdateBounds(); }
        }

        public override TsRectangle Bounds
        {
            get { return bounds; }
        }

        // no rotation!
        private void UpdateBounds()
        {
            bounds.X1 = _centerX - _radius;
            bounds.Y1 = _centerY - _radius;
            // The -1 makes the upper edge inclusive: centre 10, radius 5 gives X2 = 14.
            bounds.X2 = _centerX + _radius - 1;
            bounds.Y2 = _centerY + _radius - 1;
        }

        public override bool Contains(double x, double y)
        {
            double distY;
            double distX;
            // Points below the centre are measured one closer, matching the bounds: with centre 10
            // and radius 5, x = 5 gives 4 and is inside, while x = 4 gives 5 and is outside.
            if (x >= X)
                distX = x - X;
            else
                distX = X - x - 1;
            if (y >= Y)
                distY = y - Y;
            else
                distY = Y - y - 1;
            double distance = Math.Sqrt(distX * distX + distY * distY);
            if (distance < _radius)
                return true;
            return false;
        }

        public override void Shift(double xOffset, double yOffset)
        {
            _centerX += xOffset;
            _centerY += yOffset;
            UpdateBounds();
        }
    }
}
