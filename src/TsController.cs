using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace Pelretix.Ts.Core
{
	/// <summary>
	/// The plug-in behind IPlugin: it owns the parameter domains, the programs, the players and the
	/// spaces, answers the host, and handles the editor's mouse, MIDI input and the step sequencer.
	/// Calls that read or change the model lock this object, as the editor's handlers do.
	/// </summary>
	public class TsController : IPlugin
	{
		const int ProgramCount = 16;
		const int MouseChannel = 0;
		const int MouseVelocity = 100;
		const int SequencerChannel = 0;
		const int AllNotesOffController = 123;

		TsParameterDomains domains;
		IHost host;
		TsEditor editor;
		TsMidiDevice midiDevice;
		bool suspended;

		List<TsProgram> programs;
		int programIndex;
		DateTime programTimeStamp = DateTime.Now;

		TsPlayer mousePlayer;
		TsPlayer inputPlayer;
		List<TsPlayer> players = new List<TsPlayer>();

		TsSpace pianoSpace;
		TsSpace matrixSpace;
		TsParameterValue connectedLayout;
		Dictionary<int, TsSpace> matrixSpaces = new Dictionary<int, TsSpace>();

		// The cell the mouse last selected, the cell its held button plays at, and whether it is held.
		TsCell cursorCell;
		TsCell mouseCell;
		bool mouseButtonHeld;

		// The input note whose chord the input player plays, and the channel it plays on.
		int inputTriggerNote = -1;
		int inputChannel;

		double bpm = 120;
		int timeSignatureNumerator = 4;
		int timeSignatureDenominator = 4;
		int bar;
		int beat;
		TransportModes transportMode = TransportModes.Stopped;
		TsStep sequencerStep;
		long sequencerLoop;

		public TsController()
		{
			// TsProgram's constructor reads the domains, and Program stays null until the list of
			// programs is complete.
			domains = new TsParameterDomains(this);
			midiDevice = new TsMidiDevice(this);

			List<TsProgram> list = new List<TsProgram>();
			for (int i = 0; i < ProgramCount; i++)
			{
				TsProgram program = new TsProgram("Program " + (i + 1), this);
				program.Index = i;
				list.Add(program);
			}
			programs = list;
			programIndex = 0;

			mousePlayer = new TsPlayer(this, "Mouse", new SolidBrush(Color.Orange));
			inputPlayer = new TsPlayer(this, "Midi", new SolidBrush(Color.YellowGreen));
			players.Add(mousePlayer);
			players.Add(inputPlayer);

			pianoSpace = TsSpace.CreatePiano(this);
			Activate();
		}

		#region Properties

		public TsParameterDomains Domains
		{
			get { return domains; }
		}

		public IHost Host
		{
			get { return host; }
		}

		public TsEditor Editor
		{
			get { return editor; }
			set { editor = value; }
		}

		public TsMidiDevice MidiDevice
		{
			get { return midiDevice; }
		}

		/// <summary>
		/// Set while state loads: parameter and step changes then run no actions.
		/// </summary>
		public bool Suspended
		{
			get { return suspended; }
			set { suspended = value; }
		}

		public List<TsProgram> Programs
		{
			get { return programs; }
		}

		public int ProgramIndex
		{
			get { return programIndex; }
		}

		public TsProgram Program
		{
			get
			{
				if (programs != null && programIndex >= 0 && programIndex < programs.Count)
					return programs[programIndex];
				return null;
			}
		}

		/// <summary>
		/// Moves when the list of programs or a name changes.
		/// </summary>
		public DateTime ProgramTimeStamp
		{
			get { return programTimeStamp; }
		}

		public double Bpm
		{
			get { return bpm; }
		}

		public int TimeSignatureNumerator
		{
			get { return timeSignatureNumerator; }
		}

		public int TimeSignatureDenominator
		{
			get { return timeSignatureDenominator; }
		}

		/// <summary>
		/// Zero-based bar of the host position.
		/// </summary>
		public int Bar
		{
			get { return bar; }
		}

		/// <summary>
		/// Zero-based beat within the bar.
		/// </summary>
		public int Beat
		{
			get { return beat; }
		}

		/// <summary>
		/// Going to Armed or Stopped mutes what the sequencer plays.
		/// </summary>
		public TransportModes TransportMode
		{
			get { return transportMode; }
			set
			{
				lock (this)
				{
					transportMode = value;
					sequencerStep = null;
					if (value != TransportModes.Playing)
						inputPlayer.Mute(0, inputChannel);
					UpdateEditor(false);
				}
			}
		}

		#endregion

		#region IPlugin: host, parameters and programs

		public void SetHost(IHost host)
		{
			this.host = host;
		}

		public IHost GetHost()
		{
			return host;
		}

		public void SetParameterValue(int index, float value)
		{
			lock (this)
			{
				Program.SetParameter(index, value, true);
			}
		}

		public float GetParameterValue(int index)
		{
			lock (this)
			{
				return Program.GetParameter(index).Value;
			}
		}

		public float GetParameterValue(int index, out string displayValue)
		{
			lock (this)
			{
				TsParameterValue value = Program.GetParameter(index);
				displayValue = value.DisplayValue;
				return value.Value;
			}
		}

		public string GetParameterDisplayValue(int index)
		{
			lock (this)
			{
				return Program.GetParameter(index).DisplayValue;
			}
		}

		public string GetParameterLabel(int index)
		{
			return domains.List[index].Label;
		}

		public string GetParameterName(int index)
		{
			return domains.List[index].Name;
		}

		public void SetProgram(int index)
		{
			SetProgram(index, false, true);
		}

		/// <summary>
		/// Mutes what plays and makes the program current; notifyHost tells the host to reread its
		/// display.
		/// </summary>
		public void SetProgram(int index, bool notifyHost, bool updateEditor)
		{
			lock (this)
			{
				if (index < 0 || index >= programs.Count)
					return;
				if (index != programIndex)
				{
					MuteAll();
					programIndex = index;
					Activate();
				}
				if (updateEditor)
					UpdateEditor(true);
			}
			if (notifyHost && host != null)
				host.UpdateHostDisplay();
		}

		public int GetProgram()
		{
			return programIndex;
		}

		public string GetProgramName()
		{
			lock (this)
			{
				return Program.Name;
			}
		}

		public void SetProgramName(string name)
		{
			lock (this)
			{
				Program.Name = name;
				programTimeStamp = DateTime.Now;
				UpdateEditor(false);
			}
			if (host != null)
				host.UpdateHostDisplay();
		}

		/// <summary>
		/// The name of the program at index, or null past the end of the list; the category is not
		/// used.
		/// </summary>
		public string GetProgramNameIndexed(int category, int index)
		{
			lock (this)
			{
				if (index >= 0 && index < programs.Count)
					return programs[index].Name;
				return null;
			}
		}

		/// <summary>
		/// Makes the current program's settings show: its step index filter, its spaces and its
		/// values in the editor's combos.
		/// </summary>
		void Activate()
		{
			domains.StepIndex.Filter = Program.Progression;
			sequencerStep = null;
			ConnectSpaces();
			foreach (TsParameterDomain domain in domains.List)
			{
				domain.ValueTimeStamp = DateTime.Now;
			}
		}

		#endregion

		#region IPlugin: state

		/// <summary>
		/// The current program's XML when isPreset, else every program and the current index.
		/// </summary>
		public string GetChunk(bool isPreset)
		{
			lock (this)
			{
				if (isPreset)
					return Program.GetXml();

				StringBuilder sb = new StringBuilder();
				sb.Append("<bnk>");
				sb.Append("<id>");
				sb.Append(programIndex);
				sb.Append("</id>");
				sb.Append("<pgms>");
				foreach (TsProgram program in programs)
				{
					sb.Append(program.GetXml());
				}
				sb.Append("</pgms>");
				sb.Append("</bnk>");
				return sb.ToString();
			}
		}

		/// <summary>
		/// Restores what GetChunk made. XML that fails to load returns false and leaves the state as
		/// it was.
		/// </summary>
		public bool SetChunk(string xml, bool isPreset)
		{
			bool loaded;
			lock (this)
			{
				MuteAll();
				string previous = GetChunk(false);
				try
				{
					loaded = LoadChunk(xml, isPreset);
				}
				catch (Exception ex)
				{
					System.Diagnostics.Debug.WriteLine(String.Format("TsController.SetChunk(): Error while loading [{0}]", ex.Message));
					LoadChunk(previous, false);
					loaded = false;
				}
				programTimeStamp = DateTime.Now;
				Activate();
				// Loading sent every program's values; the host keeps the current program's.
				if (host != null)
					Program.UpdateHostParameters();
				UpdateEditor(true);
			}
			if (loaded && host != null)
				host.UpdateHostDisplay();
			return loaded;
		}

		/// <summary>
		/// Loads each program while it is the current one, since the parsing code reads Program.
		/// </summary>
		bool LoadChunk(string xml, bool isPreset)
		{
			bool loaded = false;
			int current = programIndex;
			suspended = true;
			try
			{
				using (StringReader sr = new StringReader(xml))
				using (XmlTextReader xr = new XmlTextReader(sr))
				{
					xr.MoveToContent();
					if (isPreset && xr.IsStartElement("pgm"))
					{
						Program.SetXml(xr);
						loaded = true;
					}
					else if (!isPreset && xr.IsStartElement("bnk"))
					{
						xr.ReadStartElement("bnk");
						while (xr.IsStartElement())
						{
							if (xr.IsStartElement("id"))
							{
								current = int.Parse(xr.ReadElementString("id"));
							}
							else if (xr.IsStartElement("pgms"))
							{
								xr.ReadStartElement("pgms");
								for (int i = 0; xr.IsStartElement("pgm"); i++)
								{
									if (i < programs.Count)
									{
										programIndex = i;
										programs[i].SetXml(xr);
									}
									else
									{
										xr.ReadOuterXml();
									}
								}
								xr.ReadEndElement();
							}
							else
							{
								xr.ReadOuterXml();
							}
						}
						xr.ReadEndElement();
						loaded = true;
					}
				}
			}
			finally
			{
				programIndex = (current >= 0 && current < programs.Count) ? current : 0;
				suspended = false;
			}
			return loaded;
		}

		#endregion

		#region IPlugin: time, editor and MIDI input

		/// <summary>
		/// Keeps tempo, time signature and position, moves the transport with the host's, and while
		/// Playing makes the step at the position current.
		/// </summary>
		public void SetTimeInfo(long samplePosition, double tempo, int numerator, int denominator, double ppqPosition, bool playing)
		{
			lock (this)
			{
				bpm = tempo;
				if (numerator > 0)
					timeSignatureNumerator = numerator;
				if (denominator > 0)
					timeSignatureDenominator = denominator;

				// ppqPosition counts quarter notes; a beat lasts 4 / denominator of them.
				double beats = Math.Max(0, ppqPosition) * timeSignatureDenominator / 4.0;
				bar = (int)Math.Floor(beats / timeSignatureNumerator);
				beat = (int)Math.Floor(beats - (double)bar * timeSignatureNumerator);

				if (transportMode == TransportModes.Armed && playing)
					TransportMode = TransportModes.Playing;
				else if (transportMode == TransportModes.Playing && !playing)
					TransportMode = TransportModes.Armed;

				if (transportMode == TransportModes.Playing)
					FollowHost(Math.Max(0, ppqPosition));
			}
		}

		/// <summary>
		/// Enters the step at the position through the StepIndex parameter, again each time the
		/// loop comes round to it.
		/// </summary>
		void FollowHost(double ppqPosition)
		{
			double ppqBarLength = timeSignatureNumerator * 4.0 / timeSignatureDenominator;
			TsProgression progression = Program.Progression;
			double stepDuration, positionInStep;
			TsStep step = progression.FindStepAt(ppqPosition, ppqBarLength, out stepDuration, out positionInStep);
			if (step == null)
				return;

			long loop = (long)Math.Floor(ppqPosition / progression.PpqDuration(ppqBarLength));
			if (step != sequencerStep || loop != sequencerLoop)
			{
				sequencerStep = step;
				sequencerLoop = loop;
				Program.SetParameter((int)ParameterTypes.StepIndex, domains.StepIndex.Values[step.Index], false, true);
			}
		}

		public void GetEditorWindowPos(ref int x, ref int y, ref int width, ref int height)
		{
			Rectangle bounds = TsEditor.GetDefaultWindowPos();
			x = bounds.X;
			y = bounds.Y;
			width = bounds.Width;
			height = bounds.Height;
		}

		/// <summary>
		/// Starts the editor the first time; no lock is held while the editor thread is waited on.
		/// </summary>
		public void OpenEditor(IntPtr hostWindow)
		{
			if (editor == null)
				TsEditor.Start(this);
			ConnectSpaces();
			editor.Open(hostWindow);
		}

		public void CloseEditor()
		{
			if (editor != null)
				editor.Close();
		}

		/// <summary>
		/// The host's idle call: asks the editor for a redraw.
		/// </summary>
		public void Ping()
		{
			UpdateEditor(false);
		}

		public void UpdateEditor(bool full)
		{
			if (editor != null)
				editor.Redraw(full);
		}

		/// <summary>
		/// Handles MIDI from the host as the input mode says; mode below 0 takes the program's
		/// MidiInputMode value. Messages other than notes go on to the host unaltered.
		/// </summary>
		public void SendMidiToPlugin(int channel, int command, int data1, int data2, int blockAddress, int deltaFrames, int mode)
		{
			lock (this)
			{
				TsMidiInputModeParameterDomain modes = domains.MidiInputMode;
				TsParameterValue inputMode = mode < 0 ? Program.GetParameter(ParameterTypes.MidiInputMode) : modes.Values[mode];
				bool noteOn = command == TsMidiDevice.NoteOnCommand && data2 > 0;
				bool noteOff = command == TsMidiDevice.NoteOffCommand || (command == TsMidiDevice.NoteOnCommand && data2 == 0);

				if (!noteOn && !noteOff)
				{
					midiDevice.Send(channel, command, data1, data2, blockAddress, deltaFrames, 0);
					return;
				}

				if (inputMode == modes.PassThru || inputMode == modes.HighlightNotes)
				{
					// Played silently, so the note only lights.
					inputPlayer.FocusPlayerSpace = inputPlayer.MatrixPlayerSpace;
					if (noteOn)
						inputPlayer.Play(data1, null, data2, blockAddress, channel, true);
					else
						inputPlayer.Mute(data1, null, blockAddress, channel, true);

					if (inputMode == modes.PassThru)
						midiDevice.Send(channel, command, data1, data2, blockAddress, deltaFrames, 0);
				}
				else if (noteOn)
				{
					TsCell root = inputMode == modes.TriggerChordAtNote ? CellForNote(data1) : cursorCell;
					if (root != null)
					{
						PlayChord(inputPlayer, root, ChooseChord(root), data2, blockAddress, channel);
						inputTriggerNote = data1;
					}
				}
				else if (data1 == inputTriggerNote)
				{
					inputPlayer.Mute(blockAddress, inputChannel);
					inputTriggerNote = -1;
				}
				UpdateEditor(false);
			}
		}

		#endregion

		#region Spaces

		/// <summary>
		/// Connects the matrix space of the current Space value and the piano space to the players
		/// and, once the editor exists, to its views; what plays lights again in the new spaces.
		/// </summary>
		public void ConnectSpaces()
		{
			lock (this)
			{
				DisconnectSpaces();

				TsParameterValue layout = Program.GetParameter(ParameterTypes.Space);
				if (!matrixSpaces.TryGetValue(layout.Index, out matrixSpace))
				{
					matrixSpace = TsSpace.CreateMatrix(this, layout);
					matrixSpaces.Add(layout.Index, matrixSpace);
				}
				connectedLayout = layout;

				foreach (TsPlayer player in players)
				{
					player.MatrixPlayerSpace.Space = matrixSpace;
					player.PianoPlayerSpace.Space = pianoSpace;
					matrixSpace.PlayerSpaces.Add(player.MatrixPlayerSpace);
					pianoSpace.PlayerSpaces.Add(player.PianoPlayerSpace);
				}

				if (editor != null)
				{
					editor.Views[0].Space = matrixSpace;
					editor.Views[1].Space = pianoSpace;
					matrixSpace.Views.Add(editor.Views[0]);
					pianoSpace.Views.Add(editor.Views[1]);
					ApplyCellLabels();
				}

				if (cursorCell != null && cursorCell.Space != pianoSpace)
					cursorCell = matrixSpace.GetCellForMidiNote(cursorCell.Note);

				foreach (TsPlayer player in players)
				{
					player.RefreshPlayerSpaces();
				}
				UpdateEditor(true);
			}
		}

		public void DisconnectSpaces()
		{
			lock (this)
			{
				foreach (TsPlayer player in players)
				{
					foreach (TsPlayerSpace playerSpace in player.PlayerSpaces)
					{
						playerSpace.Space = null;
					}
				}
				foreach (TsSpace space in new TsSpace[] { matrixSpace, pianoSpace })
				{
					if (space != null)
					{
						space.PlayerSpaces.Clear();
						space.Views.Clear();
					}
				}
				if (editor != null)
				{
					foreach (TsSpaceView view in editor.Views)
					{
						view.Space = null;
					}
				}
				connectedLayout = null;
			}
		}

		void ApplyCellLabels()
		{
			TsParameterValue labels = Program.GetParameter(ParameterTypes.CellLabel);
			foreach (TsSpaceView view in editor.Views)
			{
				view.CellMainLabelType = (CellLabelType)labels.UserData[0];
				view.CellSubLabelType = (CellLabelType)labels.UserData[1];
			}
		}

		TsPlayerSpace PlayerSpaceOf(TsPlayer player, TsSpace space)
		{
			return space == pianoSpace ? player.PianoPlayerSpace : player.MatrixPlayerSpace;
		}

		/// <summary>
		/// The matrix cell of the note, else the piano's, else null.
		/// </summary>
		TsCell CellForNote(int note)
		{
			TsCell cell = matrixSpace.GetCellForMidiNote(note);
			return cell != null ? cell : pianoSpace.GetCellForMidiNote(note);
		}

		#endregion

		#region Parameters and steps

		/// <summary>
		/// Brings the spaces, the views and the mouse's chord in line with a changed parameter.
		/// </summary>
		public void OnParametersChanged(int domainIndex)
		{
			lock (this)
			{
				if (suspended || Program == null)
					return;

				switch ((ParameterTypes)domainIndex)
				{
					case ParameterTypes.Space:
						if (Program.GetParameter(ParameterTypes.Space) != connectedLayout)
							ConnectSpaces();
						break;
					case ParameterTypes.CellLabel:
						if (editor != null)
							ApplyCellLabels();
						UpdateEditor(true);
						break;
					case ParameterTypes.Scale:
					case ParameterTypes.Key:
						UpdateEditor(true);
						break;
					case ParameterTypes.Chord:
					case ParameterTypes.Voicing:
					case ParameterTypes.ChordAssist:
						RetriggerMouse();
						UpdateEditor(false);
						break;
					default:
						UpdateEditor(false);
						break;
				}
			}
		}

		/// <summary>
		/// Replays the mouse on the views, so the chord under the cursor follows a changed chord.
		/// </summary>
		void RetriggerMouse()
		{
			if (editor == null)
				return;
			foreach (TsSpaceView view in editor.Views)
			{
				if (view.ContainsMouse)
				{
					if (mouseButtonHeld)
						view.RetriggerLastMouseDown();
					else
						view.RetriggerLastMouseMove();
				}
			}
		}

		/// <summary>
		/// Reconnects the spaces when the step's space differs, mutes what the previous step played
		/// and runs the entered step's action. Nothing runs while suspended or before a program
		/// exists.
		/// </summary>
		public void OnStepChanged(TsStep previous, TsStep current)
		{
			lock (this)
			{
				// Steps of a progression that is not current yet, while one loads, run nothing.
				if (suspended || Program == null || Program.Progression == null || Program.Progression.Step != current)
					return;

				if (Program.GetParameter(ParameterTypes.Space) != connectedLayout)
					ConnectSpaces();

				inputPlayer.Mute(0, inputChannel);
				RunStepAction(current);
				UpdateEditor(false);
			}
		}

		void RunStepAction(TsStep step)
		{
			TsStepEnterActionParameterDomain actions = domains.StepEnterAction;
			TsParameterValue action = Program.GetParameter(ParameterTypes.StepEnterAction);
			int velocity = (int)Program.GetParameter(ParameterTypes.StepVelocity).UserData[0];

			TsCell root;
			if (action == actions.None)
			{
				return;
			}
			else if (action == actions.TriggerChordAtCursor)
			{
				root = cursorCell;
			}
			else if (action == actions.TriggerChordAtDegree || action == actions.TriggerDegree || action == actions.HighlightDegree)
			{
				TsParameterValue degree = Program.GetParameter(ParameterTypes.StepDegree);
				int octave = (int)degree.UserData[0];
				// The octave "any" takes the cursor's octave, else octave 4.
				if (octave < 0)
					octave = cursorCell != null ? cursorCell.Note / 12 - 1 : 4;
				root = CellForNote(TsNote.DegreeToMidiNote(octave, (int)degree.UserData[1], step.Scale, step.Key));
			}
			else
			{
				root = CellForNote((int)Program.GetParameter(ParameterTypes.StepNote).UserData[0]);
			}

			if (root == null)
				return;

			if (action == actions.HighlightNote || action == actions.HighlightDegree)
				PlayerSpaceOf(inputPlayer, root.Space).Select(root, null, true, false);
			else if (action == actions.TriggerNote || action == actions.TriggerDegree)
				PlayChord(inputPlayer, root, null, velocity, 0, SequencerChannel);
			else
				PlayChord(inputPlayer, root, ChooseChord(root), velocity, 0, SequencerChannel);
		}

		/// <summary>
		/// The chord that the step's ChordAssist value plays on the root: null (the root alone) when
		/// Off; the Chord value when Manual; else the first chord of TsChord.AllChords with that many
		/// notes, all in the step's scale and key and in the root's space, then fewer notes. The
		/// Voicing value applies.
		/// </summary>
		TsChord ChooseChord(TsCell root)
		{
			TsChordAssistParameterDomain assists = domains.ChordAssist;
			TsParameterValue assist = Program.GetParameter(ParameterTypes.ChordAssist);
			TsParameterValue voicing = Program.GetParameter(ParameterTypes.Voicing);

			if (assist == assists.Manual)
				return new TsChord(Program.GetParameter(ParameterTypes.Chord), voicing);

			int size = 0;
			if (assist == assists.SpaceFit2)
				size = 2;
			else if (assist == assists.SpaceFit3)
				size = 3;
			else if (assist == assists.SpaceFit4)
				size = 4;

			TsStep step = Program.Progression.Step;
			for (int count = size; count >= 2; count--)
			{
				foreach (TsChord candidate in TsChord.AllChords)
				{
					if (candidate.Intervals.Count != count)
						continue;

					bool fits = true;
					foreach (int interval in candidate.Intervals)
					{
						if (!TsNote.IsInScaleKey(root.Note + interval, step.Scale, step.Key))
							fits = false;
					}
					if (fits)
					{
						TsChord chord = new TsChord(candidate.ChordParameter, voicing);
						if (root.Space.GetChordCells(root, chord, false).Count == count)
							return chord;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Mutes what the player plays, then plays the chord on the root in the root's space.
		/// </summary>
		void PlayChord(TsPlayer player, TsCell root, TsChord chord, int velocity, int blockAddress, int channel)
		{
			player.Mute(blockAddress, player == inputPlayer ? inputChannel : channel);
			TsPlayerSpace playerSpace = PlayerSpaceOf(player, root.Space);
			player.FocusPlayerSpace = playerSpace;
			if (player == inputPlayer)
				inputChannel = channel;
			playerSpace.Play(root, chord, velocity, blockAddress, channel, false, false);
		}

		void MuteAll()
		{
			mousePlayer.Mute(0, MouseChannel);
			inputPlayer.Mute(0, inputChannel);
			inputTriggerNote = -1;
		}

		/// <summary>
		/// Mutes every player and sends all notes off on all 16 channels.
		/// </summary>
		public void Panic()
		{
			lock (this)
			{
				MuteAll();
				for (int channel = 0; channel < 16; channel++)
				{
					midiDevice.Send(channel, TsMidiDevice.ControlChangeCommand, AllNotesOffController, 0, 0, 0, 0);
				}
				UpdateEditor(false);
			}
		}

		#endregion

		#region Mouse

		/// <summary>
		/// Plays the chord at the pressed cell through the view's player space.
		/// </summary>
		public void OnMouseDown(TsSpaceView view, TsCell cell, MouseButtons buttons)
		{
			lock (this)
			{
				if (view.Space == null)
					return;
				mouseButtonHeld = buttons != MouseButtons.None;
				mousePlayer.Mute(0, MouseChannel);
				mouseCell = cell;
				if (cell != null)
					PlayChord(mousePlayer, cell, ChooseChord(cell), MouseVelocity, 0, MouseChannel);
				UpdateEditor(false);
			}
		}

		public void OnMouseUp(TsSpaceView view, TsCell cell, MouseButtons buttons)
		{
			lock (this)
			{
				mouseButtonHeld = false;
				mouseCell = null;
				mousePlayer.Mute(0, MouseChannel);
				UpdateEditor(false);
			}
		}

		/// <summary>
		/// With a button held the chord moves to the new cell; without one the chord at the cell is
		/// selected silently and the cell becomes the cursor. A retrigger selects again.
		/// </summary>
		public void OnMouseMove(TsSpaceView view, TsCell cell, MouseButtons buttons, bool retrigger)
		{
			lock (this)
			{
				if (view.Space == null)
					return;
				if (buttons != MouseButtons.None)
				{
					if (cell != mouseCell)
						OnMouseDown(view, cell, buttons);
				}
				else if (cell != null && (cell != cursorCell || retrigger))
				{
					PlayerSpaceOf(mousePlayer, view.Space).Select(cell, ChooseChord(cell), true, false);
					cursorCell = cell;
					UpdateEditor(false);
				}
			}
		}

		public void OnMouseLeave(TsSpaceView view)
		{
			lock (this)
			{
				if (view.Space != null)
					PlayerSpaceOf(mousePlayer, view.Space).ClearSelected();
				cursorCell = null;
				UpdateEditor(false);
			}
		}

		/// <summary>
		/// Moves the mouse-wheel parameter to its next or previous value.
		/// </summary>
		public void OnMouseWheel(TsSpaceView view, int delta)
		{
			lock (this)
			{
				int index = Program.MouseWheelParameterIndex;
				TsParameterValue value = Program.GetParameter(index);
				TsParameterValue next = delta > 0 ? value.Domain.GetSuccessor(value, true) : value.Domain.GetPredecessor(value, true);
				if (next != null)
					Program.SetParameter(index, next);
			}
		}

		#endregion
	}
}
