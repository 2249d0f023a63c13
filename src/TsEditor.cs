using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Pelretix.Ts.Core
{
    /// <summary>
    /// Root editor control placed inside the host's window. It owns all views and dashboards and
    /// runs on its own thread with its own message loop.
    /// </summary>
    public class TsEditor : UserControl
    {
        #region Static editor construction...

        /// <summary>
        /// Only the most recently started editor thread is kept here.
        /// </summary>
        static Thread editorThread;

        /// <summary>Starts the specified controller.</summary>
        /// <param name="controller">The controller.</param>
        public static void Start(TsController controller)
        {
            // Start blocks until DirectStart has built the editor and created its handle, so
            // controller.Editor is usable as soon as Start returns.
            AutoResetEvent resetEvent = new AutoResetEvent(false);
            editorThread = new Thread(new ParameterizedThreadStart(DirectStart));
            // ParameterizedThreadStart takes a single object, so the controller and the event
            // travel together in an array.
            editorThread.Start(new object[] { controller, resetEvent });
            resetEvent.WaitOne();
        }

        /// <summary>Directly starts the specified controller.</summary>
        /// <param name="state">The controller.</param>
        private static void DirectStart(object state)
        {
            object[] arguments = state as object[];
            TsController controller = arguments[0] as TsController;
            AutoResetEvent resetEvent = arguments[1] as AutoResetEvent;

            TsEditor editor = new TsEditor(controller);
            controller.Editor = editor;
            // Forces the window handle to be created on this thread so that Invoke calls from
            // other threads are marshalled here. It must happen before the event is set.
            editor.CreateControl();
            resetEvent.Set();

            // Message loop without a form. It runs until Application.ExitThread in DirectDispose.
            Application.Run();
        }

        #endregion

        #region Construction...

        /// <summary>Initializes a new instance of the <see cref="TsEditor"/> class.</summary>
        /// <param name="controller">The controller.</param>
        public TsEditor(TsController controller)
        {
            // Construction errors are shown in a message box instead of propagating to the caller.
            try
            {
                AutoScaleMode = AutoScaleMode.None;
                SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                InitializeComponent();

                Controller = controller;
                // Both views go into the same List<TsSpaceView>, so TsPianoView must derive from
                // TsSpaceView.
                spaceView = new TsSpaceView(controller);
                pianoView = new TsPianoView(controller);
                views.Add(spaceView);
                views.Add(pianoView);
                dashTop = new TsDashTop(controller);
                dashRight = new TsDashRight(controller);
                dashBottomLeft = new TsDashBottomLeft(controller);
                dashBottomRight = new TsDashBottomLeft(controller);
                dashBottomMiddle = new TsDashBottomLeft(controller);
                aboutPanel = new TsAbout(controller);

                Controls.Add(spaceView);
                Controls.Add(pianoView);
                Controls.Add(dashTop);
                Controls.Add(dashRight);
                Controls.Add(dashBottomLeft);
                Controls.Add(dashBottomRight);
                Controls.Add(dashBottomMiddle);
                // Added last. ShowAbout brings it to the front when shown.
                Controls.Add(aboutPanel);


                tsToolTip.IsBalloon = true;
                tsToolTip.UseFading = true;
                tsToolTip.UseAnimation = true;
                tsToolTip.AutoPopDelay = 5000;
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message);
            }
        }

        #endregion

        #region Pseudo-windows API code...

        /// <summary>Gets the default window pos.</summary>
        /// <returns></returns>
        public static Rectangle GetDefaultWindowPos()
        {
            return new Rectangle(0, 0, 1065, 560);
        }

        #endregion

        #region Properties...

        List<TsSpaceView> views = new List<TsSpaceView>();

        /// <summary>Gets or sets the views.</summary>
        /// <value>The views.</value>
        public List<TsSpaceView> Views
        {
            get { return views; }
            set { views = value; }
        }

        TsController controller;

        /// <summary>Gets or sets the controller.</summary>
        /// <value>The controller.</value>
        public TsController Controller
        {
            get { return controller; }
            private set { controller = value; }
        }

        #endregion

        #region Internal details...

        TsSpaceView spaceView;
        TsPianoView pianoView;
        TsDashTop dashTop;
        TsDashRight dashRight;
        TsDashBottomLeft dashBottomLeft;
        TsDashBottomLeft dashBottomRight;
        TsDashBottomLeft dashBottomMiddle;
        TsAbout aboutPanel;
        bool hintShown = false;

        ToolTip tsToolTip = new ToolTip();

        /// <summary>Handles the Load event of the TsEditor control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void TsEditor_Load(object sender, EventArgs e)
        {
            try
            {
                // Layout derives every position from ClientRectangle, so the fixed size must be
                // applied before it runs.
                Rectangle r = GetDefaultWindowPos();
                Size = new Size(r.Width, r.Height);
                Layout();
                aboutPanel.Visible = false;
                Redraw(true);
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message);
            }
        }

        /// <summary>Arranges the current layout</summary>
        private void Layout()
        {
            // Does nothing until the child views exist.
            if (this.dashTop != null &&
                dashRight != null &&
                pianoView != null &&
                this.spaceView != null)
            {
                this.SuspendLayout();

                // perform layout

                // calc sizes
                dashRight.Width = 345;

                dashTop.Top = 0;
                dashTop.Left = 2;
                dashTop.Width = this.ClientRectangle.Width - dashRight.Width - 6;

                dashRight.Top = dashTop.Top;
                dashRight.Left = this.ClientRectangle.Width - dashRight.Width - 2;
                dashRight.Height = this.ClientRectangle.Height - 2;

                // FitToSpace sizes the piano, and the bottom dashboards depend on that size, so
                // this must come first. The piano is then centred in the space left of dashRight;
                // at width 1065 that is Left = 360 - Width/2.
                pianoView.FitToSpace();
                pianoView.Left = (this.ClientRectangle.Width - dashRight.Width) / 2 - pianoView.Width / 2;

                // The bottom row shares one Top: the left one sits left of the piano, the middle
                // one is a 20-pixel strip over it, and the right one sits to its right.
                dashBottomLeft.Left = 2;
                dashBottomLeft.Width = pianoView.Left - 4;
                dashBottomLeft.Height = pianoView.Height + 23;
                dashBottomLeft.Top = this.ClientRectangle.Height - dashBottomLeft.Height - 2;

                dashBottomRight.Left = pianoView.Left + pianoView.Width + 2;
                dashBottomRight.Width = dashRight.Left - dashBottomRight.Left - 2;
                dashBottomRight.Height = dashBottomLeft.Height;
                dashBottomRight.Top = dashBottomLeft.Top;

                dashBottomMiddle.Top = dashBottomLeft.Top;
                dashBottomMiddle.Left = pianoView.Left;
                dashBottomMiddle.Width = pianoView.Width;
                dashBottomMiddle.Height = 20;

                // Depends on the right one's final Top and Height, so it must follow the bottom row.
                pianoView.Top = dashBottomRight.Top + dashBottomRight.Height - pianoView.Height - 1;

                spaceView.Top = dashTop.Height + 1;
                spaceView.Left = 0;
                spaceView.Height = this.ClientRectangle.Height - dashBottomLeft.Height - dashTop.Height - 3;
                spaceView.Width = this.ClientRectangle.Width - dashRight.Width - 2;
                spaceView.ScalingMode = TsSpaceView.ScalingModes.Fixed;

                aboutPanel.Location = new Point(
                    this.ClientRectangle.Width / 2 - aboutPanel.Width / 2,
                    this.ClientRectangle.Height / 2 - aboutPanel.Height / 2);

                this.ResumeLayout();
                Redraw(true);
            }
        }

        /// <summary>Delegate OpenCallback</summary>
        /// <param name="editorView">The editorView.</param>
        private delegate void OpenCallback(IntPtr editorView);

        OpenCallback openCallback;

        /// <summary>Opens the specified editor using Invoke.</summary>
        /// <param name="vstWin">The VST window.</param>
        public void Open(IntPtr vstWin)
        {
            openCallback = new OpenCallback(DirectOpen);
            // Invoke runs DirectOpen on the editor thread and blocks the caller until it finishes.
            // It needs the handle created in DirectStart.
            this.Invoke(openCallback, new object[] { vstWin });
        }

        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SetParent")]
        private static extern IntPtr SetParentDelegate(IntPtr childWindow, IntPtr newParentWindow);

        /// <summary>Directly opens the specified VST win.</summary>
        /// <param name="vstWin">The VST window.</param>
        public void DirectOpen(IntPtr vstWin)
        {
            // A zero handle means there is no host window, and then nothing is opened.
            if (vstWin.ToInt32() != 0)
            {
                nextParent = vstWin;
                // Win32 SetParent embeds this control's window in the host window.
                SetParentDelegate(Handle, nextParent);
                Rectangle r = GetDefaultWindowPos();
                Size = new Size(r.Width, r.Height);
                Location = new Point(0, 0);
                Layout();
                Show();
                StartRedrawing();
            }
        }

        /// <summary>Closes this instance.</summary>
        public void Close()
        {
            closeCallback = new CloseCallback(DirectClose);
            Invoke(closeCallback);
        }

        /// <summary>CloseCallback</summary>
        private delegate void CloseCallback();

        CloseCallback closeCallback;

        /// <summary>Directly closes all resources associated with this instance.</summary>
        public void DirectClose()
        {
            // Stops the timer before detaching, so no tick draws into a window being removed. A
            // zero parent detaches it from the host.
            StopRedrawing();
            tsToolTip.Hide(this);
            Hide();
            SetParentDelegate(Handle, new IntPtr(0));
        }

        /// <summary>Redraws the specified full.</summary>
        /// <param name="full">if set to <c>true</c> [full].</param>
        public void Redraw(bool full)
        {
            RequestRedraw(full);
        }

        /// <summary>Requests the redraw.</summary>
        /// <param name="full">if set to <c>true</c> [full].</param>
        private void RequestRedraw(bool full)
        {
            // A pending full redraw is sticky: a later partial request cannot downgrade it. Both
            // flags clear only after a tick has drawn.
            if (!doFullInvalidate)
            {
                doFullInvalidate = full;
            }

            // Only marks a redraw as pending; drawing happens on the next timer tick.
            doInvalidation = true;
        }

        private int onRedrawCallCount = 0;

        int fullInvalidationCallsHappened = 0;
        int redrawCallsHappened = 0;
        bool doInvalidation = false;

        bool doFullInvalidate = false;

        /// <summary>Directly redraw this instance.</summary>
        public void DirectRedraw()
        {
            // Invalidate(false) repaints this control without forcing its children; the views get
            // their own full or partial redraw below.
            if (doFullInvalidate)
            {
                Invalidate(false);
            }

            dashTop.Synchronize();
            dashRight.Synchronize();
            dashBottomLeft.Synchronize();
            dashBottomRight.Synchronize();
            dashBottomMiddle.Synchronize();
            spaceView.Redraw(doFullInvalidate);
            pianoView.Redraw(doFullInvalidate);

            if (aboutPanel.Visible)
            {
                aboutPanel.Invalidate();
            }

            // The hint is shown once per editor instance.
            if (!hintShown)
            {
                hintShown = true;
                // Mono's ToolTip.Show needs a top-level Form, which an editor embedded only
                // through its window handle does not have; the hint is then left out.
                try
                {
                    tsToolTip.Show(
                        "Click on any cell to play",
                        this,
                        300, 200,
                        7000);
                }
                catch (NullReferenceException)
                {
                }
            }
        }

        /// <summary>Starts the redrawing.</summary>
        public virtual void StartRedrawing()
        {
            // 25 frames per second gives a 40 ms interval, the same as the designer default.
            StartRedrawing(25);
        }

        /// <summary>Starts the redrawing.</summary>
        /// <param name="framesPerSecond">The frames per second.</param>
        public void StartRedrawing(int framesPerSecond)
        {
            // Stopping first makes a restart apply the new interval cleanly.
            StopRedrawing();

            // Zero or negative rates leave redrawing stopped.
            if (framesPerSecond > 0 && redrawTimer != null)
            {
                redrawTimer.Interval = 1000 / framesPerSecond;
                redrawTimer.Start();
            }
        }

        /// <summary>Stops the redrawing.</summary>
        public void StopRedrawing()
        {
            if (redrawTimer != null)
            {
                redrawTimer.Stop();
            }
        }

        /// <summary>
        /// 20000 ticks of 100 ns each equals 2 ms.
        /// </summary>
        TimeSpan tryEnterTimeSpan = new TimeSpan(20000);

        /// <summary>Handles the Tick event of the redrawTimer control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void redrawTimer_Tick(object sender, EventArgs e)
        {
            onRedrawCallCount++;

            if (doInvalidation)
            {
                // The controller serves as the lock shared with other threads. If it is held
                // longer than 2 ms, this tick is skipped and the flags stay set, so the next tick
                // retries.
                if (Monitor.TryEnter(Controller, tryEnterTimeSpan))
                {
                    try
                    {
                        // do it
                        redrawCallsHappened++;

                        if (doFullInvalidate)
                        {
                            fullInvalidationCallsHappened++;
                        }

                        DirectRedraw();
                        // The flags are cleared only after a successful draw; if DirectRedraw
                        // throws, they stay set and finally still releases the lock.
                        doInvalidation = false;
                        doFullInvalidate = false;
                    }
                    finally
                    {
                        Monitor.Exit(Controller);
                    }
                }
            }
        }

        #region Details: OnAbout...

        /// <summary>Shows the about.</summary>
        public void ShowAbout()
        {
            aboutPanel.Visible = true;
            aboutPanel.BringToFront();
            Redraw(true);
        }
        #endregion


        #endregion

        #region Standard winform-code...
        /// <summary>delegate DisposeCallback</summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        private delegate void DisposeCallback(bool disposing);

        DisposeCallback disposeCallback;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposal is marshalled to the editor thread, which owns the handle and the message
            // loop. Invoke waits for it to finish.
            disposeCallback = new DisposeCallback(DirectDispose);
            this.Invoke(disposeCallback, new object[] { disposing });
        }

        /// <summary>Directly dispose of resources.</summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        private void DirectDispose(bool disposing)
        {
            if (disposing)
            {
                StopRedrawing();

                if (components != null)
                {
                    components.Dispose();
                }
                tsToolTip.Dispose();
            }

            base.Dispose(disposing);
            // Ends the Application.Run started in DirectStart, which lets the editor thread
            // finish.
            Application.ExitThread();
        }

        /// <summary>Directly prompts for via the most available mechanism.</summary>
        /// <param name="message">The message.</param>
        /// <returns></returns>
        public DialogResult AskYesNo(string message)
        {
            // Uses the system message box rather than TsMessageBox.
            return MessageBox.Show(
                message,
                "tonespace",
                MessageBoxButtons.YesNo);
        }

        #endregion

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.redrawTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // redrawTimer
            // 
            this.redrawTimer.Interval = 40;
            this.redrawTimer.Tick += new System.EventHandler(this.redrawTimer_Tick);
            // 
            // TsEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DimGray;
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.Color.Gainsboro;
            this.Name = "TsEditor";
            this.Size = new System.Drawing.Size(754, 301);
            this.Load += new System.EventHandler(this.TsEditor_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer redrawTimer;

        private IntPtr nextParent;
    }
}
