using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Obrabex.Sdx.ControlsLibrary;

namespace Obrabex.Sdx.Controls.Internal
{
    /// <summary>
    /// Renderer for a drop-down button that keeps its hover look while the drop-down is open.
    /// </summary>
    internal class SdxDropDownButtonRenderer : BaseButtonRenderer
    {
        /// <summary>
        /// Colour to use as the background fill
        /// </summary>
        public Color BackgroundColor
        {
            get
            {
                return _backColor;
            }
            set
            {
                _backColor = value;
            }
        }

        /// <summary>
        /// Easy accessor for determining if the drop down is currently being shown 
        /// </summary>
        public bool ShowingDropDown { get; set; }

        /// <summary>
        /// Private field holding the background fill colour
        /// </summary>
        private Color _backColor = Color.LightGray;

        public SdxDropDownButtonRenderer(ButtonBase button)
            : base(button)
        {
        }

        /// <summary>
        /// Handling drawing the button in the mouse-over state. Fills in the background,
        /// and draw a gradient across the top (glass effect)
        /// </summary>
        /// <param name="g">Graphics surface to use for drawing</param>
        /// <param name="clipRectangle">Boundary rectangle for draw area</param>
        protected override void DrawMouseOverButton(Graphics g, Rectangle clipRectangle)
        {
            // The background is drawn before the base hover drawing, so whatever the base class
            // draws lands on top of this fill.
            using (var backgroundBrush = new SolidBrush(_backColor))
            {
                g.FillRectangle(backgroundBrush, clipRectangle);
            }
            // The glass gradient covers only the top half; an odd height loses a row, for example
            // 25 / 2 = 12.
            var gradientRectangle = new Rectangle(clipRectangle.X, clipRectangle.Y, clipRectangle.Width, clipRectangle.Height / 2);
            using (var gradientBrush = new LinearGradientBrush(gradientRectangle, Color.FromArgb(200, Color.White), Color.FromArgb(40, Color.White), 90f))
            {
                g.FillRectangle(gradientBrush, gradientRectangle);
            }
            base.DrawMouseOverButton(g, clipRectangle);
        }

        /// <summary>
        /// Handles drawing the button in the 'disabled' or 'greyed out' appearance
        /// </summary>
        /// <param name="g">Graphics surface to use for drawing</param>
        /// <param name="clipRectangle">Boundary rectangle for draw area</param>
        protected override void DrawDisabledButton(Graphics g, Rectangle clipRectangle)
        {
            using (var disabledBackgroundBrush = new SolidBrush(Color.FromArgb(240, 240, 240)))
            {
                g.FillRectangle(disabledBackgroundBrush, clipRectangle);
            }
            // The light fill is painted first, and the base disabled drawing is layered over it.
            base.DrawDisabledButton(g, clipRectangle);
        }

        /// <summary>
        /// Handles drawing the button in the 'has focus' state. Draws all the background,
        /// triangle marks, borders and dotted boundary
        /// </summary>
        /// <param name="g">Graphics surface to use for drawing</param>
        /// <param name="clipRectangle">Boundary rectangle for draw area</param>
        protected override void DrawFocus(Graphics g, Rectangle clipRectangle)
        {
            // The hover appearance is repeated under the focus marks, so a focused button looks
            // hot even without the mouse over it.
            DrawMouseOverButton(g, clipRectangle);

            var borderRectangle = clipRectangle;
            // The one pixel inset keeps the dotted rectangle inside the control, because
            // DrawRectangle also covers the right and bottom edge pixels.
            borderRectangle.Inflate(-1, -1);
            using (var focusPen = new Pen(Color.Black, 1.0f))
            {
                focusPen.DashStyle = DashStyle.Dot;
                g.DrawRectangle(focusPen, borderRectangle);
            }

            base.DrawFocus(g, clipRectangle);
        }

        /// <summary>
        /// Performs drawing the button normally - when not hot tracked, or having focus state
        /// </summary>
        /// <param name="g">Graphics surface to use for drawing</param>
        /// <param name="clipRectangle">Boundary rectangle for draw area</param>
        protected override void DrawButtonBackground(Graphics g, Rectangle clipRectangle)
        {
            // When not open, nothing is drawn here and the parent background shows through; when
            // open, the button stays highlighted.
            if (this.ShowingDropDown)
                this.DrawMouseOverButton(g, clipRectangle);
        }

        /// <summary>
        /// Handles drawing the button in the pressed state - appearance stays 
        /// </summary>
        protected override void DrawPushedButton(Graphics g, Rectangle clipRectangle)
        {
            // Pressed looks exactly like hover, with no separate pressed colour.
            DrawMouseOverButton(g, clipRectangle);
        }
    }
}
