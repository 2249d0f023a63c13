/*
 * Wraps a drop-down-only ComboBox with skinned buttons that step the selection back and forward,
 * open the list, and map the mouse wheel to a parameter index. Selection changes in the inner box
 * are forwarded through the custom SelectedIndexChanged event with index and item, except while
 * LoadFrom is adding items. Tooltips and colours are applied on Load, after the designer has built
 * the children. The wheel button only acts once the Controller property is set.
 */
namespace Pelretix.Ts.Core
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class TsCombo : UserControl
    {
        /// <summary>
        /// True from list open to list close; the IEnumerable overload of LoadFrom skips reloading
        /// while it is set.
        /// </summary>
        private bool inDropDown;
        private TsController m_Controller;
        /// <summary>
        /// True only while LoadFrom adds items, so selection events raised during filling are not
        /// forwarded.
        /// </summary>
        private bool InitializingItems;
        private ToolTip toolTip = new ToolTip();
        private string toolTipString;
        /// <summary>
        /// Copied into the program's wheel mapping when the wheel button is clicked.
        /// </summary>
        private int mouseWheelParameterIndex;
        public event SelectedIndexChangedEventHandler SelectedIndexChanged;
        private TsSkin skin;
        private IContainer components;
        private ComboBox comboBox;
        private TsButton tsButtonDown;
        private TsButton tsButtonUp;
        private TsButton tsButtonMouseWheel;
        private TsButton tsButtonDrop;

        public TsCombo()
        {
            AutoScaleMode = AutoScaleMode.None;
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();
            // DesignMode is still false inside a constructor, so this block also runs in the
            // designer.
            if (!DesignMode)
            {
                skin = new TsSkin(Size);
                comboBox.Font = skin.FontText;
                comboBox.SelectedIndexChanged += OnSelectedIndexChanged;
                comboBox.DropDown += new EventHandler(OnDropDown);
                comboBox.DropDownClosed += new EventHandler(OnDropDownClosed);
                comboBox.Cursor = Cursors.Hand;
                // Widens the inner box with DPI scale above 1; a scale of 1.5 adds 12.12 * 0.5 ≈
                // 6.06, which rounds to 6 pixels, and a scale of 1 adds nothing.
                double extraWidth = 12.121212121212121 * (GraphicsHelper.GetDpiScale() - 1);
                comboBox.Width += Convert.ToInt32(extraWidth);
                Load += new EventHandler(OnLoad);
            }
        }

        public TsSkin Skin
        {
            get
            {
                return skin;
            }
        }

        public int SelectedIndex
        {
            get
            {
                return comboBox.SelectedIndex;
            }
            set
            {
                comboBox.SelectedIndex = value;
            }
        }

        public int MouseWheelParameterIndex
        {
            get
            {
                return mouseWheelParameterIndex;
            }
            set
            {
                mouseWheelParameterIndex = value;
            }
        }

        public string ToolTip
        {
            get
            {
                return toolTipString;
            }
            set
            {
                toolTipString = value;
            }
        }

        private void OnLoad(object sender, EventArgs e)
        {
            if (Parent != null)
            {
                // The background is forced to black whatever the parent; only the foreground
                // follows the parent.
                BackColor = Color.Black;
                ForeColor = Parent.ForeColor;
            }
            toolTip.IsBalloon = true;
            toolTip.UseFading = true;
            toolTip.UseAnimation = true;
            // Balloon tips stay up for 30000 ms, which is 30 seconds.
            toolTip.AutoPopDelay = 30000;
            // The ToolTip text is copied here on Load, so it must be set before then; later
            // changes are not re-applied.
            SetToolTip(tsButtonDown, ToolTip);
            SetToolTip(tsButtonUp, ToolTip);
            SetToolTip(tsButtonDrop, ToolTip);
            SetToolTip(comboBox, ToolTip);
            SetToolTip(tsButtonMouseWheel, "Check this button to map the mouse\n\rscroll wheel to this parameter");
            // Overrides the designer's TwoState = false so the wheel button can show a checked
            // state; the designer also leaves this button hidden.
            tsButtonMouseWheel.TwoState = true;
        }

        /// <summary>
        /// Moves one item forward and stops at the last. With no items Count - 1 is -1, so nothing
        /// happens; with items but no selection, -1 moves to 0.
        /// </summary>
        public void Up()
        {
            if (SelectedIndex < comboBox.Items.Count - 1 && !DesignMode)
            {
                comboBox.SelectedIndex = comboBox.SelectedIndex + 1;
            }
        }

        /// <summary>
        /// Stops at the first item; with no selection (-1) nothing happens.
        /// </summary>
        public void Down()
        {
            if (SelectedIndex > 0 && !DesignMode)
            {
                comboBox.SelectedIndex = comboBox.SelectedIndex - 1;
            }
        }

        public TsController Controller
        {
            get
            {
                return m_Controller;
            }
            set
            {
                m_Controller = value;
            }
        }

        public ComboBox.ObjectCollection Items
        {
            get
            {
                return comboBox.Items;
            }
        }

        //Load combo box with items
        public void LoadFrom(IEnumerable<Object> items)
        {
            // While the list is open the whole reload is skipped. InitializingItems wraps only the
            // adds, not the Clear.
            if (!DesignMode)
            {
                if (!inDropDown)
                {
                    comboBox.Items.Clear();
                    if (items != null)
                    {
                        InitializingItems = true;
                        foreach (Object item in items)
                        {
                            comboBox.Items.Add(item);
                        }
                        InitializingItems = false;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the IEnumerable overload, this one reloads even while the list is open.
        /// </summary>
        public void LoadFrom(Object[] items)
        {
            if (!DesignMode)
            {
                comboBox.Items.Clear();
                if (items != null)
                {
                    InitializingItems = true;
                    foreach (Object item in items)
                    {
                        comboBox.Items.Add(item);
                    }
                    InitializingItems = false;
                }
            }
        }

        private void OnDropDownClosed(object sender, EventArgs e)
        {
            inDropDown = false;
        }

        private void OnDropDown(object sender, EventArgs e)
        {
            inDropDown = true;
        }


        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (!InitializingItems)
            {
                if (!DesignMode)
                {
                    OnSelect(comboBox.SelectedIndex, comboBox.SelectedItem);
                }
            }
        }

        /// <summary>
        /// Virtual so subclasses can react in place of, or before, the event; the null check skips
        /// raising it when there are no subscribers.
        /// </summary>
        protected virtual void OnSelect(int index, Object item)
        {
            if (SelectedIndexChanged != null)
            {
                SelectedIndexChanged(this, index, item);
            }
        }

        private void SetToolTip(Control control, string tip)
        {
            toolTip.SetToolTip(control, tip);
        }

        private void OnButtonUpClick(object sender, EventArgs e)
        {
            Up();
        }

        private void OnButtonDownClick(object sender, EventArgs e)
        {
            Down();
        }

        private void OnMouseWheelClick(object sender, EventArgs e)
        {
            if (Controller != null)
            {
                // Makes this combo's index the wheel target, then asks the editor to redraw.
                Controller.Program.MouseWheelParameterIndex = mouseWheelParameterIndex;
                Controller.Editor.Redraw(true);
            }
        }

        private void OnDropDownClick(object sender, EventArgs e)
        {
            comboBox.DroppedDown = true;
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
            // The tooltip comes from a field initializer and is not in components, so it is
            // disposed separately.
            if (disposing)
                toolTip.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBox = new System.Windows.Forms.ComboBox();
            this.tsButtonDrop = new Pelretix.Ts.Core.TsButton();
            this.tsButtonMouseWheel = new Pelretix.Ts.Core.TsButton();
            this.tsButtonUp = new Pelretix.Ts.Core.TsButton();
            this.tsButtonDown = new Pelretix.Ts.Core.TsButton();
            this.SuspendLayout();
            // 
            // comboBox
            // 
            this.comboBox.BackColor = System.Drawing.Color.Black;
            this.comboBox.DropDownHeight = 500;
            this.comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox.DropDownWidth = 137;
            this.comboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBox.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox.ForeColor = System.Drawing.Color.Gold;
            this.comboBox.FormattingEnabled = true;
            this.comboBox.IntegralHeight = false;
            this.comboBox.ItemHeight = 12;
            this.comboBox.Location = new System.Drawing.Point(1, 1);
            this.comboBox.Margin = new System.Windows.Forms.Padding(0);
            this.comboBox.MaxDropDownItems = 50;
            this.comboBox.Name = "comboBox";
            this.comboBox.Size = new System.Drawing.Size(154, 20);
            this.comboBox.TabIndex = 1;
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
            this.tsButtonDrop.Image = Properties.Resources.DropDown;
            this.tsButtonDrop.Location = new System.Drawing.Point(138, 1);
            this.tsButtonDrop.Name = "tsButtonDrop";
            this.tsButtonDrop.Size = new System.Drawing.Size(20, 20);
            this.tsButtonDrop.TabIndex = 8;
            this.tsButtonDrop.Text = "V";
            this.tsButtonDrop.TwoState = false;
            this.tsButtonDrop.UseVisualStyleBackColor = true;
            this.tsButtonDrop.Click += new System.EventHandler(this.OnDropDownClick);
            // 
            // tsButtonMouseWheel
            // 
            this.tsButtonMouseWheel.Animated = false;
            this.tsButtonMouseWheel.AnimationStarted = false;
            this.tsButtonMouseWheel.AnimationStep = 0;
            this.tsButtonMouseWheel.BackColor = System.Drawing.Color.Transparent;
            this.tsButtonMouseWheel.BorderSize = 1;
            this.tsButtonMouseWheel.Checked = false;
            this.tsButtonMouseWheel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tsButtonMouseWheel.FlatAppearance.BorderSize = 0;
            this.tsButtonMouseWheel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.tsButtonMouseWheel.ForeColor = System.Drawing.SystemColors.MenuBar;
            this.tsButtonMouseWheel.Location = new System.Drawing.Point(1, 1);
            this.tsButtonMouseWheel.Name = "tsButtonMouseWheel";
            this.tsButtonMouseWheel.Size = new System.Drawing.Size(20, 20);
            this.tsButtonMouseWheel.TabIndex = 7;
            this.tsButtonMouseWheel.Text = "W";
            this.tsButtonMouseWheel.TwoState = false;
            this.tsButtonMouseWheel.UseVisualStyleBackColor = true;
            this.tsButtonMouseWheel.Visible = false;
            this.tsButtonMouseWheel.Click += new System.EventHandler(this.OnMouseWheelClick);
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
            this.tsButtonUp.Image = Properties.Resources.Right;
            this.tsButtonUp.Location = new System.Drawing.Point(180, 1);
            this.tsButtonUp.Name = "tsButtonUp";
            this.tsButtonUp.Size = new System.Drawing.Size(20, 20);
            this.tsButtonUp.TabIndex = 6;
            this.tsButtonUp.Text = ">";
            this.tsButtonUp.TwoState = false;
            this.tsButtonUp.UseVisualStyleBackColor = true;
            this.tsButtonUp.Click += new System.EventHandler(this.OnButtonUpClick);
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
            this.tsButtonDown.ForeColor = System.Drawing.SystemColors.MenuBar;
            this.tsButtonDown.Image = Properties.Resources.Left;
            this.tsButtonDown.Location = new System.Drawing.Point(159, 1);
            this.tsButtonDown.Name = "tsButtonDown";
            this.tsButtonDown.Size = new System.Drawing.Size(20, 20);
            this.tsButtonDown.TabIndex = 6;
            this.tsButtonDown.Text = "<";
            this.tsButtonDown.TwoState = false;
            this.tsButtonDown.UseVisualStyleBackColor = true;
            this.tsButtonDown.Click += new System.EventHandler(this.OnButtonDownClick);
            // 
            // TsCombo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.tsButtonDrop);
            this.Controls.Add(this.tsButtonMouseWheel);
            this.Controls.Add(this.tsButtonUp);
            this.Controls.Add(this.tsButtonDown);
            this.Controls.Add(this.comboBox);
            this.Name = "TsCombo";
            this.Size = new System.Drawing.Size(202, 22);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion

        /// <summary>
        /// Signature of SelectedIndexChanged: the sender is the TsCombo, then the new index and the
        /// selected item, which are -1 and null when nothing is selected.
        /// </summary>
        public delegate void SelectedIndexChangedEventHandler(object source, int selectedIndex, object selectedObject);
    }
}
