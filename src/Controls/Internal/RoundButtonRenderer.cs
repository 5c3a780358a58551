/*
 * Draws a round button in two looks chosen by the base renderer's state hooks: a translucent steel
 * blue disc on mouse-over and an opaque one when pushed, while the normal state draws no disc.
 * Both looks share DrawButton, which layers a fill, two outlines and a glossy highlight.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Obrabex.Sdx.ControlsLibrary;

namespace Obrabex.Sdx.Controls.Internal
{
    internal class RoundButtonRenderer : BaseButtonRenderer
    {
        private bool _mouseOver;

        public RoundButtonRenderer(ButtonBase button)
            : base(button)
        {
        }

        protected override void DrawButtonBackground(Graphics g, Rectangle clipRectangle)
        {
            _mouseOver = false;
        }

        protected override void DrawMouseOverButton(Graphics g, Rectangle clipRectangle)
        {
            DrawButton(g, clipRectangle, Color.FromArgb(100, Color.SteelBlue));
        }

        protected override void DrawPushedButton(Graphics g, Rectangle clipRectangle)
        {
            _mouseOver = true;
            DrawButton(g, clipRectangle, Color.SteelBlue);
        }

        private void DrawButton(Graphics g, Rectangle rc, Color backColor)
        {
            using (SolidBrush bkBrush = new SolidBrush(backColor))
                g.FillEllipse(bkBrush, rc);

            // The fill above uses the graphics' incoming smoothing mode, and only the outlines and
            // highlight are anti-aliased. The mode is then reset to Default, not to its earlier
            // value.
            g.SmoothingMode = SmoothingMode.AntiAlias;

            Rectangle topRect = rc;
            using (Pen p = new Pen(Color.FromArgb(100, Color.Black)))
                g.DrawEllipse(p, topRect);

            topRect.Inflate(-1, -1);
            using (Pen p = new Pen(Color.FromArgb(160, Color.White)))
                g.DrawEllipse(p, topRect);



            Rectangle bottomRect = new Rectangle(rc.X + 1, rc.Y + 1, rc.Width - 2, rc.Height - 1);
            using (GraphicsPath p = new GraphicsPath())
            using (LinearGradientBrush b = new LinearGradientBrush(bottomRect, Color.FromArgb(150, Color.White), Color.FromArgb(10, Color.White), 90f))
            {
                // Sweeping 180 degrees from the left point over the top traces the upper half of
                // the ellipse.
                p.AddArc(bottomRect, 180, 180);
                // The curve runs from the right edge at mid-height, through a centre point raised
                // by a fifth of the half height, back to the left edge. For rc 30 by 30 at the
                // origin, bottomRect is 1,1,28,29, so the ends sit at y 30 - 14 = 16 and the
                // middle at 16 - 14/5 = 14, using integer division.
                Point[] points = new Point[] { new Point(bottomRect.Right, bottomRect.Bottom - bottomRect.Height / 2), new Point(bottomRect.Right - bottomRect.Width / 2, bottomRect.Bottom - bottomRect.Height / 2 - ((bottomRect.Height / 2) / 5)), new Point(bottomRect.Left, bottomRect.Bottom - bottomRect.Height / 2) };
                p.AddCurve(points);
                p.CloseFigure();
                g.FillPath(b, p);
            }

            g.SmoothingMode = SmoothingMode.Default;
        }


    }
}
