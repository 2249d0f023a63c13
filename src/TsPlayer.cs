/*
 * Tracks one player's selected and sounding notes across two spaces, the matrix space at position
 * 0 and the piano space at position 1. Select, Play and Mute forward to whichever space has focus,
 * which starts as the matrix space. The On methods record the result, send MIDI note on and off
 * through the controller's device unless silent, and repeat the action on every other space with
 * silent and slave set. Calls marked slave change nothing in the On methods.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Pelretix.Ts.Core
{
	public class TsPlayer
	{
		private string name;

		int selectedRootNote;
		int playingRootNote;
		int playingVelocity;

		TsChord selectedChord;
		TsChord playingChord;

		TsController controller;

		List<TsPlayerSpace> playerSpaces = new List<TsPlayerSpace>();

		TsPlayerSpace focusPlayerSpace;

		List<int> selection = new List<int>();
		List<int> playing = new List<int>();

		System.Drawing.Brush brush;

		/// <summary>
		/// Both spaces are added before MatrixPlayerSpace and PianoPlayerSpace are read, since
		/// those read positions 0 and 1.
		/// </summary>
		public TsPlayer(TsController controller, string name)
		{
			this.name = name;
			brush = new SolidBrush(Color.Orange);

			PlayerSpaces.Add(new TsPlayerSpace());
			PlayerSpaces.Add(new TsPlayerSpace());

			MatrixPlayerSpace.Player = this;
			PianoPlayerSpace.Player = this;

			FocusPlayerSpace = MatrixPlayerSpace;

			Controller = controller;
		}

		/// <summary>
		/// Disposes the default orange brush and keeps the caller's brush itself in its place.
		/// </summary>
		public TsPlayer(TsController controller, string name, Brush brush) : this(controller, name)
		{
			this.brush.Dispose();
			this.brush = brush;
		}

		public string Name
		{
			get { return name; }
		}

		public override string ToString()
		{
			return name; 
		}

		public TsPlayerSpace MatrixPlayerSpace { get { return PlayerSpaces[0]; } }
		public TsPlayerSpace PianoPlayerSpace { get { return PlayerSpaces[1]; } }

		public Brush Brush
		{
			get { return brush; }
			set { brush = value; }
		}

		public TsController Controller
		{
			get { return controller; }
			private set { controller = value; }
		}

		public List<TsPlayerSpace> PlayerSpaces
		{
			get { return playerSpaces; }
			set { playerSpaces = value; }
		}

		public TsPlayerSpace FocusPlayerSpace
		{
			get { return focusPlayerSpace; }
			set { focusPlayerSpace = value; }
		}

		public int PlayingRootNote { get { return playingRootNote; } }
		public int PlayingVelocity { get { return playingVelocity; } }

		public TsChord SelectedChord			{ get { return selectedChord; } }
		public TsChord PlayingChord				{ get { return playingChord; } }
		
		public int SelectedRootNote { get { return selectedRootNote; } }

		public List<int> SelectedNotes
		{
			get { return selection; }
			set { selection = value; }
		}

		public List<int> PlayingNotes
		{
			get { return playing; }
			set { playing = value; }
		}

		public void Select(int note, TsChord chord)
		{
			Select(note, chord, false); 
		}

		public void Select(int note, TsChord chord, bool silent)
		{
			FocusPlayerSpace.Select(note, chord, silent, false);
		}

		public void Play(int note, TsChord chord, int velocity, int blockAddress, int channel)
		{
			Play(note, chord, velocity, blockAddress, channel, false);
		}

		/// <summary>
		/// A chord first mutes everything on the focused space, so it replaces what sounds; a
		/// single note, with a null chord, is added to what sounds.
		/// </summary>
		public void Play(int note, TsChord chord, int velocity, int blockAddress, int channel, bool silent)
		{
			if (chord != null)
			{
				Mute(blockAddress, channel, silent);
			}
			FocusPlayerSpace.Play(note, chord, velocity, blockAddress, channel, silent, false);
		}

		public void Mute(int blockAddress, int channel)
		{
			Mute(blockAddress, channel, false);
		}

		public void Mute(int blockAddress, int channel, bool silent)
		{
			FocusPlayerSpace.Mute(blockAddress, channel, silent, false);
		}
		
		public void Mute(int note, TsChord chord, int blockAddress, int channel)
		{
			Mute(note, chord, blockAddress, channel, false);
		}

		/// <summary>
		/// A chord release counts only for the current playing root. Example: a chord on 60, then a
		/// chord on 64; releasing 60 does nothing because the root is now 64.
		/// </summary>
		public void Mute(int note, TsChord chord, int blockAddress, int channel, bool silent)
		{
			if (note == PlayingRootNote || chord == null)
			{
				FocusPlayerSpace.Mute(note, chord, blockAddress, channel, silent, false);
			}
		}

		/// <summary>
		/// Other spaces are cleared only when connected, whereas OnSelect mirrors to every other
		/// space.
		/// </summary>
		public void OnClearSelected(bool slave)
		{
			if (!slave)
			{

				selection.Clear();
				selectedRootNote = 0;
				selectedChord = null;

				foreach (TsPlayerSpace playerSpace in playerSpaces)
				{
					if (playerSpace != focusPlayerSpace && !playerSpace.Disconnected)
					{
						playerSpace.ClearSelected(true);
					}
				}
			}
		}

		/// <summary>
		/// The selection is replaced with the given notes, not extended.
		/// </summary>
		public void OnSelect(int root, TsChord chord, bool silent, bool slave, List<int> notes)
		{
			if (!slave)
			{
				selectedRootNote = root;
				selectedChord = chord;

				selection.Clear();
				selection.AddRange(notes);

				foreach (TsPlayerSpace playerSpace in playerSpaces)
				{
					if (playerSpace != focusPlayerSpace)
					{
						playerSpace.Select(root, chord, true, true);
					}
				}
			}
		}

		/// <summary>
		/// Notes are appended to PlayingNotes, and each gets a note-on with zero delay, so they all
		/// start together.
		/// </summary>
		public void OnPlay(int root, TsChord chord, int velocity, int blockAddress, int channel, bool silent, bool slave, List<int> notes)
		{
			if (!slave)
			{
				playingRootNote = root;
				playingChord = chord;
				playingVelocity = velocity;
				playing.AddRange(notes);

				if (!silent)
				{
					float delay = 0;

					foreach (int pitch in notes)
					{
						Controller.MidiDevice.NoteOn(0, pitch, velocity, blockAddress, channel, delay);
					}
				}

				foreach (TsPlayerSpace playerSpace in playerSpaces)
				{
					if (playerSpace != focusPlayerSpace)
					{
						playerSpace.Play(root, chord, velocity, blockAddress, channel, true, true);
					}
				}
			}
		}

		/// <summary>
		/// List.Remove drops one occurrence per pitch, so a pitch listed twice stays listed after
		/// one release.
		/// </summary>
		public void OnMute(int root, TsChord chord, int blockAddress, int channel, bool silent, bool slave, List<int> notes)
		{
			if (!slave)
			{
				playingRootNote = 0;
				playingChord = null;
				playingVelocity = 0;

				foreach (int pitch in notes)
				{
					playing.Remove(pitch);
				}

				if (!silent)
				{
					foreach (int pitch in notes)
					{
						Controller.MidiDevice.NoteOff(0, pitch, blockAddress, channel, 0f); 
					}
				}

				foreach (TsPlayerSpace playerSpace in playerSpaces)
				{
					if (playerSpace != focusPlayerSpace)
					{
						playerSpace.Mute(root, chord, blockAddress, channel, true, true);
					}
				}
			}
		}

		/// <summary>
		/// Clears every playing note but sends note-off only for the pitches passed in.
		/// </summary>
		public void OnMute(int blockAddress, int channel, bool silent, bool slave, List<int> notes)
		{
			if (!slave)
			{
				playingRootNote = 0;
				playingChord = null;
				playingVelocity = 0;

				playing.Clear();

				if (!silent)
				{
					foreach (int pitch in notes)
					{
						Controller.MidiDevice.NoteOff(0, pitch, blockAddress, channel, 0f);
					}
				}

				foreach (TsPlayerSpace playerSpace in playerSpaces)
				{
					if (playerSpace != focusPlayerSpace)
					{
						playerSpace.Mute(blockAddress, channel, true, true);
					}
				}
			}
		}

		public void Clear()
		{
			foreach (TsPlayerSpace playerSpace in playerSpaces)
			{
				playerSpace.Clear();
			}
			
			selection.Clear();
			playing.Clear();

			selectedRootNote = 0;
			playingRootNote = 0;
			playingVelocity = 0;
			
			selectedChord = null;
			playingChord = null;
		}

		/// <summary>
		/// A copy is taken because OnMute clears the live list and OnPlay appends to it; each note
		/// is replayed alone, with no chord, at velocity 100.
		/// </summary>
		public void ReplayNotes(int blockAddress, int channel, bool silent)
		{
			List<int> notes = new List<int>();
			
			notes.AddRange(playing);

			Mute(blockAddress, channel, silent);

			foreach (int note in notes)
			{
				FocusPlayerSpace.Play(note, null, 100, blockAddress, channel, silent, false);
			}
		}

		public void RefreshPlayerSpaces()
		{
			// Replays silently with -1 for the block address and the channel, which only rebuilds the
			// space state without sending MIDI.
			ReplayNotes(-1, -1, true);
		}
	}
}
