namespace Pelretix.Ts.Core
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Base panel of the editor's dashboards: holds the controller, a skin of the panel's size that
    /// paints the background and bevelled border, and a shared tool tip.
    /// </summary>
    public class TsDashboard : UserControl
    {
        protected TsController controller;
        private TsSkin skin;
        private ToolTip toolTip = new ToolTip();

        /// <summary>
        /// The controller is assigned through the virtual property, so an override runs here,
        /// before the subclass has built its controls.
        /// </summary>
        public TsDashboard(TsController controller)
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            skin = new TsSkin(Size);
            Controller = controller;
        }

        public virtual TsController Controller
        {
            get { return controller; }
            protected set { controller = value; }
        }

        /// <summary>
        /// Skin of the panel's size; its fonts are used by the dashboards' labels.
        /// </summary>
        public TsSkin Skin
        {
            get { return skin; }
        }

        public ToolTip ToolTip
        {
            get { return toolTip; }
        }

        /// <summary>
        /// Refreshes the display with the most recent controller data; nothing to show here.
        /// </summary>
        public virtual void Synchronize()
        {
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            e.Graphics.FillRectangle(skin.BackgroundBrush, e.ClipRectangle);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // A border side with zero thickness is skipped, the same as on TsButton.
            if (skin.HeightTopBorder > 0)
                g.FillRectangle(skin.BrushTopBorder, 0, 0, ClientRectangle.Width - skin.WidthRightBorder, skin.HeightTopBorder);
            if (skin.HeightBottomBorder > 0)
                g.FillRectangle(skin.BrushBottomBorder, 0, ClientRectangle.Height - skin.HeightBottomBorder, ClientRectangle.Width, skin.HeightBottomBorder);
            if (skin.WidthLeftBorder > 0)
                g.FillRectangle(skin.BrushLeftBorder, 0, 0, skin.WidthLeftBorder, ClientRectangle.Height - skin.HeightBottomBorder);
            if (skin.WidthRightBorder > 0)
                g.FillRectangle(skin.BrushRightBorder, ClientRectangle.Width - skin.WidthRightBorder, 0, skin.WidthRightBorder, ClientRectangle.Height);
            base.OnPaint(e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Keeps the skin's cached size in step so borders follow the new edges; the skin is
            // still missing while the base control is being built.
            if (skin != null)
                skin.Size = Size;
        }
    }
}
