/*
 * Keeps one player's selected and sounding cells in a space and passes select, play and mute
 * events on to the player. Each overload that takes a MIDI note finds the cell through the space
 * and hands off to the cell overload. The cell overload expands root and chord into chord cells,
 * updates the selection or playing list, adds those cells to every view's next clip region, and
 * calls the matching player callback with their note numbers. Select replaces the whole selection,
 * while Play adds to the playing cells and Mute removes from them. Select, Play and Mute return at
 * once when no space is attached.
 */
using System;
using System.Collections.Generic;


namespace Pelretix.Ts.Core
{
	public class TsPlayerSpace
	{
		TsSpace _space;
		TsPlayer _player;
		TsCell _currentCell;
		List<TsCell> _selectedCells;
        List<TsCell> _playingCells;
		TsCell _selectedRoot;
		TsCell _playingRoot;
		
		public TsPlayerSpace()
		{
			_selectedCells = new List<TsCell>();
			_playingCells = new List<TsCell>();
		}
		
		public TsSpace Space
		{
			get { return _space; }
			set 
			{ 
				_space = value;
				// Setting null wipes the current cell, the selection and the playing cells through
				// Clear; assigning another space keeps the existing state.
				if (_space == null)
				{
					Clear();
				}
				
			}
		}
		
		public bool Disconnected
		{
			get
			{
				return this.Space == null;
			}
		}
		
		public TsPlayer Player
		{
			get { return _player; }
			set { _player = value; }
		}
		
		public TsCell CurrentCell
		{
			get { return _currentCell; }
			set { _currentCell = value; }
		}
		
		public List<TsCell> SelectedCells
		{
			get { return _selectedCells; }
			set { _selectedCells = value; }
		}

        public List<TsCell> PlayingCells
        {
            get { return _playingCells; }
            set { _playingCells = value; }
        }
		
		public TsCell SelectedRoot
		{
			get { return _selectedRoot; }
			set { _selectedRoot = value; }
		}
		
		public TsCell PlayingRoot
		{
			get { return _playingRoot; }
			set { _playingRoot = value; }
		}
		
		
		public void Select(TsCell root, TsChord chord, bool silent, bool slave)
		{
			if (Disconnected) { return; }
			
			// Only a non-slave call makes this player space the player's focus.
			if (!slave)
			{
				Player.FocusPlayerSpace = this;
			}
			
			// ClearSelected adds the old selection to each view's next clip region before emptying
			// it, so old and new cells both end up in that region.
			ClearSelected(slave);
			
			if (root != null)
			{
				_selectedRoot = root;
				List<int> notes = new List<int>();
				
				// The selection list is replaced by the list the space returns, so code holding
				// the previous list no longer sees the selection.
				_selectedCells = Space.GetChordCells(root, chord, false);
				
				foreach (TsSpaceView view in Space.Views)
				{
					view.AddCellsToNextClipRegion(_selectedCells);
				}
				
				foreach (TsCell cell in _selectedCells)
				{
					notes.Add(cell.Note);
				}
				
				// The player gets the root note plus every chord note, in the order GetChordCells
				// returned the cells.
				this.Player.OnSelect(root.Note, chord, silent, slave, notes);
			}
		}
		
		public void Select(int note, TsChord chord, bool silent, bool slave)
		{
			if (Disconnected) { return; }
			
			TsCell cell = Space.GetCellForMidiNote(note);
			if (cell != null)
			{
				Select(cell, chord, silent, slave);
			}
		}
		
		/// <summary>
		/// Unlike Select, nothing is cleared first: cells accumulate in _playingCells, so several
		/// chords can sound together and a shared cell is listed once per chord, while _playingRoot
		/// keeps only the latest root.
		/// </summary>
		public void Play(TsCell root, TsChord chord, int velocity, int blockAddress, int channel, bool silent, bool slave)
		{
			if (Disconnected) { return; }
			
			if (root != null)
			{
                _playingRoot = root;
				List<TsCell> cells;
				List<int> notes = new List<int>();
                
                cells = Space.GetChordCells(root, chord, false);
                _playingCells.AddRange(cells);
				
				foreach (TsSpaceView view in Space.Views)
				{
					view.AddCellsToNextClipRegion(cells);
				}
				
				foreach (TsCell cell in cells)
				{
					notes.Add(cell.Note);
				}
				
				this.Player.OnPlay(root.Note, chord, velocity, blockAddress, channel, silent, slave, notes);
			}
		}
		
