using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Obrabex.Sdx.ControlsLibrary;

namespace Obrabex.Sdx.Controls.Internal
{
    /// <summary>
    /// Styles a wizard style button - draw outlines, backgrounds, etc for a button control
    /// </summary>
    internal class WizardButtonRenderer : BaseButtonRenderer
    {
        /// <summary>
        /// Radius of the rounded corners of the button border and background
        /// </summary>
        private const int ButtonRadius = 2;

        /// <summary>
        /// Background colour when not pressed
        /// </summary>
        protected Color _backgroundColor = Color.FromArgb(228, 239, 244);

        /// <summary>
        /// Background colour when pressed
        /// </summary>
        protected Color _backgroundPressedColor = Color.FromArgb(214, 231, 238);

        public WizardButtonRenderer(ButtonBase parentButton)
            : base(parentButton)
        {
            
        }

        /// <summary>
        /// Handles drawing the current mouseover button state, fading the background
        /// colour by the current opacity
        /// </summary>
        /// <param name="g">Graphic surface to draw on</param>
        /// <param name="clipRectangle">Boundary rectangle</param>
        protected override void DrawMouseOverButton(Graphics g, Rectangle clipRectangle)
        {
            // Alpha scales linearly with the animated opacity, for example 0.5 gives (int)(255 *
            // 0.5) = 127, so the hover background fades in as the opacity rises.
            DrawBackground(g, clipRectangle, Color.FromArgb((int)(255 * _opactity), _backgroundColor));
            DrawingHelper.DrawGlassEffect(g, clipRectangle, Color.FromArgb(245, Color.White), Color.FromArgb(100, Color.White));
            DrawBorder(g, clipRectangle);
        }

        /// <summary>
        /// Draw the background and border when button is pressed
        /// </summary>
        /// <param name="g">Graphics surface to use for drawing</param>
        /// <param name="clipRectangle">Boundary rect to use for drawing</param>
        protected override void DrawPushedButton(Graphics g, Rectangle clipRectangle)
        {
            // Pressing forces full opacity, so the border drawn next uses the capped alpha of 200
            // rather than a partly faded value.
            _opactity = 1f;
            DrawBackground(g, clipRectangle, _backgroundPressedColor);
            DrawingHelper.DrawGlassEffect(g, clipRectangle);
            DrawBorder(g, clipRectangle);
        }

        /// <summary>
        /// Draws a dotted line around the button indicating it is currently the focused window
        /// by the user. This means if the user hits enter then the action that this button represents
        /// will be undertaken
        /// </summary>
        /// <param name="g">Graphics surface to use for drawing</param>
        /// <param name="clipRectangle">Boundary rectangle to draw the border around</param>
        protected override void DrawFocus(Graphics g, Rectangle clipRectangle)
        {
            // The focus outline is inset one pixel so the dashes sit inside the outer gray border
            // instead of on top of it.
            var tr = clipRectangle;
            tr.Inflate(-1, -1);
            var m = g.SmoothingMode;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (var path = ToolBox.GetRoundedRect(tr, ButtonRadius))
            using (var pen = new Pen(Color.Orange, 1.0f))
            {
                pen.DashStyle = DashStyle.Dash;
                g.DrawPath(pen, path);
            }
            // The caller's smoothing mode is put back so later drawing on the same surface is not
            // forced to anti-alias.
            g.SmoothingMode = m;
        }

        /// <summary>
        /// Draws a gray outer outline and a white inner outline one pixel in, both faded by the
        /// current opacity.
        /// </summary>
        private void DrawBorder(Graphics g, Rectangle bounds)
        {
            var m = g.SmoothingMode;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // Opacity 1.0 would give 255, but the border alpha is capped at 200 so it never draws
            // fully solid.
            int alpha = (int)(_opactity * 255);

            if (alpha > 200)
                alpha = 200;
            using (var path = ToolBox.GetRoundedRect(bounds, ButtonRadius))
            {
                using (var pen = new Pen(Color.FromArgb(alpha, Color.Gray), 1.0f))
                {
                    g.DrawPath(pen, path);
                }
            }

            // Bounds is a struct copy, so shrinking it here does not change the caller's
            // rectangle.
            bounds.Inflate(-1, -1);
            using (var path = ToolBox.GetRoundedRect(bounds, ButtonRadius))
            {
                using (var pen = new Pen(Color.FromArgb(alpha, Color.White), 1.0f))
                {
                    g.DrawPath(pen, path);
                }
            }

            g.SmoothingMode = m;
        }

        /// <summary>
        /// Fills the rounded shape only; the border is drawn separately by DrawBorder.
        /// </summary>
        private void DrawBackground(Graphics g, Rectangle bounds, Color backgroundColor)
        {
            using (var path = ToolBox.GetRoundedRect(bounds, ButtonRadius))
            {
                using (var backgroundBrush = new SolidBrush(backgroundColor))
                {
                    g.FillPath(backgroundBrush, path);
                }
            }
        }
    }
}
