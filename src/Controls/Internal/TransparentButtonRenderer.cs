using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Obrabex.Sdx.ControlsLibrary;

namespace Obrabex.Sdx.Controls.Internal
{
    /// <summary>
    /// Renderer that makes the buttons (nearly) completely transparent
    /// </summary>
    internal class TransparentButtonRenderer : WizardButtonRenderer
    {
        public TransparentButtonRenderer(ButtonBase parentButton)
            : base(parentButton)
        {
            // These greys replace the blue fills of the base wizard style; the background colour
            // still fades in with the hover opacity.
            _backgroundColor = Color.FromArgb(225, 225, 225);

            _backgroundPressedColor = Color.FromArgb(200, 200, 200);
            // Changes the hover animation timing that the base renderer uses.
            _animateDelay = 45;
        }

        /// <summary>
        /// When the button shows the dotted 'focused' border, leave the background transparent
        /// </summary>
        /// <param name="g">Graphics surface to use for drawing</param>
        /// <param name="clipRectangle">Boundary rectangle to draw the border around</param>
        protected override void DrawFocus(Graphics g, Rectangle clipRectangle)
        {
            // Unlike the base class, this override draws only the dashed outline, with no
            // background, a larger 5 pixel radius and no anti-aliasing.
            var tr = clipRectangle;
            tr.Inflate(-1, -1);

            using (var path = ToolBox.GetRoundedRect(tr, 5.0f))
            using (var pen = new Pen(Color.LightGray, 1.0f))
            {
                pen.DashStyle = DashStyle.Dash;
                g.DrawPath(pen, path);
            }
        }
    }
}
