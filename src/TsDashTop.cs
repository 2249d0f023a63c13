/*
 * Shows the controller's program list, tempo, time signature and bar/beat position in a top strip,
 * and sends the user's program choice, panic click and about click back to the controller.
 * Synchronize copies controller state into the labels and combo. It rebuilds the combo list only
 * when the controller's ProgramTimeStamp differs from the cached one, or on the first call. The
 * Load handler does runtime-only setup, attaches the combo's selection handler and then calls
 * Synchronize once.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Strings;

namespace Pelretix.Ts.Core
{
	public class TsDashTop : TsDashboard
	{
		/// <summary>
		/// ProgramTimeStamp of the last list loaded into the combo; MinValue means nothing has been
		/// loaded yet, so the first Synchronize always reloads.
		/// </summary>
		DateTime programTimeStamp = DateTime.MinValue;
		/// <summary>
		/// Counts clicks on the beta label and is never reset.
		/// </summary>
		int betaClickCounter = 0;

		public TsDashTop(TsController controller)
			: base(controller)
		{
			InitializeComponent();

			// Must follow InitializeComponent, because the labels are created there; these fonts
			// replace the ones the designer code set.
			this.labelTime.Font = Skin.FontText;
			this.label3.Font = Skin.FontText;
			this.labelBpm.Font = Skin.FontText;
			this.labelTimeSignature.Font = Skin.FontText;
			this.labelBarPosition.Font = Skin.FontText;
		}

		public override TsController Controller
		{
			get
			{
				return controller;
			}
			protected set
			{
				controller = value;

				// The combo field stays null until InitializeComponent has run, so the controller
				// is only passed on once the combo exists.
				if (this.tsProgramCombo != null)
				{
					this.tsProgramCombo.Controller = controller;
				}
			}
		}

		/// <summary>Refreshes the display w/ the most recent controller data.
		/// Should be called sparingly, since it contributes to UI overhead.</summary>
		public override void Synchronize()
		{
			// With no controller nothing is updated, and the labels keep the "?" text set in the
			// designer code.
			if (base.Controller != null)
			{
				// sync up our program display
				if (programTimeStamp == DateTime.MinValue ||
					base.Controller.ProgramTimeStamp != programTimeStamp)
				{
					// Rebuilding the combo list is skipped when the timestamp is unchanged, so
					// frequent refreshes don't reload every program.
					tsProgramCombo.LoadFrom(base.Controller.Programs);
					programTimeStamp = base.Controller.ProgramTimeStamp;
				}

				// The index is assigned only when it differs, so an unchanged selection is left
				// alone on each refresh.
				if (tsProgramCombo.SelectedIndex != base.Controller.ProgramIndex)
				{
					tsProgramCombo.SelectedIndex = base.Controller.ProgramIndex;
				}

				labelBpm.Text = base.Controller.Bpm.ToString();
				labelTimeSignature.Text = string.Format("{0} / {1}",
					base.Controller.TimeSignatureNumerator,
					base.Controller.TimeSignatureDenominator);
				// Bar and Beat are shown one-based, each right-aligned in three characters: Bar 0,
				// Beat 2 gives "  1.  3".
				labelBarPosition.Text = string.Format("{0,3}.{1,3}",
					base.Controller.Bar + 1, base.Controller.Beat + 1);
			}
		}

		/// <summary>
		/// Handles the Load event of the TsDashboardTop control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void TsDashboardTop_Load(object sender, EventArgs e)
		{
			// Skipped in the designer, where no controller or runtime version is available to the
			// setup below.
			if (!DesignMode)
			{
				// draw the "beta" header
				labelBeta.Text = string.Concat("BETA ", Times.GetRuntimeVersion(true));

				// setup hover text
				ToolTip.SetToolTip(tsButtonPanic, "Click here to mute all notes");
				ToolTip.SetToolTip(tsButtonAbout, "Click here for credits");

				// make buttons little fatter
				tsButtonAbout.BorderSize = 1;
				tsButtonPanic.BorderSize = 1;

				// wire up the program selector
				this.tsProgramCombo.Controller = Controller;
				this.tsProgramCombo.SelectedIndexChanged
					+= new TsCombo.SelectedIndexChangedEventHandler(tsProgramCombo_SelectedIndexChanged);

				// for good measure
				Synchronize();
			}
		}

		/// <summary>
		/// Handles the SelectedIndexChanged event of the tsProgramCombo control.
		/// </summary>
		/// <param name="owner">The owner.</param>
		/// <param name="index">The index.</param>
		/// <param name="selected">The selected.</param>
		private void tsProgramCombo_SelectedIndexChanged(object owner, int index, object selected)
		{
			// Items that are not a TsProgram are ignored; the program's own Index is sent to the
			// controller, not the combo position.
			TsProgram program = selected as TsProgram;
			if (program != null && Controller != null)
			{
				Controller.SetProgram(program.Index, true, true);
			}
		}

		/// <summary>
		/// Handles the Click event of the tsButtonAbout control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void tsButtonAbout_Click(object sender, EventArgs e)
		{
			// Opens the about panel through the editor the controller holds.
			Controller.Editor.ShowAbout();
		}

		/// <summary>
		/// Handles the Click event of the tsButtonPanic control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void tsButtonPanic_Click(object sender, EventArgs e)
		{
			if (Controller != null)
			{
				Controller.Panic();
			}
		}

		/// <summary>
		/// Handles the Click event of the labelBeta control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void labelBeta_Click(object sender, EventArgs e)
		{
			betaClickCounter++;

			// The sixth click and every later one clear the label text.
			if (betaClickCounter > 5)
			{
				labelBeta.Text = "";
			}
		}

		#region Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// InitializeComponent here never assigns components, so only the base disposal runs.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
			this.labelBeta = new System.Windows.Forms.Label();
			this.tsButtonPanic = new Pelretix.Ts.Core.TsButton();
			this.tsButtonAbout = new Pelretix.Ts.Core.TsButton();
			this.labelBackdrop = new System.Windows.Forms.Label();
			this.tsProgramCombo = new Pelretix.Ts.Core.TsCombo();
			this.label3 = new System.Windows.Forms.Label();
			this.labelBpm = new System.Windows.Forms.Label();
			this.labelTimeSignature = new System.Windows.Forms.Label();
			this.labelBarPosition = new System.Windows.Forms.Label();
			this.labelTime = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBoxLogo
			// 
			this.pictureBoxLogo.BackColor = System.Drawing.Color.Transparent;
			this.pictureBoxLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.pictureBoxLogo.Image = global::Pelretix.Ts.Core.Properties.Resources.Logo;
			this.pictureBoxLogo.Location = new System.Drawing.Point(11, 9);
			this.pictureBoxLogo.Name = "pictureBoxLogo";
			this.pictureBoxLogo.Size = new System.Drawing.Size(100, 15);
			this.pictureBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxLogo.TabIndex = 14;
			this.pictureBoxLogo.TabStop = false;
			// 
			// labelBeta
			// 
			this.labelBeta.BackColor = System.Drawing.Color.Transparent;
			this.labelBeta.Font = new System.Drawing.Font("Verdana", 6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelBeta.ForeColor = System.Drawing.Color.Cornsilk;
			this.labelBeta.Location = new System.Drawing.Point(115, 5);
			this.labelBeta.Name = "labelBeta";
			this.labelBeta.Size = new System.Drawing.Size(50, 25);
			this.labelBeta.TabIndex = 15;
			this.labelBeta.Text = "BETA";
			this.labelBeta.Visible = false;
			this.labelBeta.Click += new System.EventHandler(this.labelBeta_Click);
			// 
			// tsButtonPanic
			// 
			this.tsButtonPanic.Animated = false;
			this.tsButtonPanic.AnimationStarted = false;
			this.tsButtonPanic.AnimationStep = 0;
			this.tsButtonPanic.BackColor = System.Drawing.Color.DimGray;
			this.tsButtonPanic.BorderSize = 1;
			this.tsButtonPanic.Checked = false;
			this.tsButtonPanic.Cursor = System.Windows.Forms.Cursors.Hand;
			this.tsButtonPanic.FlatAppearance.BorderSize = 0;
			this.tsButtonPanic.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.tsButtonPanic.ForeColor = System.Drawing.SystemColors.MenuBar;
			this.tsButtonPanic.Image = global::Pelretix.Ts.Core.Properties.Resources.IconPanic;
			this.tsButtonPanic.Location = new System.Drawing.Point(658, 7);
			this.tsButtonPanic.Name = "tsButtonPanic";
			this.tsButtonPanic.Size = new System.Drawing.Size(25, 20);
			this.tsButtonPanic.TabIndex = 16;
			this.tsButtonPanic.Text = "!";
			this.tsButtonPanic.TwoState = false;
			this.tsButtonPanic.UseVisualStyleBackColor = false;
			this.tsButtonPanic.Click += new System.EventHandler(this.tsButtonPanic_Click);
			// 
			// tsButtonAbout
			// 
			this.tsButtonAbout.Animated = false;
			this.tsButtonAbout.AnimationStarted = false;
			this.tsButtonAbout.AnimationStep = 0;
			this.tsButtonAbout.BackColor = System.Drawing.Color.DimGray;
			this.tsButtonAbout.BorderSize = 1;
			this.tsButtonAbout.Checked = false;
			this.tsButtonAbout.Cursor = System.Windows.Forms.Cursors.Hand;
			this.tsButtonAbout.FlatAppearance.BorderSize = 0;
			this.tsButtonAbout.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.tsButtonAbout.ForeColor = System.Drawing.SystemColors.MenuBar;
			this.tsButtonAbout.Image = global::Pelretix.Ts.Core.Properties.Resources.IconAbout;
			this.tsButtonAbout.Location = new System.Drawing.Point(684, 7);
			this.tsButtonAbout.Name = "tsButtonAbout";
			this.tsButtonAbout.Size = new System.Drawing.Size(25, 20);
			this.tsButtonAbout.TabIndex = 16;
			this.tsButtonAbout.Text = "ABOUT...";
			this.tsButtonAbout.TwoState = false;
			this.tsButtonAbout.UseVisualStyleBackColor = false;
			this.tsButtonAbout.Click += new System.EventHandler(this.tsButtonAbout_Click);
			// 
			// labelBackdrop
			// 
			this.labelBackdrop.BackColor = System.Drawing.Color.Black;
			this.labelBackdrop.Location = new System.Drawing.Point(657, 6);
			this.labelBackdrop.Name = "labelBackdrop";
			this.labelBackdrop.Size = new System.Drawing.Size(53, 22);
			this.labelBackdrop.TabIndex = 17;
			// 
			// tsProgramCombo
			// 
			this.tsProgramCombo.BackColor = System.Drawing.Color.Black;
			this.tsProgramCombo.Controller = null;
			this.tsProgramCombo.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tsProgramCombo.Location = new System.Drawing.Point(438, 6);
			this.tsProgramCombo.MouseWheelParameterIndex = 0;
			this.tsProgramCombo.Name = "tsProgramCombo";
			this.tsProgramCombo.SelectedIndex = -1;
			this.tsProgramCombo.Size = new System.Drawing.Size(201, 22);
			this.tsProgramCombo.TabIndex = 18;
			this.tsProgramCombo.ToolTip = null;
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Bold);
			this.label3.ForeColor = System.Drawing.SystemColors.MenuBar;
			this.label3.Location = new System.Drawing.Point(370, 6);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(65, 22);
			this.label3.TabIndex = 24;
			this.label3.Text = "PROGRAM";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelBpm
			// 
			this.labelBpm.BackColor = System.Drawing.Color.Black;
			this.labelBpm.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.labelBpm.Font = new System.Drawing.Font("Verdana", 7F, System.Drawing.FontStyle.Bold);
			this.labelBpm.ForeColor = System.Drawing.Color.Gold;
			this.labelBpm.Location = new System.Drawing.Point(211, 7);
			this.labelBpm.Name = "labelBpm";
			this.labelBpm.Size = new System.Drawing.Size(52, 20);
			this.labelBpm.TabIndex = 41;
			this.labelBpm.Text = "?";
			this.labelBpm.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelTimeSignature
			// 
			this.labelTimeSignature.BackColor = System.Drawing.Color.Black;
			this.labelTimeSignature.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.labelTimeSignature.Font = new System.Drawing.Font("Verdana", 7F, System.Drawing.FontStyle.Bold);
			this.labelTimeSignature.ForeColor = System.Drawing.Color.Gold;
			this.labelTimeSignature.Location = new System.Drawing.Point(262, 7);
			this.labelTimeSignature.Name = "labelTimeSignature";
			this.labelTimeSignature.Size = new System.Drawing.Size(52, 20);
			this.labelTimeSignature.TabIndex = 42;
			this.labelTimeSignature.Text = "?";
			this.labelTimeSignature.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelBarPosition
			// 
			this.labelBarPosition.BackColor = System.Drawing.Color.Black;
			this.labelBarPosition.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.labelBarPosition.Font = new System.Drawing.Font("Verdana", 7F, System.Drawing.FontStyle.Bold);
			this.labelBarPosition.ForeColor = System.Drawing.Color.Gold;
			this.labelBarPosition.Location = new System.Drawing.Point(313, 7);
			this.labelBarPosition.Name = "labelBarPosition";
			this.labelBarPosition.Size = new System.Drawing.Size(52, 20);
			this.labelBarPosition.TabIndex = 43;
			this.labelBarPosition.Text = "?";
			this.labelBarPosition.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelTime
			// 
			this.labelTime.BackColor = System.Drawing.Color.Transparent;
			this.labelTime.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Bold);
			this.labelTime.ForeColor = System.Drawing.SystemColors.MenuBar;
			this.labelTime.Location = new System.Drawing.Point(175, 6);
			this.labelTime.Name = "label1";
			this.labelTime.Size = new System.Drawing.Size(31, 22);
			this.labelTime.TabIndex = 44;
			this.labelTime.Text = "TIME";
			this.labelTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TsDashTop
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Gray;
			this.Controls.Add(this.labelTime);
			this.Controls.Add(this.labelBarPosition);
			this.Controls.Add(this.labelTimeSignature);
			this.Controls.Add(this.labelBpm);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.tsProgramCombo);
			this.Controls.Add(this.tsButtonAbout);
			this.Controls.Add(this.tsButtonPanic);
			this.Controls.Add(this.labelBeta);
			this.Controls.Add(this.pictureBoxLogo);
			this.Controls.Add(this.labelBackdrop);
			this.ForeColor = System.Drawing.SystemColors.MenuBar;
			this.Name = "TsDashTop";
			this.Size = new System.Drawing.Size(718, 33);
			this.Load += new System.EventHandler(this.TsDashboardTop_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.PictureBox pictureBoxLogo;
		private System.Windows.Forms.Label labelBeta;
		private TsButton tsButtonPanic;
		private TsButton tsButtonAbout;
		private System.Windows.Forms.Label labelBackdrop;
		private TsCombo tsProgramCombo;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label labelBpm;
		private System.Windows.Forms.Label labelTimeSignature;
		private System.Windows.Forms.Label labelBarPosition;
		private System.Windows.Forms.Label labelTime;
	}
}
