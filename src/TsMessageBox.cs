/*
 * Shows a yes/no question inside the editor as a dashboard panel, not as a separate window.
 * Message sets the label text. A click on YES or NO stores the answer in Result and hides the
 * panel, so a caller reads Result once the panel is no longer visible.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Pelretix.Ts.Core
{
	public class TsMessageBox : TsDashboard
	{
		/// <summary>
		/// Stays None until a button is clicked. Nothing here resets it, so it keeps the previous
		/// answer if the panel is shown again.
		/// </summary>
		System.Windows.Forms.DialogResult result = DialogResult.None;

		public TsMessageBox(TsController controller)
			: base(controller)
		{
			InitializeComponent();

			this.Controller = controller;
		}

		/// <summary>Gets or sets the message.</summary>
		/// <value>The message.</value>
		public string Message
		{
			get
			{
				return labelMessage.Text;
			}
			set
			{
				labelMessage.Text = value;
			}
		}

		/// <summary>Gets the result.</summary>
		/// <value>The result.</value>
		public DialogResult Result
		{
			get
			{
				return result;
			}
		}

		/// <summary>
		/// Handles the Click event of the tsButtonYes control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void tsButtonYes_Click(object sender, EventArgs e)
		{
			// Hiding the panel is what tells a caller that an answer has been chosen.
			this.result = DialogResult.Yes;
			this.Visible = false;
		}

		/// <summary>
		/// Handles the Click event of the tsButtonNo control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void tsButtonNo_Click(object sender, EventArgs e)
		{
			this.result = DialogResult.No;
			this.Visible = false;
		}

		#region Designer generated code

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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pictureBoxIcon = new System.Windows.Forms.PictureBox();
			this.labelMessage = new System.Windows.Forms.Label();
			this.tsButtonYes = new Pelretix.Ts.Core.TsButton();
			this.tsButtonNo = new Pelretix.Ts.Core.TsButton();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBoxIcon
			// 
			this.pictureBoxIcon.BackColor = System.Drawing.Color.Transparent;
			this.pictureBoxIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.pictureBoxIcon.Image = global::Pelretix.Ts.Core.Properties.Resources.IconaFromat;
			this.pictureBoxIcon.Location = new System.Drawing.Point(9, 14);
			this.pictureBoxIcon.Name = "pictureBoxIcon";
			this.pictureBoxIcon.Size = new System.Drawing.Size(52, 35);
			this.pictureBoxIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBoxIcon.TabIndex = 15;
			this.pictureBoxIcon.TabStop = false;
			// 
			// labelMessage
			// 
			this.labelMessage.BackColor = System.Drawing.Color.Transparent;
			this.labelMessage.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelMessage.ForeColor = System.Drawing.SystemColors.MenuBar;
			this.labelMessage.Location = new System.Drawing.Point(77, 23);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(233, 41);
			this.labelMessage.TabIndex = 17;
			this.labelMessage.Text = "...";
			// 
			// tsButtonYes
			// 
			this.tsButtonYes.Animated = false;
			this.tsButtonYes.AnimationStarted = false;
			this.tsButtonYes.AnimationStep = 0;
			this.tsButtonYes.BackColor = System.Drawing.Color.Gray;
			this.tsButtonYes.BorderSize = 1;
			this.tsButtonYes.Checked = false;
			this.tsButtonYes.Cursor = System.Windows.Forms.Cursors.Hand;
			this.tsButtonYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.tsButtonYes.FlatAppearance.BorderSize = 0;
			this.tsButtonYes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.tsButtonYes.ForeColor = System.Drawing.SystemColors.MenuBar;
			this.tsButtonYes.Location = new System.Drawing.Point(59, 75);
			this.tsButtonYes.Name = "tsButtonYes";
			this.tsButtonYes.Size = new System.Drawing.Size(75, 23);
			this.tsButtonYes.TabIndex = 18;
			this.tsButtonYes.Text = "YES";
			this.tsButtonYes.TwoState = false;
			this.tsButtonYes.UseVisualStyleBackColor = true;
			this.tsButtonYes.Click += new System.EventHandler(this.tsButtonYes_Click);
			// 
			// tsButtonNo
			// 
			this.tsButtonNo.Animated = false;
			this.tsButtonNo.AnimationStarted = false;
			this.tsButtonNo.AnimationStep = 0;
			this.tsButtonNo.BackColor = System.Drawing.Color.Gray;
			this.tsButtonNo.BorderSize = 1;
			this.tsButtonNo.Checked = false;
			this.tsButtonNo.Cursor = System.Windows.Forms.Cursors.Hand;
			this.tsButtonNo.DialogResult = System.Windows.Forms.DialogResult.No;
			this.tsButtonNo.FlatAppearance.BorderSize = 0;
			this.tsButtonNo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.tsButtonNo.ForeColor = System.Drawing.SystemColors.MenuBar;
			this.tsButtonNo.Location = new System.Drawing.Point(186, 75);
			this.tsButtonNo.Name = "tsButtonNo";
			this.tsButtonNo.Size = new System.Drawing.Size(75, 23);
			this.tsButtonNo.TabIndex = 19;
			this.tsButtonNo.Text = "NO";
			this.tsButtonNo.TwoState = false;
			this.tsButtonNo.UseVisualStyleBackColor = true;
			this.tsButtonNo.Click += new System.EventHandler(this.tsButtonNo_Click);
			// 
			// TsMessageBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Gray;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.tsButtonNo);
			this.Controls.Add(this.tsButtonYes);
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.pictureBoxIcon);
			this.Name = "TsMessageBox";
			this.Size = new System.Drawing.Size(320, 114);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).EndInit();
			this.ResumeLayout(false);

		}		

		#endregion

		/// <summary>
		/// Never assigned by InitializeComponent, so Dispose finds it null.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.PictureBox pictureBoxIcon;
		private System.Windows.Forms.Label labelMessage;
		private TsButton tsButtonYes;
		private TsButton tsButtonNo;
	}
}
