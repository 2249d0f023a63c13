/*
 * Shows an about panel inside the dashboard framework. InitializeComponent builds and places the
 * labels, link labels, pictures, text box and close button, and wires their events. When the
 * control loads, OnSetup swaps the designer fonts for the skin's fonts and fills the two header
 * labels from the core's info strings. Link and picture clicks start an external process with a
 * web address as its argument. The close button hides the panel rather than disposing it.
 */
namespace Pelretix.Ts.Core
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;

    public class TsAbout : TsDashboard
    {
        private System.ComponentModel.IContainer components;
        private PictureBox pictureBoxLogo;
        private Label labelLine1;
        private Label labelLine2;
        private Label labelSteinberg;
        private PictureBox pictureBoxMidaria;
        private LinkLabel linkLabelMidaria;
        private TsButton tsButtonClose;
        private RichTextBox richTextBox1;
        private Label label1;
        private Label labelHarmonySpace;
        private Label labelCopyright;
        private LinkLabel linkLabelHarmonySpace;


        /// <summary>
        /// InitializeComponent must run first so the child controls exist; it also hooks OnSetup to
        /// Load, so skin fonts are applied when the control loads, not here.
        /// </summary>
        public TsAbout(TsController controller)
            : base(controller)
        {
            InitializeComponent();
            Controller = controller;
        }

        /// <summary>
        /// Runs on Load, so the designer's Verdana fonts and the placeholder texts "1" and "2" are
        /// visible only until then.
        /// </summary>
        private void OnSetup(object sender, EventArgs e)
        {
            labelLine1.Font = Skin.FontHeader;
            labelLine2.Font = Skin.FontHeader;
            labelSteinberg.Font = Skin.FontText;
            labelCopyright.Font = Skin.FontText;
            labelHarmonySpace.Font = Skin.FontText;
            linkLabelHarmonySpace.Font = Skin.FontUrl;
            linkLabelMidaria.Font = Skin.FontUrl;
            label1.Font = Skin.FontText;
            richTextBox1.Font = Skin.FontText;

            labelLine1.Text = TsCore.Core.CoreInfo(true); 
            labelLine2.Text = TsCore.Core.BuildInfo();

            labelSteinberg.Text = "VST PlugIn Technology by Steinberg";

            // Setting BorderSize also rebuilds the close button's skin at that button's current
            // size.
            tsButtonClose.BorderSize = 0;
        }

        private void linkLabelMidaria_linkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            JumpToWebSite();
        }

        private void OnMidariaClick(object sender, EventArgs e)
        {
            JumpToMidaria();
        }

        private void JumpToMidaria()
        {
            Process.Start("IExplore", "http://www.midaria.example");
        }

        private void JumpToWebSite()
        {
            Process.Start("IExplore", "http://www.midaria.example/tonespace");
        }

        private void OnCloseButton(object sender, EventArgs e)
        {
            // Only hides the panel, so its controls stay alive and it can be shown again.
            Visible = false;
        }

        private void labelLine2_Click(object sender, EventArgs e)
        {

        }

        private void richTextBox1_TextChanged(object sender, EventArgs e)
        {

        }

        private void OnCCLicenseClick(object sender, EventArgs e)
        {
            Process.Start("IExplore", "http://www.creativecommons.org");
        }

        private void OnHarmonySpaceClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("IExplore", "http://chordgrid.example");
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    #region Windows Form Designer generated code


        /// <summary>
        /// labelLine1 spans x 167..311 and labelLine2 spans x 261..661, so they overlap; labelLine2
        /// is added earlier and therefore sits above labelLine1 in the z-order.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TsAbout));
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.labelLine1 = new System.Windows.Forms.Label();
            this.labelLine2 = new System.Windows.Forms.Label();
            this.labelSteinberg = new System.Windows.Forms.Label();
            this.pictureBoxMidaria = new System.Windows.Forms.PictureBox();
            this.linkLabelMidaria = new System.Windows.Forms.LinkLabel();
            this.tsButtonClose = new Pelretix.Ts.Core.TsButton();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.labelHarmonySpace = new System.Windows.Forms.Label();
            this.labelCopyright = new System.Windows.Forms.Label();
            this.linkLabelHarmonySpace = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMidaria)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBoxLogo.Image = Properties.Resources.Tonespace;
            this.pictureBoxLogo.Location = new System.Drawing.Point(27, 20);
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new System.Drawing.Size(136, 35);
            this.pictureBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxLogo.TabIndex = 15;
            this.pictureBoxLogo.TabStop = false;
            // 
            // labelLine1
            // 
            this.labelLine1.BackColor = System.Drawing.Color.Transparent;
            this.labelLine1.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLine1.ForeColor = System.Drawing.SystemColors.MenuBar;
            this.labelLine1.Location = new System.Drawing.Point(167, 27);
            this.labelLine1.Name = "labelLine1";
            this.labelLine1.Size = new System.Drawing.Size(144, 27);
            this.labelLine1.TabIndex = 17;
            this.labelLine1.Text = "1";
            // 
            // labelLine2
            // 
            this.labelLine2.BackColor = System.Drawing.Color.Transparent;
            this.labelLine2.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLine2.ForeColor = System.Drawing.SystemColors.MenuBar;
            this.labelLine2.Location = new System.Drawing.Point(261, 27);
            this.labelLine2.Name = "labelLine2";
            this.labelLine2.Size = new System.Drawing.Size(400, 35);
            this.labelLine2.TabIndex = 17;
            this.labelLine2.Text = "2";
            this.labelLine2.Click += new System.EventHandler(this.labelLine2_Click);
            // 
            // labelSteinberg
            // 
            this.labelSteinberg.AutoSize = true;
            this.labelSteinberg.BackColor = System.Drawing.Color.Transparent;
            this.labelSteinberg.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSteinberg.ForeColor = System.Drawing.SystemColors.MenuBar;
            this.labelSteinberg.Location = new System.Drawing.Point(443, 381);
            this.labelSteinberg.Name = "labelSteinberg";
            this.labelSteinberg.Size = new System.Drawing.Size(185, 12);
            this.labelSteinberg.TabIndex = 17;
            this.labelSteinberg.Text = "VST PlugIn Technology by Steinberg";
            // 
            // pictureBoxMidaria
            // 
            this.pictureBoxMidaria.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxMidaria.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBoxMidaria.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxMidaria.Image = Properties.Resources.Midaria;
            this.pictureBoxMidaria.Location = new System.Drawing.Point(501, 334);
            this.pictureBoxMidaria.Name = "pictureBoxMidaria";
            this.pictureBoxMidaria.Size = new System.Drawing.Size(148, 30);
            this.pictureBoxMidaria.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxMidaria.TabIndex = 18;
            this.pictureBoxMidaria.TabStop = false;
            this.pictureBoxMidaria.Click += new System.EventHandler(this.OnMidariaClick);
            // 
            // linkLabelMidaria
            // 
            this.linkLabelMidaria.AutoSize = true;
            this.linkLabelMidaria.BackColor = System.Drawing.Color.Transparent;
            this.linkLabelMidaria.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.linkLabelMidaria.Location = new System.Drawing.Point(297, 331);
            this.linkLabelMidaria.Name = "linkLabelMidaria";
            this.linkLabelMidaria.Size = new System.Drawing.Size(148, 13);
            this.linkLabelMidaria.TabIndex = 19;
            this.linkLabelMidaria.TabStop = true;
            this.linkLabelMidaria.Text = "www.midaria.example/tonespace";
            this.linkLabelMidaria.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelMidaria_linkClicked);
            // 
            // tsButtonClose
            // 
            this.tsButtonClose.Animated = false;
            this.tsButtonClose.AnimationStarted = false;
            this.tsButtonClose.AnimationStep = 0;
            this.tsButtonClose.BackColor = System.Drawing.Color.Gray;
            this.tsButtonClose.BorderSize = 1;
            this.tsButtonClose.Checked = false;
            this.tsButtonClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tsButtonClose.FlatAppearance.BorderSize = 0;
            this.tsButtonClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.tsButtonClose.ForeColor = System.Drawing.SystemColors.MenuBar;
            this.tsButtonClose.Image = Properties.Resources.Close;
            this.tsButtonClose.Location = new System.Drawing.Point(623, 11);
            this.tsButtonClose.Name = "tsButtonClose";
            this.tsButtonClose.Size = new System.Drawing.Size(25, 24);
            this.tsButtonClose.TabIndex = 22;
            this.tsButtonClose.Text = "Close";
            this.tsButtonClose.TwoState = false;
            this.tsButtonClose.UseVisualStyleBackColor = true;
            this.tsButtonClose.Click += new System.EventHandler(this.OnCloseButton);
            // 
            // richTextBox1
            // 
            this.richTextBox1.Location = new System.Drawing.Point(34, 68);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(599, 251);
            this.richTextBox1.TabIndex = 23;
            this.richTextBox1.Text = resources.GetString("richTextBox1.Text");
            this.richTextBox1.TextChanged += new System.EventHandler(this.richTextBox1_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.MenuBar;
            this.label1.Location = new System.Drawing.Point(35, 332);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(244, 12);
            this.label1.TabIndex = 17;
            this.label1.Text = "For more info, product updates, etc. please visit";
            // 
            // labelHarmonySpace
            // 
            this.labelHarmonySpace.AutoSize = true;
            this.labelHarmonySpace.BackColor = System.Drawing.Color.Transparent;
            this.labelHarmonySpace.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHarmonySpace.ForeColor = System.Drawing.SystemColors.MenuBar;
            this.labelHarmonySpace.Location = new System.Drawing.Point(37, 376);
            this.labelHarmonySpace.Name = "labelHarmonySpace";
            this.labelHarmonySpace.Size = new System.Drawing.Size(303, 12);
            this.labelHarmonySpace.TabIndex = 24;
            this.labelHarmonySpace.Text = "Idea based on Harmony Space (c) 1987-2006  Sam Sample";
            // 
            // labelCopyright
            // 
            this.labelCopyright.AutoSize = true;
            this.labelCopyright.BackColor = System.Drawing.Color.Transparent;
            this.labelCopyright.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCopyright.ForeColor = System.Drawing.SystemColors.MenuBar;
            this.labelCopyright.Location = new System.Drawing.Point(37, 362);
            this.labelCopyright.Name = "labelCopyright";
            this.labelCopyright.Size = new System.Drawing.Size(234, 12);
            this.labelCopyright.TabIndex = 24;
            this.labelCopyright.Text = "Design and programming (c) 2006  Alex Example";
            // 
            // linkLabelHarmonySpace
            // 
            this.linkLabelHarmonySpace.AutoSize = true;
            this.linkLabelHarmonySpace.BackColor = System.Drawing.Color.Transparent;
            this.linkLabelHarmonySpace.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.linkLabelHarmonySpace.Location = new System.Drawing.Point(37, 388);
            this.linkLabelHarmonySpace.Name = "linkLabelHarmonySpace";
            this.linkLabelHarmonySpace.Size = new System.Drawing.Size(106, 13);
            this.linkLabelHarmonySpace.TabIndex = 25;
            this.linkLabelHarmonySpace.TabStop = true;
            this.linkLabelHarmonySpace.Text = "chordgrid.example";
            this.linkLabelHarmonySpace.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnHarmonySpaceClick);
            // 
            // TsAbout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gray;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.linkLabelHarmonySpace);
            this.Controls.Add(this.labelCopyright);
            this.Controls.Add(this.labelHarmonySpace);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.tsButtonClose);
            this.Controls.Add(this.linkLabelMidaria);
            this.Controls.Add(this.pictureBoxMidaria);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelSteinberg);
            this.Controls.Add(this.labelLine2);
            this.Controls.Add(this.labelLine1);
            this.Controls.Add(this.pictureBoxLogo);
            this.Name = "TsAbout";
            this.Size = new System.Drawing.Size(666, 420);
            this.Load += new System.EventHandler(this.OnSetup);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMidaria)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    #endregion
        #endregion
    }
}
