using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Obrabex.Sdx.ControlsLibrary;

namespace Obrabex.Sdx.Controls.Internal
{
    /// <summary>
    /// Button renderer that draws a blue background (instead of grey)
    /// </summary>
    internal class BlueButtonRenderer : BaseButtonRenderer
    {
        public BlueButtonRenderer(ButtonBase button)
            : base(button)
        {
        }

        /// <summary>
        /// Handles drawing the current mouseover button state
        /// </summary>
        /// <param name="g">Graphic surface to draw on</param>
        /// <param name="clipRectangle">Boundary rectangle</param>
        protected override void DrawMouseOverButton(Graphics g, Rectangle clipRectangle)
        {
            // The three states differ only in fill colour; all of them share the rounded border
            // and glass effect in DrawBackground.
            DrawBackground(g, clipRectangle, Color.FromArgb(200, 219, 224));
        }

        /// <summary>
        /// Draws the background when normal button state
        /// </summary>
        /// <param name="g">Graphics surface to draw with</param>
        /// <param name="clipRectangle">Boundary rectangle</param>
        protected override void DrawButtonBackground(Graphics g, Rectangle clipRectangle)
        {
            DrawBackground(g, clipRectangle, Color.FromArgb(228, 239, 244));
        }

        /// <summary>
        /// Draw the background and border when button is pressed
        /// </summary>
        /// <param name="g">Graphics surface to use for drawing</param>
        /// <param name="clipRectangle">Boundary rect to use for drawing</param>
        protected override void DrawPushedButton(Graphics g, Rectangle clipRectangle)
        {
            DrawBackground(g, clipRectangle, Color.FromArgb(158, 169, 174));
        }

        private void DrawBackground(Graphics g, Rectangle bounds, Color backgroundColor)
        {
            // The path and brush are disposed when the block ends, after the inner border and
            // glass effect have been drawn inside it.
            using (var path = ToolBox.GetRoundedRect(bounds, 5))
            using (var backgroundBrush = new SolidBrush(backgroundColor))
            {
                g.FillPath(backgroundBrush, path);
                using (var pen = new Pen(Color.FromArgb(100, Color.Black)))
                {
                    g.DrawPath(pen, path);
                }

                var borderRectangle = bounds;
                // The inner white outline and the glass effect both use the rectangle shrunk by
                // one pixel, so they stay inside the dark outer outline.
                borderRectangle.Inflate(-1, -1);
                using (var pen = new Pen(Color.FromArgb(200, Color.White)))
                using (var path1 = ToolBox.GetRoundedRect(borderRectangle, 5))
                {
                    g.DrawPath(pen, path1);
                }

                DrawingHelper.DrawGlassEffect(g, borderRectangle);
            }
        }
    }
}
