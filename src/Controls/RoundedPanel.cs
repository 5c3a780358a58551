using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Obrabex.Sdx.Controls
{
    /// <summary>
    /// Panel class that draws it's edges to be rounded instead of square
    /// </summary>
    public class RoundedPanel : Panel
    {
        private int _radius = 5;
        private Color _borderColor = Color.DimGray;

        /// <summary>
        /// Handles setting the control style to have appropriate flags for custom drawing
        /// </summary>
        protected override void OnCreateControl()
        {
            // With Opaque and AllPaintingInWmPaint set, no background is erased, so OnPaint has to
            // cover the whole client area itself.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.AllPaintingInWmPaint, true);
            base.OnCreateControl();
        }

        /// <summary>
        /// Prepare the CreateParams for this panel, to get smooth background rendering, with no flicker.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                var baseParams = base.CreateParams;
                // 0x020 is added to the extended window style bits of the panel.
                baseParams.ExStyle = baseParams.ExStyle | 0x020;
                return baseParams;
            }
        }

        /// <summary>
        /// Overidden OnPaint method - performs drawing the background and border
        /// differently to normal for a rounded appearance
        /// </summary>
        /// <param name="e">Paint arguments for the to do the drawing with</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (BackColor != Color.Transparent)
            {
                // Width and height are reduced by one so the right and bottom edges of the path
                // stay inside the client area.
                var rectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width - 1, ClientRectangle.Height - 1);

                // Fill in the background colour, drawing around the corners to make a rounded look.
                using (var fillPath = RoundedRectangle.Create(rectangle, _radius))
                using (var backBrush = new SolidBrush(this.BackColor))
                {
                    e.Graphics.FillPath(backBrush, fillPath);
                }
            }
            else
            {
                // A transparent back colour skips the rounded fill and uses the normal panel
                // painting instead.
                base.OnPaint(e);
            }

            // ..and add the rounded border.
            DrawBorder(e);
        }

        /// <summary>
        /// Honours "BorderColor" and "Radius" in drawing a rounded border.
        /// </summary>
        private void DrawBorder(PaintEventArgs e)
        {
            // A transparent border colour skips both outlines, including the white inner
            // highlight.
            if (_borderColor != Color.Transparent)
            {
                var rectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
                // The inner rectangle is inset by one on each side, so it is 3 pixels narrower and
                // shorter than the client area, matching the outer one shrunk by one.
                var innerRectangle = new Rectangle(ClientRectangle.X + 1, ClientRectangle.Y + 1, ClientRectangle.Width - 3, ClientRectangle.Height - 3);

                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

                using (var borderPath = RoundedRectangle.Create(rectangle, _radius))
                using (var borderPen = new Pen(_borderColor))
                {
                    e.Graphics.DrawPath(borderPen, borderPath);
                }
                using (var whitePath = RoundedRectangle.Create(innerRectangle, _radius))
                using (var whitePen = new Pen(Color.FromArgb(180, Color.White)))
                {
                    e.Graphics.DrawPath(whitePen, whitePath);
                }
                // This resets to Default rather than restoring the earlier mode.
                e.Graphics.SmoothingMode = SmoothingMode.Default;
            }
        }

        /// <summary>
        /// Public accessor for the border colour - when set it calls up the pane to repaint
        /// itself to apply the newly set BorderColour
        /// </summary>
        [Category("Appearance"), DefaultValue(typeof(Color), "DimGray")]
        public Color BorderColor
        {
            get { return _borderColor; }
            set
            {
                _borderColor = value;
                // This repaints even when the value has not changed, unlike Radius.
                Invalidate();
            }
        }

        /// <summary>
        /// Public accessor for the border radius of the rounded corners. When changed repaints the client
        /// area
        /// </summary>
        [Category("Appearance"), DefaultValue(5)]
        public int Radius
        {
            get { return _radius; }
            set
            {
                if (_radius != value)
                {
                    _radius = value;
                    Invalidate();
                }
            }
        }
    }
}