		public void Play(int note, TsChord chord, int velocity, int blockAddress, int channel, bool silent, bool slave)
		{
			if (Disconnected) { return; }
			
			TsCell cell = Space.GetCellForMidiNote(note);
			if (cell != null)
			{
				Play(cell, chord, velocity, blockAddress, channel, silent, slave);
			}
		}
		
		public void Mute(TsCell root, TsChord chord, int blockAddress, int channel, bool silent, bool slave)
		{
			if (Disconnected) { return; }
			
			if (root != null)
			{
				List<TsCell> cells;
				List<int> notes = new List<int>();
				
				cells = Space.GetChordCells(root, chord, false);
				
				foreach (TsCell cell in cells)
				{
                    // List.Remove drops only the first match, so a cell added by two overlapping
                    // Play calls stays playing until it is muted a second time.
                    _playingCells.Remove(cell);
					notes.Add(cell.Note);
				}
				
				foreach (TsSpaceView view in Space.Views)
				{
					view.AddCellsToNextClipRegion(cells);
				}
				
				this.Player.OnMute(root.Note, chord, blockAddress, channel, silent, slave, notes);
				
				// The playing root is cleared even if other chords remain in _playingCells.
				_playingRoot = null;
			}
		}
		
		public void Mute(int note, TsChord chord, int blockAddress, int channel, bool silent, bool slave)
		{
			if (Disconnected) { return; }
			
			TsCell cell = Space.GetCellForMidiNote(note);
			if (cell != null)
			{
				Mute(cell, chord, blockAddress, channel, silent, slave);
			}
		}
		
		/// <summary>
		/// Mutes everything playing: notes come from all playing cells, those cells go to each
		/// view's clip region, then the list and root are reset and the player gets the overload
		/// without root or chord.
		/// </summary>
		public void Mute(int blockAddress, int channel, bool silent, bool slave)
		{
			if (Disconnected) { return; }
		
            List<int> notes = new List<int>();
			foreach (TsCell cell in _playingCells)
			{
				notes.Add(cell.Note);
			}
			
			foreach (TsSpaceView view in Space.Views)
			{
                view.AddCellsToNextClipRegion(_playingCells);
			}

            // Emptied only after the notes and the views have used the list.
            _playingCells.Clear();
			
			this._playingRoot = null;
			
			this.Player.OnMute(blockAddress, channel, silent, slave, notes);
		}
		
		/// <summary>
		/// Treats the call as non-slave.
		/// </summary>
		public void ClearSelected()
		{
		    ClearSelected(false);
		}
		
		public void ClearSelected(bool slave)
		{
		    foreach (TsSpaceView view in Space.Views)
			{
				view.AddCellsToNextClipRegion(_selectedCells);
			}
			
		    _selectedCells.Clear();
		    
		   	this._selectedRoot = null;
		    
		    // The player is told after the selection and root are reset, with the caller's slave
		    // flag.
		    Player.OnClearSelected(slave);
		}
		
		/// <summary>
		/// Both checks are linear searches of their lists.
		/// </summary>
		public bool IsSelected(TsCell cell) { return _selectedCells.Contains(cell); }
        public bool IsPlaying(TsCell cell) { return _playingCells.Contains(cell); }

		/// <summary>
		/// Resets local state only; no view clip region is updated and no player callback is made.
		/// </summary>
		public void Clear()
		{
			this._currentCell = null;
			this._selectedCells.Clear();
            this._playingCells.Clear();
			this._selectedRoot = null;
		}
	}
}
