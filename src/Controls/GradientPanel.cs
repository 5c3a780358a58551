/*
 * Paints a panel's background as a vertical gradient with a one-pixel line across it, as chosen by
 * Theme. Setting a different theme repaints the panel, and ResizeRedraw repaints the whole panel
 * on every resize so the gradient spans the new size.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Obrabex.Sdx.Controls
{
    /// <summary>
    /// The gradients a <see cref="GradientPanel"/> can paint.
    /// </summary>
    public enum GradientThemes
    {
        None,
        HeaderGradient,
        FooterGradient
    }

    /// <summary>
    /// Panel that paints its background as the gradient of its theme, plain with None.
    /// </summary>
    public class GradientPanel : Panel
    {
        private GradientThemes _theme = GradientThemes.None;

        public GradientPanel()
        {
            DoubleBuffered = true;
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        [Category("Appearance"), DefaultValue(typeof(GradientThemes), "None")]
        public GradientThemes Theme
        {
            get { return _theme; }
            set
            {
                if (_theme != value)
                {
                    _theme = value;
                    Invalidate();
                }
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            var rc = ClientRectangle;
            // With None or an empty client area only the default background is drawn; a
            // LinearGradientBrush cannot be built on a zero-size rectangle.
            if (_theme == GradientThemes.None || rc.Width <= 0 || rc.Height <= 0)
                return;

            bool header = _theme == GradientThemes.HeaderGradient;
            Color top = header ? Color.White : Color.FromArgb(236, 243, 250);
            // The footer gradient ends in the panel's own BackColor, while the header gradient
            // uses two fixed colours.
            Color bottom = header ? Color.FromArgb(214, 230, 245) : BackColor;
            // An angle of 90 degrees runs the gradient from top to bottom.
            using (var brush = new LinearGradientBrush(rc, top, bottom, 90f))
            {
                e.Graphics.FillRectangle(brush, rc);
            }
            using (var pen = new Pen(Color.FromArgb(160, 190, 220)))
            {
                // The header gets its line on the last pixel row at the bottom, and the footer
                // gets it on the top row.
                int y = header ? rc.Bottom - 1 : rc.Top;
                e.Graphics.DrawLine(pen, rc.Left, y, rc.Right, y);
            }
        }
    }
}
