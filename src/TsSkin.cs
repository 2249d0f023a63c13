/*
 * Holds the drawing resources for a skinned panel: colours, fonts, background images and brushes,
 * plus gradient brushes for a bevelled border in a normal and a pressed state. The constructor
 * stores colours, images, brushes and DPI-scaled fonts, then assigns Size last, because the Size
 * setter runs SetCoords, which builds the eight border brushes from the stored colours, border
 * thicknesses and press offsets. Only a Size assignment rebuilds those brushes, so later changes
 * to thicknesses, colours or offsets wait for the next one.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Pelretix.Ts.Core
{
    public class TsSkin
    {
        #region instance vars

        /// <summary>
        /// Border brushes come in pairs, the plain one and a Down one for the pressed state;
        /// SetCoords disposes and rebuilds all eight whenever Size is assigned.
        /// </summary>
        protected Brush brushTopBorder;
        protected Brush brushTopBorderDown;

        protected Brush brushBottomBorder;
        protected Brush brushBottomBorderDown;

        protected Brush brushLeftBorder;
        protected Brush brushLeftBorderDown;

        protected Brush brushRightBorder;
        protected Brush brushRightBorderDown;


        /// <summary>
        /// Filled by the constructor with black at alpha 20 for mouse-over and 40 for checked, out
        /// of 255, so the checked shade is the darker of the two.
        /// </summary>
        protected Brush brushMouseOver;
        protected Brush brushChecked;

        protected Brush brushText;
        protected Brush brushTextChecked;
        protected Brush brushTextFlashing;
        protected Brush brushTextCheckedFlashing;

        protected Font fontText;
        protected Font fontUrl;
        protected Font fontHeader;



        //texture brush to not scale the background
        protected TextureBrush backgroundTextureBrush;
        protected TextureBrush backgroundTextureBrushFlashingOff;
        protected TextureBrush backgroundTextureBrushFlashingOn;

        //background brush to scale the background
        protected Brush backgroundBrush;
        protected Brush backgroundBrushFlashingOff;
        protected Brush backgroundBrushFlashingOn;

        protected int heightTopBorder;
        protected int heightBottomBorder;

        protected int widthLeftBorder;
        protected int widthRightBorder;

        protected Color bevelDarkColor;
        protected Color bevelLightColor;

        protected Color backColor;
        protected Color foreColor;

        protected Image backgroundImage;
        protected Image backgroundImageFlashingOn;
        protected Image backgroundImageFlashingOff;

        protected Size size;

        /// <summary>
        /// Shift applied to the start and end points of the pressed top and left border gradients;
        /// the constructor sets both to 1.
        /// </summary>
        protected int downOffsetX;
        protected int downOffsetY;

        protected double dpiScalingFactor;

        #endregion

        #region public properties

        public Brush BrushTextFlashing
        {
            get { return brushTextFlashing; }
            set { brushTextFlashing = value; }
        }

        public Brush BrushTextCheckedFlashing
        {
            get { return brushTextCheckedFlashing; }
            set { brushTextCheckedFlashing = value; }
        }

        /// <summary>
        /// Setters marked internal let only this assembly replace a resource; the ones without the
        /// modifier can be replaced from anywhere.
        /// </summary>
        public Brush BrushTopBorder
        {
            get { return brushTopBorder; }
            internal set { brushTopBorder = value; }
        }

        public Brush BrushTopBorderDown
        {
            get { return brushTopBorderDown; }
            internal set { brushTopBorderDown = value; }
        }


        public Brush BrushBottomBorder
        {
            get { return brushBottomBorder; }
            internal set { brushBottomBorder = value; }
        }

        public Brush BrushBottomBorderDown
        {
            get { return brushBottomBorderDown; }
            internal set { brushBottomBorderDown = value; }
        }


        public Brush BrushLeftBorder
        {
            get { return brushLeftBorder; }
            internal set { brushLeftBorder = value; }
        }

        public Brush BrushLeftBorderDown
        {
            get { return brushLeftBorderDown; }
            internal set { brushLeftBorderDown = value; }
        }


        public Brush BrushRightBorder
        {
            get { return brushRightBorder; }
            internal set { brushRightBorder = value; }
        }

        public Brush BrushRightBorderDown
        {
            get { return brushRightBorderDown; }
            set { brushRightBorderDown = value; }
        }

        /// <summary>
        /// Changing a border size here leaves the existing border brushes as they are until Size is
        /// assigned again.
        /// </summary>
        public int HeightTopBorder
        {
            get { return heightTopBorder; }
            internal set { heightTopBorder = value; }
        }


        public int HeightBottomBorder
        {
            get { return heightBottomBorder; }
            internal set { heightBottomBorder = value; }
        }


        public int WidthLeftBorder
        {
            get { return widthLeftBorder; }
            internal set { widthLeftBorder = value; }
        }


        public int WidthRightBorder
        {
            get { return widthRightBorder; }
            internal set { widthRightBorder = value; }
        }

        public Color BevelDarkColor
        {
            get { return bevelDarkColor; }
            internal set { bevelDarkColor = value; }
        }

        public Color BevelLightColor
        {
            get { return bevelLightColor; }
            internal set { bevelLightColor = value; }
        }

        public Color BackColor
        {
            get { return backColor; }
            internal set { backColor = value; }
        }

        public Color ForeColor
        {
            get { return foreColor; }
            internal set { foreColor = value; }
        }


        public Image BackgroundImage
        {
            get { return backgroundImage; }
            internal set { backgroundImage = value; }
        }

        public Image BackgroundImageFlashingOn
        {
            get { return backgroundImageFlashingOn; }
            set { backgroundImageFlashingOn = value; }
        }

        public Image BackgroundImageFlashingOff
        {
            get { return backgroundImageFlashingOff; }
            set { backgroundImageFlashingOff = value; }
        }

        public int DownOffsetX
        {
            get { return downOffsetX; }
            internal set { downOffsetX = value; }
        }

        public int DownOffsetY
        {
            get { return downOffsetY; }
            internal set { downOffsetY = value; }
        }


        public TextureBrush BackgroundTextureBrush
        {
            get { return backgroundTextureBrush; }
            internal set { backgroundTextureBrush = value; }
        }

        public TextureBrush BackgroundTextureBrushFlashingOff
        {
            get { return backgroundTextureBrushFlashingOff; }
            set { backgroundTextureBrushFlashingOff = value; }
        }

        public TextureBrush BackgroundTextureBrushFlashingOn
        {
            get { return backgroundTextureBrushFlashingOn; }
            set { backgroundTextureBrushFlashingOn = value; }
        }

        public Brush BackgroundBrush
        {
            get { return backgroundBrush; }
            internal set { backgroundBrush = value; }
        }

        public Brush BackgroundBrushFlashingOff
        {
            get { return backgroundBrushFlashingOff; }
            set { backgroundBrushFlashingOff = value; }
        }


        public Brush BackgroundBrushFlashingOn
        {
            get { return backgroundBrushFlashingOn; }
            set { backgroundBrushFlashingOn = value; }
        }


        public Brush BrushMouseOver
        {
            get { return brushMouseOver; }
            internal set { brushMouseOver = value; }
        }

        public Brush BrushChecked
        {
            get { return brushChecked; }
            set { brushChecked = value; }
        }

        public Brush BrushText
        {
            get { return brushText; }
            internal set { brushText = value; }
        }

        public Brush BrushTextChecked
        {
            get { return brushTextChecked; }
            set { brushTextChecked = value; }
        }

        public Font FontText
        {
            get { return fontText; }
            internal set { fontText = value; }
        }

        public Font FontUrl
        {
            get { return fontUrl; }
            internal set { fontUrl = value; }
        }

        public Font FontHeader
        {
            get { return fontHeader; }
            internal set { fontHeader = value; }
        }


        /// <summary>
        /// Every assignment, even of an unchanged value, disposes and rebuilds the border brushes
        /// through SetCoords.
        /// </summary>
        public Size Size
        {
            get { return size; }
            set { size = value; SetCoords(); }
        }

        #endregion

        #region constructors

        public TsSkin(Size size) : this(size,5,5,5,5)
        {
            
        }

        /// <summary>
        /// Steps run in order: borders, colours, images and their brushes, fonts, text brushes, and
        /// finally Size, whose setter builds the border brushes from everything set before it.
        /// </summary>
        public TsSkin(Size size, int topBorder, int bottomBorder, int leftBorder, int rightBorder)
        {
            HeightTopBorder = topBorder;
            HeightBottomBorder = bottomBorder;
            WidthLeftBorder = leftBorder;
            WidthRightBorder = rightBorder;

            // These colours must be in place before Size is set, since SetCoords reads
            // BevelDarkColor, BevelLightColor and BackColor for every gradient.
            BevelLightColor = Color.WhiteSmoke;
            BevelDarkColor = Color.DimGray;
            BackColor = Color.Gray;
            ForeColor = SystemColors.MenuBar;
            BackgroundImage = global::Pelretix.Ts.Core.Properties.Resources.playPanelBackground;
            BackgroundImageFlashingOn = global::Pelretix.Ts.Core.Properties.Resources.playPanelBackgroundFlashingOn;
            BackgroundImageFlashingOff = global::Pelretix.Ts.Core.Properties.Resources.playPanelBackgroundFlashingOff;
            BackgroundTextureBrush = new TextureBrush(BackgroundImage);
            BackgroundTextureBrushFlashingOn = new TextureBrush(BackgroundImageFlashingOn);
            BackgroundTextureBrushFlashingOff = new TextureBrush(BackgroundImageFlashingOff);
            // Solid alternatives to the texture brushes: the plain one follows BackColor, the
            // flashing ones use fixed light yellow and gainsboro.
            BackgroundBrush = new SolidBrush(BackColor);
            BackgroundBrushFlashingOn = new SolidBrush(Color.LightYellow);
            BackgroundBrushFlashingOff = new SolidBrush(Color.Gainsboro);
            BrushMouseOver = new SolidBrush(Color.FromArgb(20,Color.Black));
            BrushChecked = new SolidBrush(Color.FromArgb(40, Color.Black));
            // Must be set before Size, because SetCoords copies these into the start points of the
            // pressed top and left gradients.
            DownOffsetX = 1;
            DownOffsetY = 1;

            // Point sizes 7, 8 and 9 are divided by the DPI scale; with a scale of 1.25, for
            // example, the text font comes out at 5.6.
            FontText = new Font("Verdana", ConvertToDPIDependentValue(7),FontStyle.Bold);
            FontUrl = new Font("Microsoft Sans Serif", ConvertToDPIDependentValue(8), FontStyle.Regular);
            FontHeader = new Font("Verdana", ConvertToDPIDependentValue(9), FontStyle.Bold);

            BrushText = new SolidBrush(ForeColor);
            // Checked text shares the very same brush instance as normal text, so disposing one
            // disposes the other.
            BrushTextChecked = BrushText;

            BrushTextFlashing = new SolidBrush(Color.Black);
            BrushTextCheckedFlashing = new SolidBrush(Color.Black);

            // Assigned last: the setter calls SetCoords, which needs the borders, colours and
            // offsets set above; if moved earlier, the gradients would be built from empty colours
            // and zero offsets.
            Size = size;
        }

        #endregion

        #region More private methods

        /// <summary>
        /// Lazily caches the scale from GraphicsHelper.GetDpiScale in the instance field, so each
        /// skin normally asks once.
        /// </summary>
        double DpiScalingFactor
        {
            get
            {
                // Zero doubles as the not-yet-read marker, so a scale of zero would be fetched
                // again on every read.
                if (dpiScalingFactor == 0)
                {
                    dpiScalingFactor = GraphicsHelper.GetDpiScale();
                }
                return dpiScalingFactor;
            }
        }

        /// <summary>
        /// Divides rather than multiplies, so a larger scale yields a smaller value: 8 at scale 2.0
        /// gives 4.
        /// </summary>
        float ConvertToDPIDependentValue(float nativeValue)
        {
            return nativeValue / (float) DpiScalingFactor;
        }

        /// <summary>
        /// Builds the eight border gradients from the current Size, border thicknesses, bevel
        /// colours and press offsets; each gradient spans its border thickness plus one.
        /// </summary>
        void SetCoords()
        {
            // Only the pressed top and left brushes use this offset; the pressed bottom and right
            // ones share the plain brushes' end points.
            int x = DownOffsetX,
                y = DownOffsetY;

            // The brushes of the previous size are released before they are replaced.
            foreach (Brush brush in new Brush[] { BrushTopBorder, BrushTopBorderDown, BrushBottomBorder, BrushBottomBorderDown, BrushLeftBorder, BrushLeftBorderDown, BrushRightBorder, BrushRightBorderDown })
                if (brush != null) brush.Dispose();

            // Top runs vertically from BevelDarkColor at y 0 to BackColor at HeightTopBorder+1;
            // with a border of 5 that is y 0 to 6.
            BrushTopBorder = new System.Drawing.Drawing2D.LinearGradientBrush(new Point(0, 0), new Point(0, HeightTopBorder+1), BevelDarkColor, BackColor);
            // Same gradient moved down and right by the press offset: with offsets of 1 and a
            // border of 5 it spans y 1 to 7.
            BrushTopBorderDown = new System.Drawing.Drawing2D.LinearGradientBrush(new Point(x, y), new Point(x, y+HeightTopBorder+1), BevelDarkColor, BackColor);

            // Bottom runs from BackColor to BevelLightColor over the last HeightBottomBorder+1
            // units; with a Size height of 40 and a border of 5 it spans y 34 to 40.
            BrushBottomBorder = new System.Drawing.Drawing2D.LinearGradientBrush(new Point(0, Size.Height-HeightBottomBorder-1), new Point(0, Size.Height), BackColor, BevelLightColor);
            // Pressed bottom keeps the same span but ends in BevelDarkColor instead of the light
            // colour.
            BrushBottomBorderDown = new System.Drawing.Drawing2D.LinearGradientBrush(new Point(0, Size.Height - HeightBottomBorder - 1), new Point(0, Size.Height), BackColor, BevelDarkColor);

            BrushLeftBorder = new System.Drawing.Drawing2D.LinearGradientBrush(new Point(0, 0), new Point(WidthLeftBorder + 1, 0), BevelDarkColor, BackColor);
            BrushLeftBorderDown = new System.Drawing.Drawing2D.LinearGradientBrush(new Point(x, y), new Point(x + WidthLeftBorder + 1, y), BevelDarkColor, BackColor);

            // Right mirrors the bottom on the x axis: with a width of 100 and a border of 5 it
            // runs from x 94 to 100, BackColor to BevelLightColor.
            BrushRightBorder = new System.Drawing.Drawing2D.LinearGradientBrush(new Point(Size.Width - WidthRightBorder - 1, 0), new Point(Size.Width, 0), BackColor, BevelLightColor);
            // Pressed right has the unshifted span and ends dark, like the pressed bottom.
            BrushRightBorderDown = new System.Drawing.Drawing2D.LinearGradientBrush(new Point(Size.Width - WidthRightBorder - 1, 0), new Point(Size.Width, 0), BackColor, BevelDarkColor);

        }

        #endregion
    }
}
