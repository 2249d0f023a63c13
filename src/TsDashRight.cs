/*
 * A docked dashboard panel that shows combo boxes for the controller's parameters, plus transport
 * and step-editing buttons. The constructor builds the controls and hands each combo the
 * controller. The Load handler gives each combo its parameter domain. Synchronize pulls the
 * current values back into the combos and shows the transport mode through button animation and
 * enabled state. The click handlers change the controller's TransportMode or its progression's
 * steps inside a lock on the controller object. A half-second timer keeps the Play button's
 * animation moving.
 */
namespace Pelretix.Ts.Core
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;
    using Pelretix.Ts.Core.Properties;

    /// <summary>
    /// Panel built on TsDashboard; every TsParameterCombo field below needs both a Controller and a
    /// ParameterDomain before it can show or edit values.
    /// </summary>
    public class TsDashRight : TsDashboard
    {
        private TsParameterCombo tsParameterComboChord;
        private TsParameterCombo tsParameterComboMidiInputMode;
        private TsParameterCombo tsParameterComboVoicing;
        private PictureBox pictureBoxLogo;
        private TsParameterCombo tsParameterComboSpace;
        private TsParameterCombo tsParameterComboScale;
        private TsParameterCombo tsParameterComboKey;
        private TsParameterCombo tsParameterComboChordAssist;
        private TsButton tsButtonLogo;
        private TsParameterCombo tsParameterComboCellLabel;
        private Label labelSpace;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label9;
        private Label label10;
        private Label label11;
        private Label label12;
        private Label label8;
        private TsParameterCombo tsParameterComboStepIndex;
        private Label label13;
        private Label label14;
        private TsParameterCombo tsParameterComboStepDuration;
        private Label label15;
        private TsParameterCombo tsParameterComboStepEnterAction;
        private Label label16;
        private TsParameterCombo tsParameterComboStepNote;
        private Label label17;
        private TsParameterCombo tsParameterComboStepDegree;
        private Label label18;
        private TsParameterCombo tsParameterComboStepVelocity;
        private TsButton tsButtonPlay;
        private Label labelBackdrop;
        /// <summary>
        /// Ticks every 500 ms, as set in InitializeComponent; each tick advances the Play button's
        /// animation by one frame.
        /// </summary>
        private System.Windows.Forms.Timer timerAnimation;
        /// <summary>
        /// Designer container that owns timerAnimation, so the timer goes away with the components
        /// it belongs to.
        /// </summary>
        private IContainer components = null;
        private TsButton tsButtonStop;
        private Label label19;
        private Label label20;
        private Label label21;
        private TsButton tsButtonInsertStepAfter;
        private TsButton tsButtonDeleteStep;
        private Label label22;
        /// <summary>
        /// Shows the current step as a one-based position out of the step count; Synchronize fills
        /// it in.
        /// </summary>
        private Label labelStepIndex;
        
        public TsDashRight(TsController controller)
            : base(controller)
        {
            // Must come first, because every control field stays null until InitializeComponent
            // creates it.
            InitializeComponent();
            
            // Connect controller to subcontrols.
            this.tsParameterComboSpace.Controller = controller;
            this.tsParameterComboScale.Controller = controller;
            this.tsParameterComboKey.Controller = controller;
            this.tsParameterComboCellLabel.Controller = controller;
            this.tsParameterComboChord.Controller = controller;
            this.tsParameterComboVoicing.Controller = controller;
            this.tsParameterComboChordAssist.Controller = controller;
            this.tsParameterComboMidiInputMode.Controller = controller;
            this.tsParameterComboStepIndex.Controller = controller;
            this.tsParameterComboStepDuration.Controller = controller;
            this.tsParameterComboStepEnterAction.Controller = controller;
            this.tsParameterComboStepNote.Controller = controller;
            this.tsParameterComboStepDegree.Controller = controller;
            this.tsParameterComboStepVelocity.Controller = controller;
            
            // Setup animations looks
            this.tsButtonStop.Animated = true;
            // Stop is set up for animation but left on frame 0 and not running, so it stays in its
            // off image.
            this.tsButtonStop.AnimationStarted = false;
            this.tsButtonStop.AnimationStep = 0;
            
            // Setup animated transportation buttons
            this.tsButtonPlay.Animated = true;
            // Play begins in the running, flashing animation; the next Synchronize replaces this
            // with the look for the controller's actual transport mode.
            this.tsButtonPlay.AnimationStarted = true;
            // Started once here and never stopped in this class, so Animate is called twice a
            // second for the life of the panel.
            this.timerAnimation.Start();
            
            // Setup ToolTip
            ToolTip.SetToolTip(this.tsButtonPlay, "Click to arm sequencer : sequencer will\r\n then start with host (light flashing)");
            ToolTip.SetToolTip(this.tsButtonStop, "Click once to stop sequencer.\r\nClick twice to disarm sequencer (light off)");
            
            ToolTip.SetToolTip(this.tsButtonInsertStepAfter, "Duplicate current step and\r\ninsert after current step");
            ToolTip.SetToolTip(this.tsButtonDeleteStep, "Delete current step");
            
            // Change fonts depending on skin
            this.label9.Font = Skin.FontText;
            
            this.labelSpace.Font = Skin.FontText;
            this.label1.Font = Skin.FontText;
            this.label2.Font = Skin.FontText;
            this.label3.Font = Skin.FontText;
            this.label4.Font = Skin.FontText;
            this.label5.Font = Skin.FontText;
            this.label6.Font = Skin.FontText;
            this.label7.Font = Skin.FontText;

            this.label8.Font = Skin.FontText;

            this.label10.Font = Skin.FontText;
            this.label11.Font = Skin.FontText;
            this.label12.Font = Skin.FontText;
            
            this.label13.Font = Skin.FontText;
            this.label14.Font = Skin.FontText;
            this.label15.Font = Skin.FontText;
            this.label16.Font = Skin.FontText;
            this.label17.Font = Skin.FontText;
            this.label18.Font = Skin.FontText;
            
            this.label19.Font = Skin.FontText;
            this.label20.Font = Skin.FontText;
            this.label21.Font = Skin.FontText;
            this.label22.Font = Skin.FontText;
        }
        
        /// <summary>
        /// Reads and writes the controller field inherited from TsDashboard; only this class and
        /// subclasses can replace it.
        /// </summary>
        public override TsController Controller
        {
            get { return this.controller; }
            protected set { this.controller = value; }
        }

        /// <summary>
        /// Refreshes every combo from the controller, then maps TransportMode onto the Play button
        /// and the step-edit buttons; any mode other than the three tested leaves those buttons as
        /// they were.
        /// </summary>
        public override void Synchronize()
        {
            this.tsParameterComboSpace.Synchronize();
            this.tsParameterComboScale.Synchronize();
            this.tsParameterComboKey.Synchronize();
            this.tsParameterComboCellLabel.Synchronize();
            this.tsParameterComboChord.Synchronize();
            this.tsParameterComboVoicing.Synchronize();
            this.tsParameterComboChordAssist.Synchronize();
            this.tsParameterComboMidiInputMode.Synchronize();
            this.tsParameterComboStepIndex.Synchronize();
            this.tsParameterComboStepDuration.Synchronize();
            this.tsParameterComboStepEnterAction.Synchronize();
            this.tsParameterComboStepNote.Synchronize();
            this.tsParameterComboStepDegree.Synchronize();
            this.tsParameterComboStepVelocity.Synchronize();
            // While playing, Play holds a steady frame 1 and insert/delete are disabled, so the
            // step list can't be edited during playback.
            if (this.Controller.TransportMode == TransportModes.Playing)
            {
                this.tsButtonPlay.Animated = true;
                this.tsButtonPlay.AnimationStarted = false;
                this.tsButtonPlay.AnimationStep = 1;
                this.tsButtonDeleteStep.Enabled = false;
                this.tsButtonInsertStepAfter.Enabled = false;
            }
            else if (this.Controller.TransportMode == TransportModes.Armed)
            {
                // Armed makes Play flash, which matches the tooltip's "light flashing", and allows
                // step edits again.
                this.tsButtonPlay.Animated = true;
                this.tsButtonPlay.AnimationStarted = true;
                this.tsButtonDeleteStep.Enabled = true;
                this.tsButtonInsertStepAfter.Enabled = true;
            }
            else if (this.Controller.TransportMode == TransportModes.Stopped)
            {
                // Stopped shows frame 0, the off image, with step edits allowed.
                this.tsButtonPlay.Animated = true;
                this.tsButtonPlay.AnimationStarted = false;
                this.tsButtonPlay.AnimationStep = 0;
                this.tsButtonDeleteStep.Enabled = true;
                this.tsButtonInsertStepAfter.Enabled = true;
            }
            
            // Update step information
            if (this.Controller.Program != null)
            {
                TsProgression progression = this.Controller.Program.Progression;
                if (progression != null)
                {
                    // StepIndex is zero-based and each number is padded to three places, so index
                    // 0 of 8 steps shows as "  1/  8"; a count over 999 makes the text wider.
                    this.labelStepIndex.Text =
                        string.Format("{0,3}/{1,3}", progression.StepIndex + 1, progression.Steps.Count);
                }
            }
        }

        /// <summary>
        /// Domains are assigned here and not in the constructor. The DesignMode check matters
        /// because the forms designer runs this with no usable controller, and reading
        /// Controller.Domains would fail there.
        /// </summary>
        private void TsDashRightLoad(object sender, EventArgs e)
        {
            if (!this.DesignMode)
            {
                this.tsParameterComboChord.ParameterDomain = this.Controller.Domains.Chord;
                this.tsParameterComboMidiInputMode.ParameterDomain = this.Controller.Domains.MidiInputMode;
                this.tsParameterComboVoicing.ParameterDomain = this.Controller.Domains.Voicing;
                this.tsParameterComboSpace.ParameterDomain = this.Controller.Domains.Space;
                this.tsParameterComboScale.ParameterDomain = this.Controller.Domains.Scale;
                this.tsParameterComboKey.ParameterDomain = this.Controller.Domains.Key;
                this.tsParameterComboChordAssist.ParameterDomain = this.Controller.Domains.ChordAssist;
                this.tsParameterComboCellLabel.ParameterDomain = this.Controller.Domains.CellLabel;
                this.tsParameterComboStepIndex.ParameterDomain = this.Controller.Domains.StepIndex;
                this.tsParameterComboStepDuration.ParameterDomain = this.Controller.Domains.StepDuration;
                this.tsParameterComboStepEnterAction.ParameterDomain = this.Controller.Domains.StepEnterAction;
                this.tsParameterComboStepNote.ParameterDomain = this.Controller.Domains.StepNote;
                this.tsParameterComboStepDegree.ParameterDomain = this.Controller.Domains.StepDegree;
                this.tsParameterComboStepVelocity.ParameterDomain = this.Controller.Domains.StepVelocity;
            }
        }
        
        /// <summary>
        /// Pins the logo 15 px inside the bottom-right corner and frames it with the logo button 1
        /// px larger on each side. With a 344×613 client area and an 88×18 logo, the logo lands at
        /// (241, 580) and the button at (240, 579), sized 90×20.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            
            this.pictureBoxLogo.Top = this.ClientRectangle.Height - this.pictureBoxLogo.Height - 15;
            this.pictureBoxLogo.Left = this.ClientRectangle.Width - this.pictureBoxLogo.Width - 15;
            
            this.tsButtonLogo.Top = this.pictureBoxLogo.Top - 1;
            this.tsButtonLogo.Left = this.pictureBoxLogo.Left - 1;
            this.tsButtonLogo.Width = this.pictureBoxLogo.Width + 2;
            this.tsButtonLogo.Height = this.pictureBoxLogo.Height + 2;
        }
        
        /// <summary>
        /// Animate does its work only while the button's Animated and AnimationStarted flags say
        /// so; Synchronize sets those flags.
        /// </summary>
        private void TimerAnimationTick(object sender, EventArgs e)
        {
            this.tsButtonPlay.Animate();
        }

        /// <summary>
        /// Each click moves one step: Stopped goes to Armed, and Armed goes to Playing. A click
        /// while Playing does nothing. The lock makes the read and the write of TransportMode one
        /// step for any other code that also locks the controller.
        /// </summary>
        private void TsButtonPlayClick(object sender, EventArgs e)
        {
            lock (this.Controller)
            {
                if (this.Controller.TransportMode == TransportModes.Stopped)
                {
                    this.Controller.TransportMode = TransportModes.Armed;
                }
                else if (this.Controller.TransportMode == TransportModes.Armed)
                {
                    this.Controller.TransportMode = TransportModes.Playing;
                }
            }
        }

        /// <summary>
        /// From Playing a click drops back to Armed, and from any other mode it goes to Stopped. So
        /// from Playing, two clicks disarm the sequencer, as the tooltip says.
        /// </summary>
        private void TsButtonStopClick(object sender, EventArgs e)
        {
            lock (this.Controller)
            {
                if (this.Controller.TransportMode == TransportModes.Playing)
                {
                    this.Controller.TransportMode = TransportModes.Armed;
                }
                else
                {
                    this.Controller.TransportMode = TransportModes.Stopped;
                }
            }
        }
                
        /// <summary>
        /// A progression always keeps at least one step: with a single step left the click is
        /// ignored, and only the delete itself runs under the lock.
        /// </summary>
        private void TsButtonDeleteStepClick(object sender, EventArgs e)
        {
            if (this.Controller.Program.Progression.Steps.Count > 1)
            {
                lock (this.Controller)
                {
                    this.Controller.Program.Progression.DeleteStep();
                }
            }
        }
        
        /// <summary>
        /// Locks the controller so the step list is not read by other locking code while the step
        /// is inserted.
        /// </summary>
        private void TsButtonInsertStepAfterClick(object sender, EventArgs e)
        {
            lock (this.Controller)
            {
                this.Controller.Program.Progression.InsertStep(true, false); // Dup, after
            }
        }

        /// <summary>
        /// Creates, positions and wires every child control and hooks the click, tick and Load
        /// handlers. Controller and ParameterDomain are left null here; the constructor and the
        /// Load handler fill them in later. The step-editing and transport controls all start
        /// hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(TsDashRight));
            this.tsParameterComboVoicing = new TsParameterCombo();
            this.tsParameterComboMidiInputMode = new TsParameterCombo();
            this.tsParameterComboChord = new TsParameterCombo();
            this.pictureBoxLogo = new PictureBox();
            this.tsParameterComboSpace = new TsParameterCombo();
            this.tsParameterComboScale = new TsParameterCombo();
            this.tsParameterComboKey = new TsParameterCombo();
            this.tsParameterComboChordAssist = new TsParameterCombo();
            this.tsButtonLogo = new TsButton();
            this.tsParameterComboCellLabel = new TsParameterCombo();
            this.labelSpace = new Label();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.label9 = new Label();
            this.label10 = new Label();
            this.label11 = new Label();
            this.label12 = new Label();
            this.label8 = new Label();
            this.tsParameterComboStepIndex = new TsParameterCombo();
            this.label13 = new Label();
            this.label14 = new Label();
            this.tsParameterComboStepDuration = new TsParameterCombo();
            this.label15 = new Label();
            this.tsParameterComboStepEnterAction = new TsParameterCombo();
            this.label16 = new Label();
            this.tsParameterComboStepNote = new TsParameterCombo();
            this.label17 = new Label();
            this.tsParameterComboStepDegree = new TsParameterCombo();
            this.label18 = new Label();
            this.tsParameterComboStepVelocity = new TsParameterCombo();
            this.tsButtonPlay = new TsButton();
            this.labelBackdrop = new Label();
            this.timerAnimation = new System.Windows.Forms.Timer(this.components);
            this.tsButtonStop = new TsButton();
            this.label19 = new Label();
            this.label20 = new Label();
            this.label21 = new Label();
            this.tsButtonInsertStepAfter = new TsButton();
            this.tsButtonDeleteStep = new TsButton();
            this.label22 = new Label();
            this.labelStepIndex = new Label();
            ((ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // tsParameterComboVoicing
            // 
            this.tsParameterComboVoicing.AutomationButtonEnabled = false;
            this.tsParameterComboVoicing.BackColor = Color.Black;
            this.tsParameterComboVoicing.Controller = null;
            this.tsParameterComboVoicing.ForeColor = SystemColors.ControlText;
            this.tsParameterComboVoicing.Location = new Point(86, 213);
            this.tsParameterComboVoicing.Name = "tsParameterComboVoicing";
            this.tsParameterComboVoicing.ParameterDomain = null;
            this.tsParameterComboVoicing.Size = new Size(243, 22);
            this.tsParameterComboVoicing.TabIndex = 11;
            // 
            // tsParameterComboMidiInputMode
            // 
            this.tsParameterComboMidiInputMode.AutomationButtonEnabled = false;
            this.tsParameterComboMidiInputMode.BackColor = Color.Black;
            this.tsParameterComboMidiInputMode.Controller = null;
            this.tsParameterComboMidiInputMode.ForeColor = SystemColors.ControlText;
            this.tsParameterComboMidiInputMode.Location = new Point(86, 293);
            this.tsParameterComboMidiInputMode.Name = "tsParameterComboMidiInputMode";
            this.tsParameterComboMidiInputMode.ParameterDomain = null;
            this.tsParameterComboMidiInputMode.Size = new Size(243, 22);
            this.tsParameterComboMidiInputMode.TabIndex = 10;
            // 
            // tsParameterComboChord
            // 
            this.tsParameterComboChord.AutomationButtonEnabled = false;
            this.tsParameterComboChord.BackColor = Color.Black;
            this.tsParameterComboChord.Controller = null;
            this.tsParameterComboChord.ForeColor = SystemColors.ControlText;
            this.tsParameterComboChord.Location = new Point(86, 192);
            this.tsParameterComboChord.Name = "tsParameterComboChord";
            this.tsParameterComboChord.ParameterDomain = null;
            this.tsParameterComboChord.Size = new Size(243, 22);
            this.tsParameterComboChord.TabIndex = 9;
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.BackColor = Color.Transparent;
            this.pictureBoxLogo.BackgroundImageLayout = ImageLayout.None;
            this.pictureBoxLogo.Image = Resources.ImageLogo;
            this.pictureBoxLogo.Location = new Point(231, 575);
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new Size(88, 18);
            this.pictureBoxLogo.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBoxLogo.TabIndex = 13;
            this.pictureBoxLogo.TabStop = false;
            // 
            // tsParameterComboSpace
            // 
            this.tsParameterComboSpace.AutomationButtonEnabled = false;
            this.tsParameterComboSpace.BackColor = Color.Black;
            this.tsParameterComboSpace.Controller = null;
            this.tsParameterComboSpace.ForeColor = SystemColors.ControlText;
            this.tsParameterComboSpace.Location = new Point(86, 34);
            this.tsParameterComboSpace.Name = "tsParameterComboSpace";
            this.tsParameterComboSpace.ParameterDomain = null;
            this.tsParameterComboSpace.Size = new Size(243, 22);
            this.tsParameterComboSpace.TabIndex = 14;
            // 
            // tsParameterComboScale
            // 
            this.tsParameterComboScale.AutomationButtonEnabled = false;
            this.tsParameterComboScale.BackColor = Color.Black;
            this.tsParameterComboScale.Controller = null;
            this.tsParameterComboScale.ForeColor = SystemColors.ControlText;
            this.tsParameterComboScale.Location = new Point(86, 113);
            this.tsParameterComboScale.Name = "tsParameterComboScale";
            this.tsParameterComboScale.ParameterDomain = null;
            this.tsParameterComboScale.Size = new Size(243, 22);
            this.tsParameterComboScale.TabIndex = 16;
            // 
            // tsParameterComboKey
            // 
            this.tsParameterComboKey.AutomationButtonEnabled = false;
            this.tsParameterComboKey.BackColor = Color.Black;
            this.tsParameterComboKey.Controller = null;
            this.tsParameterComboKey.ForeColor = SystemColors.ControlText;
            this.tsParameterComboKey.Location = new Point(86, 134);
            this.tsParameterComboKey.Name = "tsParameterComboKey";
            this.tsParameterComboKey.ParameterDomain = null;
            this.tsParameterComboKey.Size = new Size(243, 22);
            this.tsParameterComboKey.TabIndex = 17;
            // 
            // tsParameterComboChordAssist
            // 
            this.tsParameterComboChordAssist.AutomationButtonEnabled = false;
            this.tsParameterComboChordAssist.BackColor = Color.Black;
            this.tsParameterComboChordAssist.Controller = null;
            this.tsParameterComboChordAssist.ForeColor = SystemColors.ControlText;
            this.tsParameterComboChordAssist.Location = new Point(86, 234);
            this.tsParameterComboChordAssist.Name = "tsParameterComboChordAssist";
            this.tsParameterComboChordAssist.ParameterDomain = null;
            this.tsParameterComboChordAssist.Size = new Size(243, 22);
            this.tsParameterComboChordAssist.TabIndex = 18;
            // 
            // tsButtonLogo
            // 
            this.tsButtonLogo.Animated = false;
            this.tsButtonLogo.AnimationStarted = false;
            this.tsButtonLogo.AnimationStep = 0;
            this.tsButtonLogo.BackColor = Color.Transparent;
            this.tsButtonLogo.BackgroundImage = ((Image)(resources.GetObject("tsButtonLogo.BackgroundImage")));
            this.tsButtonLogo.BorderSize = 1;
            this.tsButtonLogo.Checked = false;
            this.tsButtonLogo.Cursor = Cursors.Hand;
            this.tsButtonLogo.Enabled = false;
            this.tsButtonLogo.FlatAppearance.BorderColor = Color.DimGray;
            this.tsButtonLogo.FlatAppearance.BorderSize = 0;
            this.tsButtonLogo.FlatAppearance.MouseDownBackColor = Color.DimGray;
            this.tsButtonLogo.FlatAppearance.MouseOverBackColor = Color.Gray;
            this.tsButtonLogo.FlatStyle = FlatStyle.Flat;
            this.tsButtonLogo.ForeColor = SystemColors.MenuBar;
            this.tsButtonLogo.Location = new Point(214, 418);
            this.tsButtonLogo.Name = "tsButtonLogo";
            this.tsButtonLogo.Size = new Size(93, 21);
            this.tsButtonLogo.TabIndex = 19;
            this.tsButtonLogo.TwoState = false;
            this.tsButtonLogo.UseVisualStyleBackColor = true;
            this.tsButtonLogo.Visible = false;
            // 
            // tsParameterComboCellLabel
            // 
            this.tsParameterComboCellLabel.AutomationButtonEnabled = false;
            this.tsParameterComboCellLabel.BackColor = Color.Black;
            this.tsParameterComboCellLabel.Controller = null;
            this.tsParameterComboCellLabel.ForeColor = SystemColors.ControlText;
            this.tsParameterComboCellLabel.Location = new Point(86, 55);
            this.tsParameterComboCellLabel.Name = "tsParameterComboCellLabel";
            this.tsParameterComboCellLabel.ParameterDomain = null;
            this.tsParameterComboCellLabel.Size = new Size(243, 22);
            this.tsParameterComboCellLabel.TabIndex = 20;
            // 
            // labelSpace
            // 
            this.labelSpace.BackColor = Color.Transparent;
            this.labelSpace.Font = new Font("Verdana", 6.75F, FontStyle.Bold);
            this.labelSpace.ForeColor = SystemColors.MenuBar;
            this.labelSpace.Location = new Point(12, 34);
            this.labelSpace.Name = "labelBeta";
            this.labelSpace.Size = new Size(65, 22);
            this.labelSpace.TabIndex = 21;
            this.labelSpace.Text = " SPACE";
            this.labelSpace.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.BackColor = Color.Transparent;
            this.label1.Font = new Font("Verdana", 6.75F, FontStyle.Bold);
            this.label1.ForeColor = SystemColors.MenuBar;
            this.label1.Location = new Point(12, 113);
            this.label1.Name = "label1";
            this.label1.Size = new Size(65, 22);
            this.label1.TabIndex = 22;
            this.label1.Text = "SCALE";
            this.label1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.BackColor = Color.Transparent;
            this.label2.Font = new Font("Verdana", 6.75F, FontStyle.Bold);
            this.label2.ForeColor = SystemColors.MenuBar;
            this.label2.Location = new Point(12, 134);
            this.label2.Name = "label2";
            this.label2.Size = new Size(65, 22);
            this.label2.TabIndex = 23;
            this.label2.Text = "KEY";
            this.label2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.BackColor = Color.Transparent;
            this.label3.Font = new Font("Verdana", 6.75F, FontStyle.Bold);
            this.label3.ForeColor = SystemColors.MenuBar;
            this.label3.Location = new Point(12, 192);
            this.label3.Name = "label3";
            this.label3.Size = new Size(65, 22);
            this.label3.TabIndex = 23;
            this.label3.Text = "CHORD";
            this.label3.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            this.label4.BackColor = Color.Transparent;
            this.label4.Font = new Font("Verdana", 6.75F, FontStyle.Bold);
            this.label4.ForeColor = SystemColors.MenuBar;
            this.label4.Location = new Point(12, 213);
            this.label4.Name = "label4";
            this.label4.Size = new Size(65, 22);
            this.label4.TabIndex = 23;
            this.label4.Text = "VOICING";
            this.label4.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            this.label5.BackColor = Color.Transparent;
            this.label5.Font = new Font("Verdana", 6.75F, FontStyle.Bold);
            this.label5.ForeColor = SystemColors.MenuBar;
            this.label5.Location = new Point(12, 234);
            this.label5.Name = "label5";
            this.label5.Size = new Size(65, 22);
            this.label5.TabIndex = 23;
            this.label5.Text = "CH ASSIST";
            this.label5.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.BackColor = Color.Transparent;
            this.label6.Font = new Font("Verdana", 6.75F, FontStyle.Bold);
            this.label6.ForeColor = SystemColors.MenuBar;
            this.label6.Location = new Point(12, 55);
            this.label6.Name = "label6";
            this.label6.Size = new Size(65, 22);
            this.label6.TabIndex = 23;
            this.label6.Text = "DISPLAY";
            this.label6.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label7
            // 
            this.label7.BackColor = Color.Transparent;
            this.label7.Font = new Font("Verdana", 6.75F, FontStyle.Bold);
            this.label7.ForeColor = SystemColors.MenuBar;
            this.label7.Location = new Point(12, 293);
            this.label7.Name = "label7";
            this.label7.Size = new Size(65, 22);
            this.label7.TabIndex = 23;
            this.label7.Text = "ON INPUT";
            this.label7.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label9
            // 
            this.label9.BackColor = SystemColors.MenuBar;
            this.label9.Font = new Font("Verdana", 6.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label9.ForeColor = Color.Gray;
            this.label9.Location = new Point(10, 12);
            this.label9.Margin = new Padding(0);
            this.label9.Name = "label9";
            this.label9.Size = new Size(320, 11);
            this.label9.TabIndex = 24;
            this.label9.Text = "SPACE";
            this.label9.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label10
            // 
            this.label10.BackColor = SystemColors.MenuBar;
            this.label10.Font = new Font("Verdana", 6.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label10.ForeColor = Color.Gray;
            this.label10.Location = new Point(9, 91);
            this.label10.Margin = new Padding(0);
            this.label10.Name = "label10";
            this.label10.Size = new Size(320, 11);
            this.label10.TabIndex = 25;
            this.label10.Text = "KEY";
            this.label10.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label11
            // 
            this.label11.BackColor = SystemColors.MenuBar;
            this.label11.Font = new Font("Verdana", 6.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label11.ForeColor = Color.Gray;
            this.label11.Location = new Point(11, 170);
            this.label11.Margin = new Padding(0);
            this.label11.Name = "label11";
            this.label11.Size = new Size(320, 11);
            this.label11.TabIndex = 26;
            this.label11.Text = "CHORD";
            this.label11.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label12
            // 
            this.label12.BackColor = SystemColors.MenuBar;
            this.label12.Font = new Font("Verdana", 6.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label12.ForeColor = Color.Gray;
            this.label12.Location = new Point(11, 270);
            this.label12.Margin = new Padding(0);
            this.label12.Name = "label12";
            this.label12.Size = new Size(320, 11);
            this.label12.TabIndex = 27;
            this.label12.Text = "MIDI";
            this.label12.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label8
            // 
            this.label8.BackColor = SystemColors.MenuBar;
            this.label8.Font = new Font("Verdana", 6.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = Color.Gray;
            this.label8.Location = new Point(11, 329);
            this.label8.Margin = new Padding(0);
            this.label8.Name = "label8";
            this.label8.Size = new Size(320, 11);
            this.label8.TabIndex = 28;
            this.label8.Text = "SEQUENCER";
            this.label8.TextAlign = ContentAlignment.MiddleCenter;
            this.label8.Visible = false;
            // 
            // tsParameterComboStepIndex
            // 
            this.tsParameterComboStepIndex.AutomationButtonEnabled = false;
            this.tsParameterComboStepIndex.BackColor = Color.Black;
            this.tsParameterComboStepIndex.Controller = null;
            this.tsParameterComboStepIndex.ForeColor = SystemColors.ControlText;
            this.tsParameterComboStepIndex.Location = new Point(86, 380);
            this.tsParameterComboStepIndex.Name = "tsParameterComboStepIndex";
            this.tsParameterComboStepIndex.ParameterDomain = null;
            this.tsParameterComboStepIndex.Size = new Size(243, 22);
            this.tsParameterComboStepIndex.TabIndex = 29;
            this.tsParameterComboStepIndex.Visible = false;
            // 
            // label13
            // 
            this.label13.BackColor = Color.Transparent;
            this.label13.Font = new Font("Verdana", 6.75F, FontStyle.Bold);
            this.label13.ForeColor = SystemColors.MenuBar;
            this.label13.Location = new Point(12, 380);
            this.label13.Name = "label13";
            this.label13.Size = new Size(65, 22);
            this.label13.TabIndex = 30;
            this.label13.Text = "STEP#";
            this.label13.TextAlign = ContentAlignment.MiddleRight;
            this.label13.Visible = false;
            // 
            // label14
            // 
            this.label14.BackColor = Color.Transparent;
            this.label14.Font = new Font("Verdana", 6.75F, FontStyle.Bold);
            this.label14.ForeColor = SystemColors.MenuBar;
            this.label14.Location = new Point(12, 401);
            this.label14.Name = "label14";
            this.label14.Size = new Size(65, 22);
            this.label14.TabIndex = 32;
            this.label14.Text = "DURATION";
            this.label14.TextAlign = ContentAlignment.MiddleRight;
            this.label14.Visible = false;
            // 
            // tsParameterComboStepDuration
            // 
            this.tsParameterComboStepDuration.AutomationButtonEnabled = false;
            this.tsParameterComboStepDuration.BackColor = Color.Black;
            this.tsParameterComboStepDuration.Controller = null;
            this.tsParameterComboStepDuration.ForeColor = SystemColors.ControlText;
            this.tsParameterComboStepDuration.Location = new Point(86, 401);
            this.tsParameterComboStepDuration.Name = "tsParameterComboStepDuration";
            this.tsParameterComboStepDuration.ParameterDomain = null;
            this.tsParameterComboStepDuration.Size = new Size(243, 22);
            this.tsParameterComboStepDuration.TabIndex = 31;
            this.tsParameterComboStepDuration.Visible = false;
            // 
            // label15
            // 
            this.label15.BackColor = Color.Transparent;
            this.label15.Font = new Font("Verdana", 6.75F, FontStyle.Bold);
            this.label15.ForeColor = SystemColors.MenuBar;
            this.label15.Location = new Point(12, 422);
            this.label15.Name = "label15";
            this.label15.Size = new Size(65, 22);
            this.label15.TabIndex = 34;
            this.label15.Text = "ON ENTER";
            this.label15.TextAlign = ContentAlignment.MiddleRight;
            this.label15.Visible = false;
            // 
            // tsParameterComboStepEnterAction
            // 
            this.tsParameterComboStepEnterAction.AutomationButtonEnabled = false;
            this.tsParameterComboStepEnterAction.BackColor = Color.Black;
            this.tsParameterComboStepEnterAction.Controller = null;
            this.tsParameterComboStepEnterAction.ForeColor = SystemColors.ControlText;
            this.tsParameterComboStepEnterAction.Location = new Point(86, 422);
            this.tsParameterComboStepEnterAction.Name = "tsParameterComboStepEnterAction";
            this.tsParameterComboStepEnterAction.ParameterDomain = null;
            this.tsParameterComboStepEnterAction.Size = new Size(243, 22);
            this.tsParameterComboStepEnterAction.TabIndex = 33;
            this.tsParameterComboStepEnterAction.Visible = false;
            // 
            // label16
            // 
            this.label16.BackColor = Color.Transparent;
            this.label16.Font = new Font("Verdana", 6.75F, FontStyle.Bold);
            this.label16.ForeColor = SystemColors.MenuBar;
            this.label16.Location = new Point(12, 443);
            this.label16.Name = "label16";
            this.label16.Size = new Size(65, 22);
            this.label16.TabIndex = 36;
            this.label16.Text = "NOTE";
            this.label16.TextAlign = ContentAlignment.MiddleRight;
            this.label16.Visible = false;
            // 
            // tsParameterComboStepNote
            // 
            this.tsParameterComboStepNote.AutomationButtonEnabled = false;
            this.tsParameterComboStepNote.BackColor = Color.Black;
            this.tsParameterComboStepNote.Controller = null;
            this.tsParameterComboStepNote.ForeColor = SystemColors.ControlText;
            this.tsParameterComboStepNote.Location = new Point(86, 443);
            this.tsParameterComboStepNote.Name = "tsParameterComboStepNote";
            this.tsParameterComboStepNote.ParameterDomain = null;
            this.tsParameterComboStepNote.Size = new Size(243, 22);
            this.tsParameterComboStepNote.TabIndex = 35;
            this.tsParameterComboStepNote.Visible = false;
            // 
            // label17
            // 
            this.label17.BackColor = Color.Transparent;
            this.label17.Font = new Font("Verdana", 6.75F, FontStyle.Bold);
            this.label17.ForeColor = SystemColors.MenuBar;
            this.label17.Location = new Point(12, 464);
            this.label17.Name = "label17";
            this.label17.Size = new Size(65, 22);
            this.label17.TabIndex = 38;
            this.label17.Text = "DEGREE";
            this.label17.TextAlign = ContentAlignment.MiddleRight;
            this.label17.Visible = false;
            // 
            // tsParameterComboStepDegree
            // 
            this.tsParameterComboStepDegree.AutomationButtonEnabled = false;
            this.tsParameterComboStepDegree.BackColor = Color.Black;
            this.tsParameterComboStepDegree.Controller = null;
            this.tsParameterComboStepDegree.ForeColor = SystemColors.ControlText;
            this.tsParameterComboStepDegree.Location = new Point(86, 464);
            this.tsParameterComboStepDegree.Name = "tsParameterComboStepDegree";
            this.tsParameterComboStepDegree.ParameterDomain = null;
            this.tsParameterComboStepDegree.Size = new Size(243, 22);
            this.tsParameterComboStepDegree.TabIndex = 37;
            this.tsParameterComboStepDegree.Visible = false;
            // 
            // label18
            // 
            this.label18.BackColor = Color.Transparent;
            this.label18.Font = new Font("Verdana", 6.75F, FontStyle.Bold);
            this.label18.ForeColor = SystemColors.MenuBar;
            this.label18.Location = new Point(194, 350);
            this.label18.Name = "label18";
            this.label18.Size = new Size(72, 22);
            this.label18.TabIndex = 40;
            this.label18.Text = "STOP/PLAY";
            this.label18.TextAlign = ContentAlignment.MiddleRight;
            this.label18.Visible = false;
            // 
            // tsParameterComboStepVelocity
            // 
            this.tsParameterComboStepVelocity.AutomationButtonEnabled = false;
            this.tsParameterComboStepVelocity.BackColor = Color.Black;
            this.tsParameterComboStepVelocity.Controller = null;
            this.tsParameterComboStepVelocity.ForeColor = SystemColors.ControlText;
            this.tsParameterComboStepVelocity.Location = new Point(86, 485);
            this.tsParameterComboStepVelocity.Name = "tsParameterComboStepVelocity";
            this.tsParameterComboStepVelocity.ParameterDomain = null;
            this.tsParameterComboStepVelocity.Size = new Size(243, 22);
            this.tsParameterComboStepVelocity.TabIndex = 39;
            this.tsParameterComboStepVelocity.Visible = false;
            // 
            // tsButtonPlay
            // 
            this.tsButtonPlay.Animated = false;
            this.tsButtonPlay.AnimationStarted = false;
            this.tsButtonPlay.AnimationStep = 0;
            this.tsButtonPlay.BackColor = Color.Transparent;
            this.tsButtonPlay.BackgroundImage = ((Image)(resources.GetObject("tsButtonPlay.BackgroundImage")));
            this.tsButtonPlay.BorderSize = 1;
            this.tsButtonPlay.Checked = false;
            this.tsButtonPlay.Cursor = Cursors.Hand;
            this.tsButtonPlay.FlatAppearance.BorderSize = 0;
            this.tsButtonPlay.FlatStyle = FlatStyle.Flat;
            this.tsButtonPlay.ForeColor = SystemColors.MenuBar;
            this.tsButtonPlay.Image = Resources.ImageButtonPlayOff;
            this.tsButtonPlay.Location = new Point(303, 351);
            this.tsButtonPlay.Name = "tsButtonPlay";
            this.tsButtonPlay.Size = new Size(25, 21);
            this.tsButtonPlay.TabIndex = 41;
            this.tsButtonPlay.Text = "PLAY";
            this.tsButtonPlay.TwoState = false;
            this.tsButtonPlay.UseVisualStyleBackColor = true;
            this.tsButtonPlay.Visible = false;
            this.tsButtonPlay.Click += new EventHandler(this.TsButtonPlayClick);
            // 
            // labelBackdrop
            // 
            this.labelBackdrop.BackColor = Color.Black;
            this.labelBackdrop.Location = new Point(274, 350);
            this.labelBackdrop.Name = "labelBackdrop";
            this.labelBackdrop.Size = new Size(27, 23);
            this.labelBackdrop.TabIndex = 42;
            this.labelBackdrop.Visible = false;
            // 
            // timerAnimation
            // 
            this.timerAnimation.Interval = 500;
            this.timerAnimation.Tick += new EventHandler(this.TimerAnimationTick);
            // 
            // tsButtonStop
            // 
            this.tsButtonStop.Animated = false;
            this.tsButtonStop.AnimationStarted = false;
            this.tsButtonStop.AnimationStep = 0;
            this.tsButtonStop.BackColor = Color.Transparent;
            this.tsButtonStop.BackgroundImage = ((Image)(resources.GetObject("tsButtonStop.BackgroundImage")));
            this.tsButtonStop.BorderSize = 1;
            this.tsButtonStop.Checked = false;
            this.tsButtonStop.Cursor = Cursors.Hand;
            this.tsButtonStop.FlatAppearance.BorderSize = 0;
            this.tsButtonStop.FlatStyle = FlatStyle.Flat;
            this.tsButtonStop.ForeColor = SystemColors.MenuBar;
            this.tsButtonStop.Image = Resources.ImageButtonStopOff;
            this.tsButtonStop.Location = new Point(275, 351);
            this.tsButtonStop.Name = "tsButtonStop";
            this.tsButtonStop.Size = new Size(25, 21);
            this.tsButtonStop.TabIndex = 43;
            this.tsButtonStop.Text = "STOP";
            this.tsButtonStop.TwoState = false;
            this.tsButtonStop.UseVisualStyleBackColor = true;
            this.tsButtonStop.Visible = false;
            this.tsButtonStop.Click += new EventHandler(this.TsButtonStopClick);
            // 
            // label19
            // 
            this.label19.BackColor = Color.Black;
            this.label19.Location = new Point(302, 350);
            this.label19.Name = "label19";
            this.label19.Size = new Size(27, 23);
            this.label19.TabIndex = 44;
            this.label19.Visible = false;
            // 
            // label20
            // 
            this.label20.BackColor = Color.Transparent;
            this.label20.Font = new Font("Verdana", 6.75F, FontStyle.Bold);
            this.label20.ForeColor = SystemColors.MenuBar;
            this.label20.Location = new Point(10, 350);
            this.label20.Name = "label20";
            this.label20.Size = new Size(65, 22);
            this.label20.TabIndex = 45;
            this.label20.Text = "EDIT STEP";
            this.label20.TextAlign = ContentAlignment.MiddleRight;
            this.label20.Visible = false;
            // 
            // label21
            // 
            this.label21.BackColor = Color.Black;
            this.label21.Location = new Point(86, 350);
            this.label21.Name = "label21";
            this.label21.Size = new Size(53, 23);
            this.label21.TabIndex = 46;
            this.label21.Visible = false;
            // 
            // tsButtonInsertStepAfter
            // 
            this.tsButtonInsertStepAfter.Animated = false;
            this.tsButtonInsertStepAfter.AnimationStarted = false;
            this.tsButtonInsertStepAfter.AnimationStep = 0;
            this.tsButtonInsertStepAfter.BackColor = Color.Gray;
            this.tsButtonInsertStepAfter.BorderSize = 1;
            this.tsButtonInsertStepAfter.Checked = false;
            this.tsButtonInsertStepAfter.Cursor = Cursors.Hand;
            this.tsButtonInsertStepAfter.FlatAppearance.BorderSize = 0;
            this.tsButtonInsertStepAfter.FlatStyle = FlatStyle.Flat;
            this.tsButtonInsertStepAfter.ForeColor = SystemColors.MenuBar;
            this.tsButtonInsertStepAfter.Image = Resources.ImageInsertBefore;
            this.tsButtonInsertStepAfter.Location = new Point(87, 351);
            this.tsButtonInsertStepAfter.Name = "tsButtonInsertStepAfter";
            this.tsButtonInsertStepAfter.Size = new Size(25, 21);
            this.tsButtonInsertStepAfter.TabIndex = 47;
            this.tsButtonInsertStepAfter.Text = "INS";
            this.tsButtonInsertStepAfter.TwoState = false;
            this.tsButtonInsertStepAfter.UseVisualStyleBackColor = true;
            this.tsButtonInsertStepAfter.Visible = false;
            this.tsButtonInsertStepAfter.Click += new EventHandler(this.TsButtonInsertStepAfterClick);
            // 
            // tsButtonDeleteStep
            // 
            this.tsButtonDeleteStep.Animated = false;
            this.tsButtonDeleteStep.AnimationStarted = false;
            this.tsButtonDeleteStep.AnimationStep = 0;
            this.tsButtonDeleteStep.BackColor = Color.Gray;
            this.tsButtonDeleteStep.BorderSize = 1;
            this.tsButtonDeleteStep.Checked = false;
            this.tsButtonDeleteStep.Cursor = Cursors.Hand;
            this.tsButtonDeleteStep.FlatAppearance.BorderSize = 0;
            this.tsButtonDeleteStep.FlatStyle = FlatStyle.Flat;
            this.tsButtonDeleteStep.ForeColor = SystemColors.MenuBar;
            this.tsButtonDeleteStep.Image = Resources.ImageDelete;
            this.tsButtonDeleteStep.Location = new Point(113, 351);
            this.tsButtonDeleteStep.Name = "tsButtonDeleteStep";
            this.tsButtonDeleteStep.Size = new Size(25, 21);
            this.tsButtonDeleteStep.TabIndex = 48;
            this.tsButtonDeleteStep.Text = "DEL";
            this.tsButtonDeleteStep.TwoState = false;
            this.tsButtonDeleteStep.UseVisualStyleBackColor = true;
            this.tsButtonDeleteStep.Visible = false;
            this.tsButtonDeleteStep.Click += new EventHandler(this.TsButtonDeleteStepClick);
            // 
            // label22
            // 
            this.label22.BackColor = Color.Transparent;
            this.label22.Font = new Font("Verdana", 6.75F, FontStyle.Bold);
            this.label22.ForeColor = SystemColors.MenuBar;
            this.label22.Location = new Point(12, 487);
            this.label22.Name = "label22";
            this.label22.Size = new Size(65, 22);
            this.label22.TabIndex = 49;
            this.label22.Text = "VELOCITY";
            this.label22.TextAlign = ContentAlignment.MiddleRight;
            this.label22.Visible = false;
            // 
            // labelStepIndex
            // 
            this.labelStepIndex.BackColor = Color.Black;
            this.labelStepIndex.BorderStyle = BorderStyle.Fixed3D;
            this.labelStepIndex.Font = new Font("Verdana", 7F, FontStyle.Bold);
            this.labelStepIndex.ForeColor = Color.Gold;
            this.labelStepIndex.Location = new Point(141, 350);
            this.labelStepIndex.Name = "labelStepIndex";
            this.labelStepIndex.Size = new Size(52, 23);
            this.labelStepIndex.TabIndex = 50;
            this.labelStepIndex.Text = "?";
            this.labelStepIndex.TextAlign = ContentAlignment.MiddleCenter;
            this.labelStepIndex.Visible = false;
            // 
            // TsDashRight
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Gray;
            this.Controls.Add(this.labelStepIndex);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.tsButtonDeleteStep);
            this.Controls.Add(this.tsButtonInsertStepAfter);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.tsButtonStop);
            this.Controls.Add(this.tsButtonPlay);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.tsParameterComboStepVelocity);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.tsParameterComboStepDegree);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.tsParameterComboStepNote);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.tsParameterComboStepEnterAction);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.tsParameterComboStepDuration);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.tsParameterComboStepIndex);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelSpace);
            this.Controls.Add(this.tsParameterComboCellLabel);
            this.Controls.Add(this.tsParameterComboChordAssist);
            this.Controls.Add(this.tsParameterComboKey);
            this.Controls.Add(this.tsParameterComboScale);
            this.Controls.Add(this.tsParameterComboSpace);
            this.Controls.Add(this.pictureBoxLogo);
            this.Controls.Add(this.tsParameterComboVoicing);
            this.Controls.Add(this.tsParameterComboMidiInputMode);
            this.Controls.Add(this.tsParameterComboChord);
            this.Controls.Add(this.tsButtonLogo);
            this.Controls.Add(this.labelBackdrop);
            this.Controls.Add(this.label19);
            this.ForeColor = SystemColors.MenuBar;
            this.Name = "TsDashRight";
            this.Size = new Size(344, 613);
            this.Load += new EventHandler(this.TsDashRightLoad);
            ((ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
