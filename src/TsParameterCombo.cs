/*
 * A WinForms user control that shows the values of one parameter domain in a drop-down list, with
 * step, drop, mouse-wheel and automation buttons around it. Setting ParameterDomain fills the list
 * with the domain values that pass the domain's filter and records the domain timestamp.
 * Synchronize, called from outside, compares the stored timestamps with the domain's own to decide
 * whether to rebuild the list and reselect the program's current value. User selections flow the
 * other way: a selection change writes the chosen value into the controller's program. The
 * synchronizing flag marks changes made by code so they are not written back, and the inDropDown
 * flag keeps Synchronize from changing an open list.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Pelretix.Ts.Core
{
    public class TsParameterCombo : UserControl
    {
        // Fields
        private TsController controller;
        /// <summary>
        /// Domain whose values fill the list; its Index names the program parameter that is read
        /// and written.
        /// </summary>
        private TsParameterDomain parameterDomain;
        /// <summary>
        /// Domain timestamp seen when the list was last filled; Synchronize rebuilds the list when
        /// the domain reports a different one.
        /// </summary>
        private DateTime parameterDomainTimeStamp;
        /// <summary>
        /// Value timestamp last applied by Synchronize; it starts at the DateTime default, so the
        /// first matching check re-reads the program value.
        /// </summary>
        private DateTime parameterDomainValueTimeStamp;
        /// <summary>
        /// True while the list is open, so Synchronize leaves the user's pending choice alone.
        /// </summary>
        private bool inDropDown;
        /// <summary>
        /// True while items are added or selected by code; OnParamListSelectedIndexChanged then
        /// skips writing to the program.
        /// </summary>
        private bool synchronizing;
        private ToolTip toolTip;
        private bool automation;
        private TsSkin skin;
        private IContainer components;
        private ComboBox comboBoxParam;
        private TsButton tsButtonAutomation;
        private TsButton tsButtonDown;
        private TsButton tsButtonUp;
        private TsButton tsButtonMouseWheel;
        private TsButton tsButtonDrop;

        /// <summary>
        /// Constructor 
        /// </summary>
        public TsParameterCombo()
        {
            this.toolTip = new ToolTip();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.InitializeComponent();
            if (!this.DesignMode)
            {
                this.skin = new TsSkin(this.Size);
                this.comboBoxParam.Font = this.skin.FontText;
                this.comboBoxParam.SelectedIndexChanged += new EventHandler(this.OnParamListSelectedIndexChanged);
                this.comboBoxParam.DropDown += new EventHandler(this.OnParamListDropDown);
                this.comboBoxParam.DropDownClosed += new EventHandler(this.OnParamListDropDownClosed);
                this.comboBoxParam.Cursor = Cursors.Hand;
                // The width grows with the DPI scale: at 1.0 nothing is added, at 1.5 about 6.06
                // is added and Convert.ToInt32 rounds it to 6, at 2.0 it adds 12.
                double extraWidth = 12.121212121212121 * (GraphicsHelper.GetDpiScale() - 1.0);
                this.comboBoxParam.Width += Convert.ToInt32(extraWidth);
                this.Load += new EventHandler(this.OnLoad);
            }
        }

        /// <summary>
        ///  Called when the controner needs to be rendered initial time sincse the paretn is available
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            if (this.Parent != null)
            {
                this.BackColor = Color.Black;
                this.ForeColor = this.Parent.ForeColor;
            }
            this.toolTip.IsBalloon = true;
            this.toolTip.UseFading = true;
            this.toolTip.UseAnimation = true;
            // Balloon tooltips stay up for 30000 ms, that is 30 seconds.
            this.toolTip.AutoPopDelay = 30000;
            this.SetToolTip(this.tsButtonMouseWheel, "Check this button to map the mouse\n\rscroll wheel to this parameter");
            this.tsButtonMouseWheel.TwoState = true;
            this.SetToolTip(this.tsButtonAutomation, "Check this button to automate this\n\rparameter from the sequencer.\n\rUncheck it to change it manually during playback without\n\rinterference from the sequencer");
            this.tsButtonAutomation.TwoState = true;
            // The automation button stays disabled until AutomationButtonEnabled is set to true.
            this.tsButtonAutomation.Enabled = false;

        }

        /// <summary>
        /// Moves to the next entry in teh dropped down listbox
        /// </summary>
         public void Up()
        {
            // With an empty list Count - 1 is -1 and SelectedIndex is -1, so nothing moves. A
            // successful step raises SelectedIndexChanged, which writes the new value to the
            // program.
            if ((this.comboBoxParam.SelectedIndex < (this.comboBoxParam.Items.Count - 1)) && !this.DesignMode)
            {
                this.comboBoxParam.SelectedIndex++;
            }
        }

        /// <summary>
        /// Moves to the previus entry in teh dropped down listbox
        /// </summary>
        public void Down()
        {
            // Index 0 or -1 (no selection) leaves the selection unchanged.
            if ((this.comboBoxParam.SelectedIndex > 0) && !this.DesignMode)
            {
                this.comboBoxParam.SelectedIndex--;
            }
        }

        /// <summary>
        /// Sets the TsController 
        /// </summary>
       public TsController Controller
        {
            get
            {
                return this.controller;
            }
            set
            {
                this.controller = value;
            }
        }

        /// <summary>
        /// Sets the Parameter Domain. THis wil populat teh dropped down listbox with all veh valies for this domain
        /// </summary>
        public TsParameterDomain ParameterDomain
        {
            get
            {
                return this.parameterDomain;
            }
            set
            {
                if (!this.DesignMode)
                {
                    this.parameterDomain = value;
                    // Reset first, so a null domain leaves the stamp at MinValue.
                    this.parameterDomainTimeStamp = DateTime.MinValue;
                    if (this.parameterDomain == null)
                    {
                        this.Enabled = false;
                        this.AutomationButtonEnabled = false;
                    }
                    else
                    {
                        this.Enabled = true;
                        this.parameterDomainTimeStamp = this.parameterDomain.DomainTimeStamp;
                        this.SetToolTip(this.tsButtonDown, this.parameterDomain.ToolTip);
                        this.SetToolTip(this.tsButtonUp, this.parameterDomain.ToolTip);
                        this.SetToolTip(this.tsButtonDrop, this.parameterDomain.ToolTip);
                        // Every assignment, including the rebuild triggered by Synchronize,
                        // disables the automation button and clears its check.
                        this.AutomationButtonEnabled = false;
                        this.comboBoxParam.Items.Clear();
                        // Set after Clear and kept until all items are added, so selection events
                        // raised while filling are not sent to the program.
                        this.synchronizing = true;
                        IParameterDomainFilter filter = this.parameterDomain.Filter;
                        foreach (TsParameterValue domainValue in this.parameterDomain.Values)
                        {
                            // A null filter shows every value. With a filter, list positions need
                            // not match positions in the domain's Values.
                            if ((filter == null) || filter.IsValid(domainValue))
                            {
                                this.comboBoxParam.Items.Add(domainValue);
                            }
                        }
                        this.synchronizing = false;
                    }
                }
            }
        }

        /// <summary>
        /// Called when the combo is closing 
        /// </summary>
        private void OnParamListDropDownClosed(object sender, EventArgs e)
        {
            this.inDropDown = false;
        }

        /// <summary>
        /// Called when the combo is open 
        /// </summary>
        private void OnParamListDropDown(object sender, EventArgs e)
        {
            this.inDropDown = true;
        }

        /// <summary>
        /// Called when the user selected an other item in the combo
        /// </summary>
        private void OnParamListSelectedIndexChanged(object sender, EventArgs e)
        {
            // Only user-driven changes reach the program; changes made while synchronizing or in
            // design mode are ignored.
            if (!this.synchronizing && !this.DesignMode)
            {
                TsParameterValue selectedItem = (TsParameterValue)this.comboBoxParam.SelectedItem;
                if (selectedItem != null)
                {
                    this.SetToolTip(this.comboBoxParam, selectedItem.ToolTip);
                    if (this.Controller != null)
                    {
                        // The write happens under a lock on the controller object, and Program is
                        // checked for null inside the lock before SetParameter is called.
                        lock (this.Controller)
                        {
                            if (this.Controller.Program != null)
                            {
                                this.Controller.Program.SetParameter(this.parameterDomain.Index, selectedItem);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Set the tooltip of teh control 
        /// </summary>
        private void SetToolTip(Control control, string tip)
        {
            this.toolTip.SetToolTip(control, tip);
        }

        /// <summary>
        /// Synchronizes the control with the current program's parameter value
        /// </summary>
        public void Synchronize()
        {
            // Expects ParameterDomain and Controller.Program to be set, since both are used
            // without null checks. Nothing happens while the list is open.
            if (!this.inDropDown && !this.DesignMode)
            {
                bool rebuilt = false;
                if (this.ParameterDomain.DomainTimeStamp != this.parameterDomainTimeStamp)
                {
                    // Assigning the property to itself reruns the setter, which refills the list
                    // and stores the new domain timestamp.
                    this.ParameterDomain = this.ParameterDomain;
                    rebuilt = true;
                }
                // Index 9 and above is re-read on every call even when no timestamp has moved,
                // because no change stamp covers those indexes. Indexes
                // 0 to 8 are re-read only when the domain was rebuilt or the value stamp changed.
                if ((this.parameterDomain.Index >= 9) || rebuilt || (this.parameterDomain.ValueTimeStamp != this.parameterDomainValueTimeStamp))
                {
                    this.parameterDomainValueTimeStamp = this.parameterDomain.ValueTimeStamp;
                    this.synchronizing = true;
                    // SelectedItem is null when nothing is selected, so any program value then
                    // differs from it.
                    TsParameterValue shownValue = this.comboBoxParam.SelectedItem as TsParameterValue;
                    TsParameterValue programValue = this.Controller.Program.GetParameter(this.parameterDomain.Index);
                    if (programValue != shownValue)
                    {
                        // Looks for the program value among the list items using ==. If it was
                        // filtered out or is null, no item matches and the previous selection
                        // stays.
                        int index = 0;
                        foreach (TsParameterValue item in this.comboBoxParam.Items)
                        {
                            if (item == programValue)
                            {
                                this.comboBoxParam.SelectedIndex = index;
                                this.SetToolTip(this.comboBoxParam, programValue.ToolTip);
                                break;
                            }
                            index++;
                        }
                    }
                    // Cleared only after the selection is set, so the SelectedIndex change above
                    // does not write the value back to the program.
                    this.synchronizing = false;
                }
                // The wheel button shows whether the program's wheel index points at this domain;
                // Checked is only assigned when it differs from the wanted state.
                if (this.Controller.Program.MouseWheelParameterIndex == this.parameterDomain.Index)
                {
                    if (!this.tsButtonMouseWheel.Checked)
                    {
                        this.tsButtonMouseWheel.Checked = true;
                    }
                }
                else if (this.tsButtonMouseWheel.Checked)
                {
                    this.tsButtonMouseWheel.Checked = false;
                }
            }
        }

        /// <summary>
        /// Called when the user presses the up ttsButton
        /// </summary>
        private void OnUpButtonClick(object sender, EventArgs e)
        {
            this.Up();
        }

        /// <summary>
        /// Called when the user presses the down button
        /// </summary>
        private void OnDownButtonClick(object sender, EventArgs e)
        {
            this.Down();
        }

        /// <summary>
        /// Called when the user press the TsbMouseWheel button
        /// </summary>
        private void OnTsbMouseWheelClick(object sender, EventArgs e)
        {
            // Points the program's mouse wheel at this parameter and redraws the editor; this
            // button's checked state is updated by the next Synchronize.
            this.Controller.Program.MouseWheelParameterIndex = this.parameterDomain.Index;
            this.Controller.Editor.Redraw(true);
            this.Controller.Program.GetParameter(this.parameterDomain.Index);
        }

        /// <summary>
        /// Called when the user press teh dropdown  button
        /// </summary>
        private void OnTsbParamDropClick(object sender, EventArgs e)
        {
            // Opens the list, which raises DropDown and sets inDropDown.
            this.comboBoxParam.DroppedDown = true;
        }

        /// <summary>
        /// Gets and sets whether teh binabled button for automations should be enabled
        /// </summary>
        public bool AutomationButtonEnabled
        {
            get
            {
                return this.automation;
            }
            // Both branches clear the check. Enabling shows "A"; disabling blanks the text and
            // turns the button off.
            set
            {
                this.automation = value;
                if (this.automation)
                {
                    this.tsButtonAutomation.Enabled = true;
                    this.tsButtonAutomation.Text = "A";
                    this.tsButtonAutomation.Checked = false;
                }
                else
                {
                    this.tsButtonAutomation.Text = "";
                    this.tsButtonAutomation.Checked = false;
                    this.tsButtonAutomation.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Gets the TonspaceSkin class object
        /// </summary>
        public TsSkin Skin
        {
            get
            {
                return this.skin;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            // The tooltip is created in the constructor and not added to components, so it is
            // disposed here separately.
            if (disposing)
                this.toolTip.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the child controls
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBoxParam = new System.Windows.Forms.ComboBox();
            this.tsButtonDrop = new TsButton();
            this.tsButtonMouseWheel = new TsButton();
            this.tsButtonUp = new TsButton();
            this.tsButtonDown = new TsButton();
            this.tsButtonAutomation = new TsButton();
            this.SuspendLayout();
            // 
            // comboBoxParam
            // 
            this.comboBoxParam.BackColor = System.Drawing.Color.Black;
            this.comboBoxParam.DropDownHeight = 500;
            this.comboBoxParam.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxParam.DropDownWidth = 137;
            this.comboBoxParam.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBoxParam.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBoxParam.ForeColor = System.Drawing.Color.Gold;
            this.comboBoxParam.FormattingEnabled = true;
            this.comboBoxParam.IntegralHeight = false;
            this.comboBoxParam.ItemHeight = 12;
            this.comboBoxParam.Location = new System.Drawing.Point(43, 1);
            this.comboBoxParam.Margin = new System.Windows.Forms.Padding(0);
            this.comboBoxParam.MaxDropDownItems = 50;
            this.comboBoxParam.Name = "comboBoxParam";
            this.comboBoxParam.Size = new System.Drawing.Size(154, 20);
            this.comboBoxParam.TabIndex = 1;
            // 
            // tsButtonDrop
            // 
            this.tsButtonDrop.Animated = false;
            this.tsButtonDrop.AnimationStarted = false;
            this.tsButtonDrop.AnimationStep = 0;
            this.tsButtonDrop.BackColor = System.Drawing.Color.Transparent;
            this.tsButtonDrop.BorderSize = 1;
            this.tsButtonDrop.Checked = false;
            this.tsButtonDrop.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tsButtonDrop.FlatAppearance.BorderSize = 0;
            this.tsButtonDrop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.tsButtonDrop.ForeColor = System.Drawing.SystemColors.MenuBar;
            this.tsButtonDrop.Image = Properties.Resources.ButtonDrop;
            this.tsButtonDrop.Location = new System.Drawing.Point(180, 1);
            this.tsButtonDrop.Name = "tsButtonDrop";
            this.tsButtonDrop.Size = new System.Drawing.Size(20, 20);
            this.tsButtonDrop.TabIndex = 8;
            this.tsButtonDrop.Text = "V";
            this.tsButtonDrop.TwoState = false;
            this.tsButtonDrop.UseVisualStyleBackColor = true;
            this.tsButtonDrop.Click += new System.EventHandler(this.OnTsbParamDropClick);
            // 
            // tsButtonMouseWheel
            // 
            this.tsButtonMouseWheel.Animated = false;
            this.tsButtonMouseWheel.AnimationStarted = false;
            this.tsButtonMouseWheel.AnimationStep = 0;
            this.tsButtonMouseWheel.BackColor = System.Drawing.Color.DimGray;
            this.tsButtonMouseWheel.BorderSize = 1;
            this.tsButtonMouseWheel.Checked = false;
            this.tsButtonMouseWheel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tsButtonMouseWheel.FlatAppearance.BorderSize = 0;
            this.tsButtonMouseWheel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.tsButtonMouseWheel.ForeColor = System.Drawing.SystemColors.MenuBar;
            this.tsButtonMouseWheel.Image = Properties.Resources.ButtonMouseWheel;
            this.tsButtonMouseWheel.Location = new System.Drawing.Point(1, 1);
            this.tsButtonMouseWheel.Name = "tsButtonMouseWheel";
            this.tsButtonMouseWheel.Size = new System.Drawing.Size(20, 20);
            this.tsButtonMouseWheel.TabIndex = 7;
            this.tsButtonMouseWheel.Text = "W";
            this.tsButtonMouseWheel.TwoState = false;
            this.tsButtonMouseWheel.UseVisualStyleBackColor = false;
            this.tsButtonMouseWheel.Click += new System.EventHandler(this.OnTsbMouseWheelClick);
            // 
            // tsButtonUp
            // 
            this.tsButtonUp.Animated = false;
            this.tsButtonUp.AnimationStarted = false;
            this.tsButtonUp.AnimationStep = 0;
            this.tsButtonUp.BackColor = System.Drawing.Color.Transparent;
            this.tsButtonUp.BorderSize = 1;
            this.tsButtonUp.Checked = false;
            this.tsButtonUp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tsButtonUp.FlatAppearance.BorderSize = 0;
            this.tsButtonUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.tsButtonUp.ForeColor = System.Drawing.SystemColors.MenuBar;
            this.tsButtonUp.Image = Properties.Resources.ButtonUp;
            this.tsButtonUp.Location = new System.Drawing.Point(222, 1);
            this.tsButtonUp.Name = "tsButtonUp";
            this.tsButtonUp.Size = new System.Drawing.Size(20, 20);
            this.tsButtonUp.TabIndex = 6;
            this.tsButtonUp.Text = "+";
            this.tsButtonUp.TwoState = false;
            this.tsButtonUp.UseVisualStyleBackColor = true;
            this.tsButtonUp.Click += new System.EventHandler(this.OnUpButtonClick);
            // 
            // tsButtonDown
            // 
            this.tsButtonDown.Animated = false;
            this.tsButtonDown.AnimationStarted = false;
            this.tsButtonDown.AnimationStep = 0;
            this.tsButtonDown.BackColor = System.Drawing.Color.Transparent;
            this.tsButtonDown.BorderSize = 1;
            this.tsButtonDown.Checked = false;
            this.tsButtonDown.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tsButtonDown.FlatAppearance.BorderSize = 0;
            this.tsButtonDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.tsButtonDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tsButtonDown.ForeColor = System.Drawing.SystemColors.MenuBar;
            this.tsButtonDown.Image = Properties.Resources.ButtonDown;
            this.tsButtonDown.Location = new System.Drawing.Point(201, 1);
            this.tsButtonDown.Name = "tsButtonDown";
            this.tsButtonDown.Size = new System.Drawing.Size(20, 20);
            this.tsButtonDown.TabIndex = 6;
            this.tsButtonDown.Text = "-";
            this.tsButtonDown.TwoState = false;
            this.tsButtonDown.UseVisualStyleBackColor = true;
            this.tsButtonDown.Click += new System.EventHandler(this.OnDownButtonClick);
            // 
            // tsButtonAutomation
            // 
            this.tsButtonAutomation.Animated = false;
            this.tsButtonAutomation.AnimationStarted = false;
            this.tsButtonAutomation.AnimationStep = 0;
            this.tsButtonAutomation.BackColor = System.Drawing.Color.DimGray;
            this.tsButtonAutomation.BorderSize = 1;
            this.tsButtonAutomation.Checked = false;
            this.tsButtonAutomation.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tsButtonAutomation.FlatAppearance.BorderSize = 0;
            this.tsButtonAutomation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.tsButtonAutomation.ForeColor = System.Drawing.SystemColors.MenuBar;
            this.tsButtonAutomation.Location = new System.Drawing.Point(22, 1);
            this.tsButtonAutomation.Name = "tsButtonAutomation";
            this.tsButtonAutomation.Size = new System.Drawing.Size(20, 20);
            this.tsButtonAutomation.TabIndex = 5;
            this.tsButtonAutomation.TwoState = true;
            this.tsButtonAutomation.UseVisualStyleBackColor = false;
            // 
            // TsParameterCombo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.tsButtonDrop);
            this.Controls.Add(this.tsButtonMouseWheel);
            this.Controls.Add(this.tsButtonUp);
            this.Controls.Add(this.tsButtonDown);
            this.Controls.Add(this.tsButtonAutomation);
            this.Controls.Add(this.comboBoxParam);
            this.Name = "TsParameterCombo";
            this.Size = new System.Drawing.Size(243, 22);
            this.ResumeLayout(false);
        }
    }
}
