/*
 * A tile whose bounds are a TsRectangle, 0,0 to 1,1 by default (2 by 2 under inclusive width).
 * Bounds returns the same object that Shift moves, so a caller holding it sees every shift.
 */
namespace Pelretix.Ts.Core
{
	public class TsRectangleTile : TsTile
	{
		public TsRectangleTile() : this(0, 0, 1, 1) {}
		
		TsRectangle _bounds = new TsRectangle();
		public TsRectangleTile(double x1, double y1, double x2, double y2)
		{
			_bounds.X1 = x1;
            _bounds.Y1 = y1;
            _bounds.X2 = x2;
            _bounds.Y2 = y2;
		}
		
		public override TsRectangle Bounds
		{
			get { return _bounds; }
		}

        public override void Shift(double xOffset, double yOffset)
        {
            _bounds.X1 += xOffset;
            _bounds.X2 += xOffset;
            _bounds.Y1 += yOffset;
            _bounds.Y2 += yOffset;
        }
    }


}
