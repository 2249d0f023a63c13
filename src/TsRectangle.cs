/*
 * A rectangle given by inclusive corners: width and height count both edges, so X1 0 and X2 1 give
 * width 2 and CenterX 1. Intersects also counts shared edges, so rectangles that only touch
 * intersect.
 */
using System;


namespace Pelretix.Ts.Core
{
    public class TsRectangle
	{
		public double X1, Y1, X2, Y2;

		public double CenterX { get { return this.X1 + this.Width / 2; } }
        public double CenterY { get { return this.Y1 + this.Height / 2; } }
        
		public double Width { get { return this.X2 - this.X1 + 1; } }
        public double Height { get { return this.Y2 - this.Y1 + 1; } }

        public bool Intersects(double x1, double y1, double x2, double y2)
        {
            if (this.Y2 < y1 || this.Y1 > y2 || this.X2 < x1 || this.X1 > x2)
            {
                return false;
            }
            return true;
        }
        
		public override string ToString()
		{
            return String.Format("TsRectangle({0},{1},{2},{3})", this.X1, this.Y1, this.X2, this.Y2);
		}
	}
}
