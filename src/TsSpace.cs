using System;
using System.Collections.Generic;

namespace Pelretix.Ts.Core
{
	/// <summary>
	/// A set of note cells laid out in space units: either an isomorphic matrix of round cells, one
	/// for each value of the Space domain, or a piano keyboard. The controller fills Views and
	/// PlayerSpaces when it connects the spaces.
	/// </summary>
	public class TsSpace
	{
		// Matrix layout, in pixels at the editor's fixed scale of 1.
		const int Columns = 13;
		const int Rows = 8;
		const double ColumnSpacing = 54;
		const double RowSpacing = 52;
		const double CellRadius = 24;

		// Piano layout: five octaves from C2 to C7, black keys on the upper part of the keys.
		const int LowestKey = 36;
		const int HighestKey = 96;
		const int WhiteKeyWidth = 16;
		const int BlackKeyWidth = 10;
		const int KeyHeight = 70;
		const int BlackKeyBottom = 28;

		TsController _controller;
		List<TsCell> _cells = new List<TsCell>();
		TsRectangle _bounds = new TsRectangle();
		List<TsSpaceView> _views = new List<TsSpaceView>();
		List<TsPlayerSpace> _playerSpaces = new List<TsPlayerSpace>();
		Dictionary<int, List<TsCell>> _cellsByNote = new Dictionary<int, List<TsCell>>();

		public TsSpace(TsController controller)
		{
			_controller = controller;
		}

		/// <summary>
		/// The matrix of a Space value: a step right adds UserData[0] semitones, a step up
		/// UserData[1], from the note UserData[2] at the lower left. Notes outside 0..127 get no
		/// cell.
		/// </summary>
		public static TsSpace CreateMatrix(TsController controller, TsParameterValue layout)
		{
			TsSpace space = new TsSpace(controller);
			int right = (int)layout.UserData[0];
			int up = (int)layout.UserData[1];
			int lowest = (int)layout.UserData[2];

			for (int row = 0; row < Rows; row++)
			{
				for (int column = 0; column < Columns; column++)
				{
					int note = lowest + column * right + row * up;
					if (note >= 0 && note <= 127)
					{
						space.Cells.Add(new TsCell(new TsCircleTile(column * ColumnSpacing, row * RowSpacing, CellRadius), note));
					}
				}
			}
			space.Update();
			return space;
		}

		/// <summary>
		/// The piano keyboard. A white key is a full-width lower tile plus an upper tile that
		/// stops short of its black neighbours, so that no two keys overlap.
		/// </summary>
		public static TsSpace CreatePiano(TsController controller)
		{
			TsSpace space = new TsSpace(controller);
			int left = 0;

			for (int note = LowestKey; note <= HighestKey; note++)
			{
				if (TsNote.IsBlackKey(note))
				{
					// Centred on the edge between the two white keys around it.
					space.Cells.Add(new TsCell(new TsRectangleTile(left - BlackKeyWidth / 2, BlackKeyBottom, left + BlackKeyWidth / 2 - 1, KeyHeight - 1), note));
				}
				else
				{
					int right = left + WhiteKeyWidth - 1;
					int upperLeft = left;
					int upperRight = right;
					if (note > LowestKey && TsNote.IsBlackKey(note - 1))
						upperLeft = left + BlackKeyWidth / 2;
					if (note < HighestKey && TsNote.IsBlackKey(note + 1))
						upperRight = right - BlackKeyWidth / 2;

					List<TsTile> tiles = new List<TsTile>();
					tiles.Add(new TsRectangleTile(left, 0, right, BlackKeyBottom - 1));
					tiles.Add(new TsRectangleTile(upperLeft, BlackKeyBottom, upperRight, KeyHeight - 1));
					space.Cells.Add(new TsCell(tiles, note));
					left += WhiteKeyWidth;
				}
			}
			space.Update();
			return space;
		}

		/// <summary>
		/// Sets each cell's space, indexes the cells by note and takes the union of their bounds.
		/// </summary>
		void Update()
		{
			_bounds.X1 = Double.MaxValue;
			_bounds.Y1 = Double.MaxValue;
			_bounds.X2 = Double.MinValue;
			_bounds.Y2 = Double.MinValue;
			_cellsByNote.Clear();

			foreach (TsCell cell in _cells)
			{
				cell.Space = this;
				_bounds.X1 = Math.Min(_bounds.X1, cell.Bounds.X1);
				_bounds.Y1 = Math.Min(_bounds.Y1, cell.Bounds.Y1);
				_bounds.X2 = Math.Max(_bounds.X2, cell.Bounds.X2);
				_bounds.Y2 = Math.Max(_bounds.Y2, cell.Bounds.Y2);

				if (cell.IsDefined)
				{
					List<TsCell> list;
					if (!_cellsByNote.TryGetValue(cell.Note, out list))
					{
						list = new List<TsCell>();
						_cellsByNote.Add(cell.Note, list);
					}
					list.Add(cell);
				}
			}
		}

		public TsController Controller
		{
			get { return _controller; }
		}

		public List<TsCell> Cells
		{
			get { return _cells; }
		}

		public TsRectangle Bounds
		{
			get { return _bounds; }
		}

		public double Width
		{
			get { return _bounds.Width; }
		}

		public double Height
		{
			get { return _bounds.Height; }
		}

		public List<TsSpaceView> Views
		{
			get { return _views; }
		}

		public List<TsPlayerSpace> PlayerSpaces
		{
			get { return _playerSpaces; }
		}

		/// <summary>
		/// The defined cell whose tiles contain the point, or null.
		/// </summary>
		public TsCell CellAt(double x, double y)
		{
			foreach (TsCell cell in _cells)
			{
				if (cell.IsDefined && cell.Contains(x, y))
					return cell;
			}
			return null;
		}

		/// <summary>
		/// The cell that plays the note, or null; of several, the one nearest the origin.
		/// </summary>
		public TsCell GetCellForMidiNote(int note)
		{
			TsCell nearest = null;
			List<TsCell> list;
			if (_cellsByNote.TryGetValue(note, out list))
			{
				foreach (TsCell cell in list)
				{
					if (nearest == null || cell.DistanceToOrigin < nearest.DistanceToOrigin)
						nearest = cell;
				}
			}
			return nearest;
		}

		/// <summary>
		/// The cells that sound the chord on the root: the root alone when chord is null, else for
		/// each interval the cell of root + interval, moved by the voicing's octave, nearest the
		/// root cell. Notes the space lacks are left out. With enabledOnly set, so are the notes
		/// outside the current step's scale and key.
		/// </summary>
		public List<TsCell> GetChordCells(TsCell root, TsChord chord, bool enabledOnly)
		{
			List<TsCell> cells = new List<TsCell>();
			if (root == null)
				return cells;

			if (chord == null)
			{
				cells.Add(root);
			}
			else
			{
				for (int i = 0; i < chord.Intervals.Count; i++)
				{
					int note = root.Note + chord.Intervals[i];
					if (i < chord.Voicings.Count)
						note += 12 * chord.Voicings[i];

					TsCell nearest = null;
					List<TsCell> list;
					if (_cellsByNote.TryGetValue(note, out list))
					{
						foreach (TsCell cell in list)
						{
							if (nearest == null || root.DistanceTo(cell) < root.DistanceTo(nearest))
								nearest = cell;
						}
					}
					if (nearest != null && !cells.Contains(nearest))
						cells.Add(nearest);
				}
			}

			if (enabledOnly)
				cells.RemoveAll(delegate(TsCell cell) { return !cell.IsEnabled; });
			return cells;
		}
	}
}
