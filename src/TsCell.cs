/*
 * Groups one or more tiles under a MIDI note and caches their combined bounds, centre and smallest
 * tile distance to the origin, recomputing them each time Tiles is assigned. Hit tests and shifts
 * are passed on to the tiles. The musical properties walk from Space through its controller to the
 * current progression step and ask TsNote for names, degrees and scale membership, so Space must
 * be set before they are read.
 */
using System;
using System.Collections.Generic;

namespace Pelretix.Ts.Core
{
	public class TsCell
	{
	    private List<TsTile> _tiles;
	    private int _note = -1;

        private TsRectangle bounds = new TsRectangle();
	    private double distanceToOrigin;
	    private double centerX;
	    private double centerY;

		private TsSpace _space;
		private double _weight;

        /// <summary>
        /// Starts undefined: _note is -1 and the setter keeps it, so IsDefined is false.
        /// </summary>
        public TsCell()
        {
            Tiles  = new List<TsTile>();
            Note = _note;
		}

		public TsCell(TsTile tile, int note)
		{
            List<TsTile> list = new List<TsTile>();
            list.Add(tile);
            Tiles = list;
            Note = note;
		}

		/// <summary>
		/// The list is kept by reference and bounds are computed once here; a null list makes
		/// UpdateBounds throw.
		/// </summary>
		public TsCell(List<TsTile> tiles, int note)
		{
            Tiles = tiles;
            Note = note;
		}

		public List<TsTile> Tiles 
		{
			get { return _tiles; }
            set { _tiles = value; UpdateBounds(); }
		}

	    /// <summary>
	    /// True when any tile contains the point; a cell with no tiles contains nothing.
	    /// </summary>
	    public bool Contains(double x, double y)
	    {
	        foreach (TsTile tile in Tiles)
	        {
	            if (tile.Contains(x, y))
	                return true;
	        }
	        return false;
	    }

		public TsRectangle Bounds
		{
			get { return bounds; }
		}

	    /// <summary>
	    /// With no tiles the bounds stay inverted (X1 = MaxValue, X2 = MinValue), the distance is
	    /// MaxValue and the centre keeps its old value.
	    /// </summary>
	    public void UpdateBounds()
	    {
	        bounds.X1 = Double.MaxValue;
	        bounds.Y1 = Double.MaxValue;
	        bounds.X2 = Double.MinValue;
	        bounds.Y2 = Double.MinValue;
	        distanceToOrigin = Double.MaxValue;

	        foreach (TsTile tile in Tiles)
	        {
	            if (tile.Bounds.X1 < bounds.X1)
	                bounds.X1 = tile.Bounds.X1;
	            if (tile.Bounds.Y1 < bounds.Y1)
	                bounds.Y1 = tile.Bounds.Y1;

	            if (tile.Bounds.X2 > bounds.X2)
	                bounds.X2 = tile.Bounds.X2;
	            if (tile.Bounds.Y2 > bounds.Y2)
	                bounds.Y2 = tile.Bounds.Y2;

	            // The smallest tile distance wins.
	            if (tile.DistanceToOrigin < distanceToOrigin)
	                distanceToOrigin = tile.DistanceToOrigin;

                // Reread after each tile from the growing union, so the last iteration leaves the
                // centre of all tiles.
                centerX = Bounds.CenterX;
                centerY = Bounds.CenterY;
	        }
	    }

	    public double DistanceToOrigin
	    {
	        get { return distanceToOrigin; }
	    }

	    public double CenterX
	    {
	        get { return centerX; }
	    }

	    public double CenterY
	    {
	        get { return centerY; }
	    }

        /// <summary>
        /// Straight-line distance between the cached centres, e.g. (0,0) and (3,4) give 5.
        /// </summary>
        public double DistanceTo(TsCell cell)
        {
            double dy;
            double dx = Math.Abs(this.CenterX - cell.CenterX);
            dy = Math.Abs(this.CenterY - cell.centerY);
            return Math.Sqrt((dy * dy) + (dx * dx));
        }

	    public void Shift(double xOffset, double yOffset)
	    {
	        foreach (TsTile tile in Tiles)
	        {
	            tile.Shift(xOffset, yOffset);
	        }
	    }

		public string NoteName
		{
			get 
			{
                TsStep step = Space.Controller.Program.Progression.Step;
			    return TsNote.MidiNoteToName(Note, step.Scale, step.Key);
			}
		}

		public string ScaleDegree
		{
			get 
			{
                TsStep step = Space.Controller.Program.Progression.Step;
				return TsNote.MidiNoteToDegree(Note, step.Scale, step.Key);
			}
		}

		public int PitchClass 
		{
			// The C# remainder keeps the sign, so an undefined note (-1) gives -1; note 61 gives
			// 1.
			get { return Note % 12; }
		}

		public int Note 
		{
			get { return _note; }
	        set
	        {
	            // Any value outside MIDI range 0..127 becomes the undefined marker, e.g. 128 gives
	            // -1.
	            if (value < 0 || value > 127)
	            {
	                _note = -1;
	                return;
	            }
                _note = value;
	        }
		}

	    public bool IsEnabled
	    {
            get 
			{
                // Enabled only when the note is defined and TsNote places it in the current step's
                // scale and key; TsNote treats a missing scale or key as allowing every note.
                if (IsDefined)
				{
                    TsStep step = Space.Controller.Program.Progression.Step;
                    if (TsNote.IsInScaleKey(Note, step.Scale, step.Key))
					    return true;
				}
				return false;
			}
		}

	    public virtual bool IsDefined
	    {
	        get { return (_note != -1); }
	    }

		public TsSpace Space
		{
			get { return _space; }
			set { _space = value; }
		}

		public double Weight
		{
			get { return _weight; }
			set { _weight = value; }
		}
	}
}
