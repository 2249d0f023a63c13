/*
 * Owner-drawn flat button that paints its background, four border strips, a centred image or text,
 * and hover or checked overlays, all from a TsSkin. Mouse handlers track pressed and hover flags
 * and repaint. The borders switch to their down brushes and offsets while the left button is held,
 * or while a two-state button is checked. Blinking is driven from outside: callers poll Animate,
 * which flips animationStep each half second of wall-clock time and invalidates the button.
 * BorderSize rebuilds the skin, and every resize updates its size.
 */
namespace Pelretix.Ts.Core
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class TsButton : Button
    {
        /// <summary>
        /// Source of every brush, font, offset and border width used in painting; the BorderSize
        /// setter replaces it with a new instance built from the current Size.
        /// </summary>
        private TsSkin skin;
        /// <summary>
        /// Set by a left-button press and cleared on release or leave; selects the down border
        /// brushes and offsets.
        /// </summary>
        private bool down = false;
        /// <summary>
        /// Set on mouse enter and cleared on leave; while set, the mouse-over brush is filled over
        /// the clip area after the content.
        /// </summary>
        private bool over = false;
        private bool animated;
        private bool animationStarted;
        /// <summary>
        /// Animate keeps this at 0 or 1; 0 selects the flashing-off background and any other value
        /// the flashing-on one.
        /// </summary>
        private int animationStep = 0;
        private int borderSize = 1;
        private bool checkFlag = false;
        private bool twoState = false;

        public int BorderSize
        {
            get
            {
                return borderSize;
            }
            set
            {
                borderSize = value;
                // All four sides get the same width; the new skin takes Size as it is now, and
                // OnResize keeps it in sync afterwards.
                skin = new TsSkin(Size, borderSize, borderSize, borderSize, borderSize);
            }
        }

        /// <summary>
        /// Button can toggle
        /// </summary>
        public bool Checked
        {
            get
            {
                return checkFlag;
            }
            set
            {
                checkFlag = value;
                // Checked changes the painting only when TwoState is also true; Refresh redraws at
                // once either way.
                Refresh();
            }
        }

        /// <summary>
        /// Button reacts like a normal button but can also toggle
        /// </summary>
        public bool TwoState
        {
            get
            {
                return twoState;
            }
            set
            {
                // Only stored, without a repaint, so a change shows at the next paint.
                twoState = value;
            }
        }

        public TsButton()
        {
            // Background and content are drawn in one buffered pass in OnPaint, which is why
            // OnPaintBackground is left empty.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            skin = new TsSkin(Size, borderSize, borderSize, borderSize, borderSize);
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            // Only initialised here; painting uses skin brushes and never reads BackColor or
            // ForeColor.
            BackColor = skin.BackColor;
            ForeColor = skin.ForeColor;
            Cursor = Cursors.Hand;
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }

        /// <summary>
        /// Fills just the clip rectangle with the normal or flashing background, then hands the
        /// borders and content to OnPaintOverlay, which subclasses can override.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            Brush brush = null;
            {
                if (Animated)
                {
                    if (animationStep == 0)
                    {
                        brush = skin.BackgroundBrushFlashingOff;
                    }
                    else
                    {
                        brush = skin.BackgroundBrushFlashingOn;
                    }
                }
                else
                {
                    brush = skin.BackgroundBrush;
                }
            }
            pevent.Graphics.FillRectangle(brush, pevent.ClipRectangle);
            OnPaintOverlay(pevent);
        }

        protected virtual void OnPaintOverlay(PaintEventArgs pevent)
        {
            // In the designer only the background is drawn.
            if (!DesignMode)
            {
                Graphics g = pevent.Graphics;
                Brush borderLeft, borderRight, borderTop, borderBottom;
                int borderOffsetX, borderOffsetY;
                // Pressed buttons, and checked two-state buttons, use the down brushes and shift
                // borders and content by the skin's down offsets.
                if (down == true || (TwoState && Checked == true))
                {
                    borderLeft = skin.BrushLeftBorderDown;
                    borderRight = skin.BrushRightBorderDown;
                    borderTop = skin.BrushTopBorderDown;
                    borderBottom = skin.BrushBottomBorderDown;
                    borderOffsetX = skin.DownOffsetX;
                    borderOffsetY = skin.DownOffsetY;
                }
                else
                {
                    borderLeft = skin.BrushLeftBorder;
                    borderRight = skin.BrushRightBorder;
                    borderTop = skin.BrushTopBorder;
                    borderBottom = skin.BrushBottomBorder;
                    borderOffsetX = 0;
                    borderOffsetY = 0;
                }
                // Each strip is drawn only if its size is positive. With all borders 1 on a 25x24
                // button and no offset, the top strip is 24x1 at (0,0), the bottom 25x1 at y 23,
                // the left 1x23 at (0,0), and the right 1x24 at x 24.
                if (skin.HeightTopBorder > 0)
                    g.FillRectangle(borderTop, borderOffsetX, borderOffsetY, ClientRectangle.Width - skin.WidthRightBorder, skin.HeightTopBorder);
                if (skin.HeightBottomBorder > 0)
                    g.FillRectangle(borderBottom, borderOffsetX, ClientRectangle.Height - skin.HeightBottomBorder, ClientRectangle.Width - borderOffsetX, skin.HeightBottomBorder);
                if (skin.WidthLeftBorder > 0)
                    g.FillRectangle(borderLeft, borderOffsetX, borderOffsetY, skin.WidthLeftBorder, ClientRectangle.Height - skin.HeightBottomBorder);
                if (skin.WidthRightBorder > 0)
                    g.FillRectangle(borderRight, ClientRectangle.Width - skin.WidthRightBorder, borderOffsetY, skin.WidthRightBorder, ClientRectangle.Height - borderOffsetY);
                Brush textBrush;
                if (!Animated) textBrush = skin.BrushText;
                else textBrush = skin.BrushTextFlashing;
                Brush textBrushChecked;
                if (!Animated) textBrushChecked = skin.BrushTextChecked;
                else textBrushChecked = skin.BrushTextCheckedFlashing;
                // Text is centred on the client area from its measured size in the skin font;
                // integer halving can move it a pixel left or up.
                SizeF textSize = g.MeasureString(Text, skin.FontText);
                int textWidth = textSize.ToSize().Width;
                int textHeight = textSize.ToSize().Height;
                int textWidthHalf = ClientSize.Width / 2;
                int textHeightHalf = ClientSize.Height / 2;
                // A checked two-state button draws the image if there is one, else the text in the
                // checked brush. Otherwise it draws the image if there is one, else the text in
                // the normal brush.
                if ((TwoState == true && Checked == true))
                {
                    if (Image != null)
                    {
                        // Images are drawn unscaled and centred on the full Width and Height; for
                        // example, a 16x16 image on a 25x24 button lands at (4,4) plus any down
                        // offset.
                        int left = (Width - Image.Width) / 2;
                        int top = (Height - Image.Height) / 2;
                        g.DrawImageUnscaled(Image, left + borderOffsetX, top + borderOffsetY);
                    }
                    else
                    {
                        g.DrawString(Text, skin.FontText, textBrushChecked,
                        borderOffsetX + (textWidthHalf - (textWidth / 2)),
                        borderOffsetY + (textHeightHalf - (textHeight / 2)));
                    }
                }
                else if (Image != null)
                {
                    int left = (Width - Image.Width) / 2;
                    int top = (Height - Image.Height) / 2;
                    g.DrawImageUnscaled(Image, left + borderOffsetX, top + borderOffsetY);
                }
                else
                {
                    g.DrawString(Text, skin.FontText, textBrush,
                    borderOffsetX + (textWidthHalf - (textWidth / 2)),
                    borderOffsetY + (textHeightHalf - (textHeight / 2)));
                }
                // Hover takes precedence over the checked overlay, and either one is painted on
                // top of the content.
                if (over)
                    g.FillRectangle(skin.BrushMouseOver, pevent.ClipRectangle);
                else
                    if (TwoState && Checked)
                        g.FillRectangle(skin.BrushChecked, pevent.ClipRectangle);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            skin.Size = Size;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // There is no Refresh here, so the hover overlay appears at the next repaint.
            if (Enabled) over = true;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left && Enabled)
            {
                down = true;
                Refresh();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left && Enabled)
            {
                down = false;
                Refresh();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Leaving clears both flags, so dragging out with the button held shows the released
            // look before mouse-up arrives.
            base.OnMouseLeave(e);
            if (Enabled)
            {
                down = false;
                over = false;
                Refresh();
            }
        }

        private void ApplyFlatStyle()
        {
            this.SuspendLayout();
            this.FlatAppearance.BorderSize = 0;
            this.FlatStyle = FlatStyle.Flat;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Must be called repeatedly by the owner and does nothing unless both Animated and
        /// AnimationStarted are true. Millisecond / 500 is 0 for 0..499 ms and 1 for 500..999 ms,
        /// so the step changes at most twice a second, and OnAnimate runs only on a change.
        /// </summary>
        public virtual void Animate()
        {
            if (animated == true && animationStarted == true)
            {
                int step = DateTime.Now.Millisecond / 500;
                if (step != animationStep)
                {
                    animationStep = step;
                    OnAnimate();
                }
            }
        }

        private void OnAnimate()
        {
            // Invalidate queues a repaint rather than painting now; subclasses are then notified.
            Invalidate();
            OnAnimationChanged();
        }

        /// <summary>
        /// Subclass hook, called after each step change or AnimationStep assignment.
        /// </summary>
        public virtual void OnAnimationChanged()
        {
        }

        public bool Animated
        {
            get
            {
                return animated;
            }
            set
            {
                // Animated alone switches painting to the flashing brushes; stepping also needs
                // AnimationStarted.
                animated = value;
                Animate();
            }
        }

        public bool AnimationStarted
        {
            get
            {
                return animationStarted;
            }
            set
            {
                animationStarted = value;
                Animate();
            }
        }

        public int AnimationStep
        {
            get
            {
                return animationStep;
            }
            set
            {
                // Invalidates even if the value is unchanged, so the designer's assignment of 0
                // triggers a repaint too.
                animationStep = value;
                OnAnimate();
            }
        }
    }
}
