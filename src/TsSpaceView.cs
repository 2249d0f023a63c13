/*
 * Draws a grid of cells from a TsSpace as circular or rectangular tiles with text labels, and
 * turns mouse input into cell-level calls on a shared TsController. Painting and input both
 * convert between space coordinates and pixels through one mapping: a per-axis scale factor, a
 * border offset, and a flipped Y axis so larger space y appears higher on screen. Each tile's fill
 * is picked in priority order: playing, then selected, then enabled, then disabled. Brushes and
 * fonts are created lazily, cached, and exposed through virtual methods that subclasses such as
 * TsPianoView override. Partial redraws collect cell rectangles into a region that Redraw(false)
 * invalidates and then empties.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Pelretix.Ts.Core
{
    /// <summary>
    /// A panel that renders one TsSpace. Painting and mouse handlers lock the Controller object, so
    /// they never overlap with other code that locks the same controller.
    /// </summary>
    public class TsSpaceView : Panel
    {
        #region Properties
        /// <summary>
        /// Chooses which text OnPaintCellLabel draws as the large label. Any value other than the
        /// four handled cases leaves the label empty.
        /// </summary>
        public CellLabelType CellMainLabelType
        {
            get { return m_cellMainLabelType; }
            set { m_cellMainLabelType = value; }
        }
        /// <summary>
        /// Chooses the small subscript drawn under the main label. It starts as MidiNote.
        /// </summary>
        public CellLabelType CellSubLabelType
        {
            get { return m_cellSubLabelType; }
            set { m_cellSubLabelType = value; }
        }
        /// <summary>
        /// Pixel margin added around the mapped space on the left and bottom edges by XToPixel,
        /// YToPixel and their inverses. It defaults to 5; TsPianoView sets it to 0.
        /// </summary>
        public int BorderOffset
        {
            get { return m_borderOffset; }
            set { m_borderOffset = value; }
        }

        /// <summary>
        /// Brush for the background behind the cells. Like the other brush and font getters below,
        /// it builds its object on first call and returns the same cached instance afterwards.
        /// </summary>
        virtual protected Brush BrushForBoilerPlate()
        {
            if (m_brushBoilerPlate == null)
                m_brushBoilerPlate = new SolidBrush(Color.FromArgb(95, 95, 95));
            return m_brushBoilerPlate;
        }

        virtual protected Brush BrushForSelectedCell(TsCell c)
        {
            if(m_brushSelectedCell == null)
                m_brushSelectedCell = new SolidBrush(Color.LightGray);
            return m_brushSelectedCell;
        }

        virtual protected Brush BrushForPlayingCell(TsCell c)
        {
            if(m_brushPlayingCell == null)
                m_brushPlayingCell = new SolidBrush(Color.Orange);
            return m_brushPlayingCell;
        }

        /// <summary>
        /// Builds a table of 128 brushes from one gradient, in reverse order, so note 0 gets the
        /// last gradient colour and note 127 the first. c.Note must lie in 0..127 to index the
        /// table.
        /// </summary>
        virtual protected Brush BrushForNormalCell(TsCell c)
        {
            if(m_brushesForCell == null)
            {
                m_brushesForCell = new Brush[128];
                Color[] colors = ColorTools.HsbColor.Gradient(0f, 248f, 0.4f, 0.5f, 128);
                for(int i=0;i < 128;i++)
                    m_brushesForCell[i] = new SolidBrush(colors[127 - i]);
            }
            return m_brushesForCell[c.Note];
        }

        /// <summary>
        /// Uses the same reversed 128-entry layout as BrushForNormalCell, but with different
        /// gradient parameters, for cells that are not enabled.
        /// </summary>
        virtual protected Brush BrushForDisabledCell(TsCell c)
        {
            if(m_brushesForDisabledCell == null)
            {
                m_brushesForDisabledCell = new Brush[128];
                Color[] colors = ColorTools.HsbColor.Gradient(0f, 248f, 0.2f, 0.25f, 128);
                for(int i=0;i < 128;i++)
                    m_brushesForDisabledCell[i] = new SolidBrush(colors[127 - i]);
            }
            return m_brushesForDisabledCell[c.Note];
        }

        virtual protected Brush BrushForCellLabel(TsCell c)
        {
            if(m_brushForCellLabel == null)
                m_brushForCellLabel = new SolidBrush(Color.Black);
            return m_brushForCellLabel;
        }

        virtual protected Brush BrushForCellSubscript(TsCell c)
        {
            if(m_brushForCellSubscript == null)
                m_brushForCellSubscript = new SolidBrush(Color.Black);
            return m_brushForCellSubscript;
        }

        virtual protected Brush BrushForCellLabelDisabled(TsCell c)
        {
            if(m_brushForCellLabelDisabled == null)
                m_brushForCellLabelDisabled = new SolidBrush(Color.Gray);
            return m_brushForCellLabelDisabled;
        }

        virtual protected Brush BrushForCellNoteDisabled(TsCell c)
        {
            if(m_brushForCellNoteDisabled == null)
                m_brushForCellNoteDisabled = new SolidBrush(Color.Gray);
            return m_brushForCellNoteDisabled;
        }

        /// <summary>
        /// The size is divided by the DPI scale, so at a scale of 1.25 the 7-point font is created
        /// at 5.6. ResizeEventHandler clears the cached font, so a new one is built on the next
        /// paint.
        /// </summary>
        virtual protected Font FontForCellLabel(TsCell c)
        {
            if(m_fontForCellLabel == null)
                m_fontForCellLabel = new Font("Verdana", FloatForDPI(7), FontStyle.Bold);
            return m_fontForCellLabel;		
        }

        virtual protected Font FontForCellSubscript(TsCell c)
        {
            if(m_fontForCellSubscript == null)
                m_fontForCellSubscript = new Font("Lucida Sans Unicode", FloatForDPI(7));
            return m_fontForCellSubscript;		
        }

        virtual protected Brush BrushForDarkShadow()
        {
            if(m_brushDarkShadow == null)
                m_brushDarkShadow = new SolidBrush(Color.FromArgb(50, Color.Black));
            return m_brushDarkShadow;
        }

        virtual protected Brush BrushForLightShadow()
        {
            if(m_brushLightShadow == null)
                m_brushLightShadow = new SolidBrush(Color.FromArgb(25, Color.White));
            return m_brushLightShadow;
        }

        /// <summary>
        /// A thick 12-pixel pen for the rounded frame that OnPaintOverlay draws over the control's
        /// edge.
        /// </summary>
        virtual protected Pen PenForBorder()
        {
            if(m_penBorder == null)
                m_penBorder = new Pen(new SolidBrush(Color.Black), 12);
            return m_penBorder;
        }
        #endregion

        #region Properties
        public TsController Controller
        {
            get { return m_controller; }
            // Set only by the constructor. Every paint and mouse handler locks this object, so it
            // must not be null.
            private set { m_controller = value; }
        }
        public TsSpace Space
        {
            get { return m_space; }
            set { m_space = value; }
        }
        public List<TsSpaceView> Views
        {
            get { return m_views; }
            set { m_views = value; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Hooks up the mouse and resize handlers and turns on double-buffered painting, so the
        /// background fill and cell painting reach the screen together rather than flickering.
        /// </summary>
        public TsSpaceView(TsController controller)
            : base()
        {
            Controller = controller;
            SuspendLayout();
            MouseMove += new MouseEventHandler(MouseMoveEventHandler);
            MouseUp += new MouseEventHandler(MouseUpEventHandler);
            MouseDown += new MouseEventHandler(MouseDownEventHandler);
            MouseLeave += new EventHandler(MouseLeaveEventHandler);
            MouseWheel += new MouseEventHandler(MouseWheelEventHandler);
            BorderStyle = BorderStyle.Fixed3D;
            BackColor = Color.DarkGray;
            BorderStyle = BorderStyle.None;
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            Resize += new EventHandler(ResizeEventHandler);
            Cursor = Cursors.Hand;
            ResumeLayout(false);
            UseAliasing = true;
        }
        #endregion

        #region Painting
        /// <summary>
        /// Fills the clip rectangle, grown by one pixel on every side, with the background brush.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs args)
        {
            Graphics g;

            lock (Controller)
            {
                g = args.Graphics;

                g.FillRectangle(
                    BrushForBoilerPlate(),
                    args.ClipRectangle.X - 1,
                    args.ClipRectangle.Y - 1,
                    args.ClipRectangle.Width + 2,
                    args.ClipRectangle.Height + 2
                );

            }
        }

        /// <summary>
        /// Converts the clip rectangle into space coordinates and paints only the defined cells
        /// whose bounds meet it. The overlay is drawn last, on top of the cells, even when there is
        /// no Space.
        /// </summary>
        protected override void OnPaint(PaintEventArgs args)
        {
            lock (Controller)
            {
                Graphics g = args.Graphics;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                if (Space != null)
                {
                    double xL = PixelToX(args.ClipRectangle.Left);
                    double yT = PixelToY(args.ClipRectangle.Top);
                    // Subtracting 1 makes the width span from the first clipped pixel to the last
                    // one rather than one pixel beyond.
                    double xW = ((double)(args.ClipRectangle.Width - 1)) / ScaleFactorX();
                    double xR = xL + xW;
                    double yH = ((double)(args.ClipRectangle.Height - 1)) / ScaleFactorY();
                    // Space y increases upward, so the bottom edge is the top value minus the
                    // height.
                    double yB = yT - yH;

                    foreach (TsCell c in Space.Cells)
                    {
                        if (c.IsDefined && c.Bounds.Intersects(xL, yB, xR, yT))
                            OnPaintCell(c, g);
                    }
                }
                OnPaintOverlay(args);
            }
        }

        /// <summary>
        /// Darkens 15-pixel bands along the left, right, bottom and top edges, but only when the
        /// clip rectangle reaches them. For the top band, a clip starting anywhere within 50 pixels
        /// counts. When any band is drawn, the rounded frame is redrawn, so a partial repaint near
        /// an edge does not leave the frame broken.
        /// </summary>
        protected virtual void OnPaintOverlay(PaintEventArgs args)
        {
            Graphics g = args.Graphics;
            bool overlay = false;

            if (args.ClipRectangle.X <= 15)
            {
                g.FillRectangle(BrushForDarkShadow(), 0, 15, 15, ClientRectangle.Height - 30);
                overlay = true;
            }
            if (args.ClipRectangle.X + args.ClipRectangle.Width >= ClientRectangle.Width - 15)
            {
                g.FillRectangle(BrushForDarkShadow(), ClientRectangle.Width - 15, 15, 15, ClientRectangle.Height - 30);
                overlay = true;
            }
            if (args.ClipRectangle.Y + args.ClipRectangle.Height >= ClientRectangle.Height - 15)
            {
                g.FillRectangle(BrushForDarkShadow(), 0, ClientRectangle.Height - 15, ClientRectangle.Width, 15);
                overlay = true;
            }
            if (args.ClipRectangle.Y <= 50)
            {
                g.FillRectangle(BrushForDarkShadow(), 0, 0, ClientRectangle.Width, 15);
                g.FillEllipse(BrushForLightShadow(), -600, -380, 2213, 437);
                overlay = true;
            }
            if (overlay)
                GraphicsHelper.DrawRoundedRectangle(g, PenForBorder(), -1f, -1f, ClientRectangle.Width + 2, ClientRectangle.Height + 2, 20f);
        }

        /// <summary>
        /// Tiles are painted before the label so the text sits on top of the fill.
        /// </summary>
        protected virtual void OnPaintCell(TsCell c, Graphics g)
        {
            foreach (TsTile t in c.Tiles)
                OnPaintTile(t, c, g);

            OnPaintCellLabel(c, g);
        }

        /// <summary>
        /// The label is placed relative to the cell centre in pixels. The main text starts 11
        /// pixels left of and 10 pixels above the centre; the subscript starts 7 left of and 1
        /// below it. A null font or brush skips that text, which is how TsPianoView hides labels.
        /// </summary>
        protected virtual void OnPaintCellLabel(TsCell c, Graphics g)
        {
            const int LABEL_OFFSET = -11;
            int x, y;
            string labelMain, labelSub;

            x = XToPixel(c.CenterX);
            y = YToPixel(c.CenterY);

            labelSub = null;
            switch (CellMainLabelType)
            {
                case CellLabelType.MidiNote:
                    labelMain = c.Note.ToString();
                    break;
                case CellLabelType.NoteName:
                    labelMain = c.NoteName;
                    break;
                case CellLabelType.ScaleDegree:
                    labelMain = c.ScaleDegree;
                    break;
                case CellLabelType.PitchClass:
                    labelMain = c.PitchClass.ToString();
                    break;
                default:
                    labelMain = null;
                    break;
            }

            switch (CellSubLabelType)
            {
                case CellLabelType.MidiNote:
                    labelSub = c.Note.ToString();
                    break;
                case CellLabelType.NoteName:
                    labelSub = c.NoteName;
                    break;
                case CellLabelType.ScaleDegree:
                    labelSub = c.ScaleDegree;
                    break;
                case CellLabelType.PitchClass:
                    labelSub = c.PitchClass.ToString();
                    break;
                default:
                    labelSub = null;
                    break;
            }

            Brush fill, fillSub;

            // Cells that are not enabled use the disabled brushes for both texts.
            if (!c.IsEnabled)
                fill = BrushForCellLabelDisabled(c);
            else
                fill = BrushForCellLabel(c);

            if (!c.IsEnabled)
                fillSub = BrushForCellNoteDisabled(c);
            else
                fillSub = BrushForCellSubscript(c);

            Font f = FontForCellLabel(c);
            if (f != null && fill != null)
            {
                g.DrawString(
                    labelMain,
                    f,
                    fill,
                    x + LABEL_OFFSET,
                    y + 1 + LABEL_OFFSET
                );
            }
            Font fs = FontForCellSubscript(c);
            if (fs != null && fillSub != null)
            {
                g.DrawString(
                    labelSub,
                    fs,
                    fillSub,
                    x + 4 + LABEL_OFFSET,
                    y + 12 + LABEL_OFFSET
                );
            }
        }
        /// <summary>
        /// Sends the tile to the overload for its concrete shape. Tiles of any other type draw
        /// nothing.
        /// </summary>
        protected virtual void OnPaintTile(TsTile t, TsCell c, Graphics g)
        {
            if (t is TsCircleTile)
                OnPaintTile(t as TsCircleTile, c, g);
            else if (t is TsRectangleTile)
                OnPaintTile(t as TsRectangleTile, c, g);
            else if (t is TsTriangleTile)
                OnPaintTile(t as TsTriangleTile, c, g);
        }

        /// <summary>
        /// Returns the first player space that reports the cell as playing, along with its player,
        /// whose brush then fills the tile. Space must be set; the paint path checks this before
        /// any tile is drawn.
        /// </summary>
        protected virtual bool IsPlaying(TsCell c, out TsPlayer player)
        {
            player = null;
            foreach (TsPlayerSpace ps in Space.PlayerSpaces)
                if (ps.IsPlaying(c))
                {
                    player = ps.Player;
                    return true;
                }
            return false;
        }

        /// <summary>
        /// A cell counts as selected if any player space selects it.
        /// </summary>
        protected virtual bool IsSelected(TsCell c)
        {
            foreach (TsPlayerSpace ps in Space.PlayerSpaces)
                if (ps.IsSelected(c)) return true;
            return false;
        }

        /// <summary>
        /// The tile's radius is scaled separately on each axis, so with unequal factors the circle
        /// is drawn as an ellipse. For example, radius 10 with an X factor of 1.5 gives a width of
        /// 30; if the centre maps to pixel 100, the left edge is 85.
        /// </summary>
        protected virtual void OnPaintTile(TsCircleTile tile, TsCell c, Graphics g)
        {
            TsPlayer p;
            int lx, ly;
            int tw, th;

            tw = (int)(2 * tile.Radius * ScaleFactorX());
            th = (int)(2 * tile.Radius * ScaleFactorY());
            lx = XToPixel(tile.X) - tw / 2;
            ly = YToPixel(tile.Y) - th / 2;

            // When a cell is both playing and selected, playing wins.
            if (IsPlaying(c, out p))
                g.FillEllipse(p.Brush, lx, ly, tw, th);
            else if (IsSelected(c))
                g.FillEllipse(
                    BrushForSelectedCell(c),
                    lx,
                    ly,
                    tw,
                    th
                );
            else if (c.IsEnabled)
                g.FillEllipse(
                    BrushForNormalCell(c),
                    lx,
                    ly,
                    tw,
                    th
                );
            else
                g.FillEllipse(
                    BrushForDisabledCell(c),
                    lx,
                    ly,
                    tw,
                    th
                );
        }

        /// <summary>
        /// The top-left pixel comes from X1 and Y2, with Y2 as the upper edge. Width and height are
        /// the bounds scaled and truncated to whole pixels.
        /// </summary>
        protected virtual void OnPaintTile(TsRectangleTile tile, TsCell c, Graphics g)
        {
            TsPlayer p;
            int x, y, w, h;

            w = (int)(tile.Bounds.Width * ScaleFactorX());
            h = (int)(tile.Bounds.Height * ScaleFactorY());
            x = XToPixel(tile.Bounds.X1);
            y = YToPixel(tile.Bounds.Y2);


            if (IsPlaying(c, out p))
                g.FillRectangle(p.Brush, x, y, w, h);
            else if (IsSelected(c))
                g.FillRectangle(BrushForSelectedCell(c), x, y, w, h);
            else if (c.IsEnabled)
                g.FillRectangle(BrushForNormalCell(c), x, y, w, h);
            else
                g.FillRectangle(BrushForDisabledCell(c), x, y, w, h);
        }

        protected virtual void OnPaintTile(TsTriangleTile tile, TsCell c, Graphics g)
        {
        }
        #endregion

        #region Inverse Painting
        /// <summary>
        /// Returns null when no Space is set. Otherwise it returns whatever CellAt finds, which
        /// reaches the controller unchanged, including any null.
        /// </summary>
        protected virtual TsCell PointToCell(int px, int py)
        {
            if (Space != null)
            {
                return Space.CellAt(PixelToX(px), PixelToY(py));
            }
            return null;
        }

        /// <summary>
        /// Inverse of YToPixel. With a client height of 200, border offset 5, scale 2 and Y1 of 0,
        /// pixel 174 gives (−5 + 200 − 174 − 1) / 2 = 10.
        /// </summary>
        protected virtual double PixelToY(int p)
        {
            if (Space != null)
            {
                return ((-m_borderOffset + this.ClientRectangle.Height - p - 1) / ScaleFactorY()) + Space.Bounds.Y1;
            }
            return 0;
        }

        protected virtual double PixelToX(int p)
        {
            if (Space != null)
            {
                return ((p - m_borderOffset) / ScaleFactorX()) + Space.Bounds.X1;
            }
            return 0;
        }

        /// <summary>
        /// Flips the Y axis: Y1 maps to the bottom row above the border offset, and larger y moves
        /// up. With height 200, offset 5, scale 2 and Y1 of 0, y = 10 gives 200 − 20 − 1 − 5 = 174.
        /// </summary>
        protected virtual int YToPixel(double y)
        {
            if (Space != null)
            {
                return ClientRectangle.Height - (((int)((y - Space.Bounds.Y1) * ScaleFactorY()))) - 1 - m_borderOffset;
            }
            return 0;
        }

        /// <summary>
        /// The scaled distance from X1 is truncated to an int before the border offset is added.
        /// </summary>
        protected virtual int XToPixel(double x)
        {
            if (Space != null)
            {
                return (int)((x - Space.Bounds.X1) * ScaleFactorX()) + m_borderOffset;
            }
            return 0;
        }
        
        /// <summary>
        /// With FixedAspectRatio set, Continuous and Fixed modes reuse the X factor, so both axes
        /// scale alike. Disabled always returns 1. Any other mode, such as Quantized, floors the
        /// height ratio unless the aspect ratio is fixed.
        /// </summary>
        protected virtual double ScaleFactorY()
        {
            if (Space != null)
            {
                switch (ScalingMode)
                {
                    case ScalingModes.Disabled:
                        return 1;
                    case ScalingModes.Continuous:
                        if (FixedAspectRatio)
                            return ScaleFactorX();
                        else
                            return ((this.ClientSize.Height) / Space.Height);
                    case ScalingModes.Fixed:
                        if (FixedAspectRatio)
                            return ScaleFactorX();
                        else
                            return FixedScalingFactor;
                }
                if (FixedAspectRatio)
                    return ScaleFactorX();
                else
                    return Math.Floor(
                        ((this.ClientSize.Height) / Space.Height)
                    );
            }
            return 1;
        }

        /// <summary>
        /// Disabled returns 1, Fixed returns FixedScalingFactor, and Continuous returns client
        /// width divided by space width. Other modes round that ratio to one decimal, so 640 / 300
        /// becomes 2.1.
        /// </summary>
        protected virtual double ScaleFactorX()
        {
            if (Space != null)
            {
                switch (ScalingMode)
                {
                    case ScalingModes.Disabled:
                        return 1;
                    case ScalingModes.Fixed:
                        return FixedScalingFactor;
                    case ScalingModes.Continuous:
                        return ((this.ClientSize.Width) / Space.Width);
                }
                return Math.Round(
                    ((this.ClientSize.Width) / Space.Width),
                    1
                );
            }
            return 1;
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// The last mouse position and pressed button are kept so the Retrigger methods can replay
        /// them without a new mouse event.
        /// </summary>
        int m_lastMouseX;
        int m_lastMouseY;
        MouseButtons m_lastMouseDown;
        bool m_mouseInside;
        public bool ContainsMouse
        {
            get
            {
                return m_mouseInside;
            }
        }
        /// <summary>
        /// Replays a move at the stored position with no buttons. It passes true where real mouse
        /// moves pass false.
        /// </summary>
        public virtual void RetriggerLastMouseMove()
        {
            TsCell c = PointToCell(m_lastMouseX, m_lastMouseY);
            Controller.OnMouseMove(this, c, MouseButtons.None, true);
        }
        /// <summary>
        /// Replays a press only while a button is recorded as held. MouseUp and MouseLeave clear
        /// that record.
        /// </summary>
        public virtual void RetriggerLastMouseDown()
        {
            if (m_lastMouseDown != MouseButtons.None)
            {
                TsCell c = PointToCell(m_lastMouseX, m_lastMouseY);
                Controller.OnMouseDown(this, c, m_lastMouseDown);    
            }
        }

        protected virtual void MouseMoveEventHandler(object sender, MouseEventArgs me)
        {
            // Taking focus on hover lets the control receive wheel events, which Windows Forms
            // delivers to the focused control.
            if (!Focused)
            {
                Focus();
            }
            m_lastMouseX = me.X;
            m_lastMouseY = me.Y;
            m_mouseInside = true;

            lock (Controller)
            {
                TsCell c = PointToCell(me.X, me.Y);
                Controller.OnMouseMove(this, c, me.Button, false);
            }
        }

        protected virtual void MouseDownEventHandler(object sender, MouseEventArgs me)
        {
            if (!Focused)
            {
                Focus();
            }
            m_lastMouseX = me.X;
            m_lastMouseY = me.Y;
            m_lastMouseDown = me.Button;
            m_mouseInside = true;

            lock (Controller)
            {
                TsCell c = PointToCell(me.X, me.Y);
                Controller.OnMouseDown(this, c, me.Button);
            }
        }

        protected virtual void MouseUpEventHandler(object sender, MouseEventArgs me)
        {
            m_lastMouseX = me.X;
            m_lastMouseY = me.Y;
            m_lastMouseDown = MouseButtons.None;
            m_mouseInside = true;

            lock (Controller)
            {
                TsCell c = PointToCell(me.X, me.Y);
                Controller.OnMouseUp(this, c, me.Button);
            }
        }

        /// <summary>
        /// The controller is told about the leave before the stored position and button are reset
        /// to zero and None.
        /// </summary>
        protected virtual void MouseLeaveEventHandler(object sender, EventArgs ea)
        {
            lock (Controller)
            {
                Controller.OnMouseLeave(this);
            }
            m_lastMouseX = 0;
            m_lastMouseY = 0;
            m_lastMouseDown = MouseButtons.None;
            m_mouseInside = false;
        }

        /// <summary>
        /// Only the wheel delta reaches the controller. The position is stored for later
        /// retriggers.
        /// </summary>
        protected virtual void MouseWheelEventHandler(object sender, MouseEventArgs ea)
        {
            m_lastMouseX = ea.X;
            m_lastMouseY = ea.Y;
            m_mouseInside = true;
            lock (Controller)
            {
                Controller.OnMouseWheel(this, ea.Delta);
            }           
        }
        #endregion

        #region Redraws
        public virtual void Redraw()
        {
            Redraw(true);
         }

        /// <summary>
        /// A full redraw invalidates the whole control. A partial one invalidates only the
        /// rectangles collected in NextClipRegion. Either way, the region is then emptied, so the
        /// next partial redraw starts from nothing.
        /// </summary>
        public virtual void Redraw(bool full)
        {
            if (full)
                Invalidate();
            else
                Invalidate(NextClipRegion);
            NextClipRegion.MakeEmpty();
        }

        /// <summary>
        /// Created empty on first use. It grows only through AddCellsToNextClipRegion and is reset
        /// by Redraw.
        /// </summary>
        virtual protected Region NextClipRegion
        {
            get
            {
                if (m_clipRegion == null)
                {
                    m_clipRegion = new Region();
                    m_clipRegion.MakeEmpty();
                }
                return m_clipRegion;
            }
        }

        /// <summary>
        /// Disposes and clears both cached fonts so the font getters build them again on the next
        /// paint, then asks for a full redraw.
        /// </summary>
        protected virtual void ResizeEventHandler(object sender, EventArgs ea)
        {
            if (m_fontForCellLabel != null) m_fontForCellLabel.Dispose();
            if (m_fontForCellSubscript != null) m_fontForCellSubscript.Dispose();
            m_fontForCellLabel = null;
            m_fontForCellSubscript = null;
            Redraw();
        }
        #endregion

        #region Fields and such
        TsController m_controller;
        TsSpace m_space;
        List<TsSpaceView> m_views = new List<TsSpaceView>();
        Region m_clipRegion;
        Brush m_brushBoilerPlate;
        Brush m_brushSelectedCell;
        Brush m_brushPlayingCell;
        Brush[] m_brushesForCell;
        Brush[] m_brushesForDisabledCell;
        Brush m_brushForCellLabel;
        Brush m_brushForCellSubscript;
        Brush m_brushForCellLabelDisabled;
        Brush m_brushForCellNoteDisabled;
        Brush m_brushDarkShadow;
        Brush m_brushLightShadow;
        Pen m_penBorder;
        Font m_fontForCellLabel;
        Font m_fontForCellSubscript;
        int m_borderOffset = 5;
        CellLabelType m_cellMainLabelType;
        CellLabelType m_cellSubLabelType = CellLabelType.MidiNote;
        /// <summary>
        /// Zero means not yet read. DpiScale fills it on first use.
        /// </summary>
        double m_dpiScale;

        bool m_fixedAspectRatio = false;
        double m_fixedScalingFactor = 1;
        ScalingModes m_scalingMode = ScalingModes.Continuous;

        /// <summary>
        /// The setter redraws only when the value actually changes.
        /// </summary>
        virtual public bool FixedAspectRatio
        {
            get { return m_fixedAspectRatio; }
            set
            {
                if (value != FixedAspectRatio)
                {
                    m_fixedAspectRatio = value;
                    Redraw(true);
                }
            }
        }
        /// <summary>
        /// Read by ScaleFactorX and ScaleFactorY in Fixed mode. Setting it does not trigger a
        /// redraw.
        /// </summary>
        virtual public double FixedScalingFactor
        {
            get { return m_fixedScalingFactor; }
            set
            {
                m_fixedScalingFactor = value;
            }
        }
        /// <summary>
        /// Changing the mode forces a full redraw, since every pixel mapping depends on it.
        /// </summary>
        virtual public ScalingModes ScalingMode
        {
            get { return m_scalingMode; }
            set
            {
                if (value != m_scalingMode)
                {
                    m_scalingMode = value;
                    Redraw(true);
                }
            }
        }
        public virtual void AddCellsToNextClipRegion(List<TsCell> cells)
        {
            foreach (TsCell c in cells)
                AddCellsToNextClipRegion(c);
        }
        
        /// <summary>
        /// Maps the cell's bounds to pixels and adds that rectangle to the pending clip region. Y1
        /// gives the bottom row and Y2 the top, and the +1 on each side includes the far edge
        /// pixels. For example, if the left pixel is 10, right 30, top 40 and bottom 60, the
        /// rectangle is 10, 40, 21 × 21.
        /// </summary>
        public virtual void AddCellsToNextClipRegion(TsCell cell)

        {
            int lx, ly;
            lx = XToPixel(cell.Bounds.X1);
            ly = YToPixel(cell.Bounds.Y1);
            int rx = XToPixel(cell.Bounds.X2);
            int ry = YToPixel(cell.Bounds.Y2);

            Rectangle r = new Rectangle(
                lx,
                ry,
                rx - lx + 1,
                ly - ry + 1
            );
            NextClipRegion.Union(r);
        }

        bool m_useAliasing = true;
        public virtual bool UseAliasing
        {
            get { return m_useAliasing; }
            set { m_useAliasing = value; }
        }

        /// <summary>
        /// Sizes the control to the space's bounds, with each dimension truncated to an int. Does
        /// nothing without a Space.
        /// </summary>
        public virtual void FitToSpace()
        {
            if (Space != null)
            {
                this.Size = new Size((int)Space.Bounds.Width, (int)Space.Bounds.Height);
            }
        }

        /// <summary>
        /// Fetched once from GraphicsHelper and cached, unless it comes back as 0, in which case it
        /// is fetched again on the next read.
        /// </summary>
        private double DpiScale
        {
            get
            {
                if (m_dpiScale == 0)
                    m_dpiScale = GraphicsHelper.GetDpiScale();
                return m_dpiScale;
            }
        }

        private float FloatForDPI(float size)
        {
            return size / (float)DpiScale;
        }
        #endregion

        #region Enums
        /// <summary>
        /// Selects how ScaleFactorX and ScaleFactorY map space units to pixels. Quantized has no
        /// case of its own and uses their rounding and flooring fallback.
        /// </summary>
        public enum ScalingModes
        {
            Disabled,
            Continuous,
            Quantized,
            Fixed
        }
        #endregion
    }
    /// <summary>
    /// A keyboard-style view with fixed scale 1, no border offset and no cell labels. Enabled cells
    /// are black or white by key colour, and disabled cells are gray.
    /// </summary>
    public class TsPianoView : TsSpaceView
    {
        public TsPianoView(TsController controller)
            : base(controller)
        {
            ScalingMode = TsSpaceView.ScalingModes.Fixed;
            FixedScalingFactor = 1;
            BorderOffset = 0;
        }

        /// <summary>
        /// A null label brush makes OnPaintCellLabel skip the text. The other three overrides below
        /// do the same for the remaining label brushes.
        /// </summary>
        protected override Brush BrushForCellLabel(TsCell c)
        {
            return null;
        }

        protected override Brush BrushForCellSubscript(TsCell c)
        {
            return null;
        }

        protected override Brush BrushForCellLabelDisabled(TsCell c)
        {
            return null;
        }

        protected override Brush BrushForCellNoteDisabled(TsCell c)
        {
            return null;
        }

        /// <summary>
        /// Keys are coloured by TsNote.IsBlackKey instead of the 128-colour gradient used by the
        /// base view.
        /// </summary>
        protected override Brush BrushForNormalCell(TsCell c)
        {
            if (TsNote.IsBlackKey(c.Note))
                return m_blackBrush;
            else
                return m_whiteBrush;
        }
        Brush m_blackBrush = new SolidBrush(Color.Black);
        Brush m_whiteBrush = new SolidBrush(Color.White);
        protected override Brush BrushForDisabledCell(TsCell c)
        {
            if (TsNote.IsBlackKey(c.Note))
                return m_blackBrushDisabled;
            else
                return m_whiteBrushDisabled;
        }

        Brush m_blackBrushDisabled = new SolidBrush(Color.Gray);
        Brush m_whiteBrushDisabled = new SolidBrush(Color.Gray);

        /// <summary>
        /// Replaces the base overlay. A 10-pixel top shadow is drawn on every paint, a 2-pixel left
        /// strip is added when the clip reaches within 9 pixels of the left edge, and no rounded
        /// frame is drawn.
        /// </summary>
        protected override void OnPaintOverlay(PaintEventArgs args)
        {
            Graphics g = args.Graphics;

            g.FillRectangle(BrushForDarkShadow(), 0, 0, ClientRectangle.Width, 10);
            if (args.ClipRectangle.X <= 9)
            {
                g.FillRectangle(BrushForDarkShadow(), 0, 10, 2, ClientRectangle.Height - 5);
            }
        }
    }
}
