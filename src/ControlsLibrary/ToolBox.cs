using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Obrabex.Sdx.ControlsLibrary
{
    /// <summary>
    /// Drawing shapes shared by the button renderers and panels.
    /// </summary>
    public static class ToolBox
    {
        /// <summary>
        /// Returns a rectangle path with its corners rounded by the given radius; a radius of
        /// zero or less gives plain corners. The caller disposes the path.
        /// </summary>
        public static GraphicsPath GetRoundedRect(Rectangle bounds, float radius)
        {
            var path = new GraphicsPath();
            float diameter = Math.Min(radius * 2, Math.Min(bounds.Width, bounds.Height));
            if (diameter <= 0)
            {
                path.AddRectangle(bounds);
                return path;
            }
            var arc = new RectangleF(bounds.X, bounds.Y, diameter, diameter);
            path.AddArc(arc, 180, 90);
            arc.X = bounds.Right - diameter;
            path.AddArc(arc, 270, 90);
            arc.Y = bounds.Bottom - diameter;
            path.AddArc(arc, 0, 90);
            arc.X = bounds.X;
            path.AddArc(arc, 90, 90);
            path.CloseFigure();
            return path;
        }
    }

    /// <summary>
    /// Shared effects for the button renderers.
    /// </summary>
    public static class DrawingHelper
    {
        /// <summary>
        /// Draws a glass highlight over the upper half of the rectangle in the default colours.
        /// </summary>
        public static void DrawGlassEffect(Graphics g, Rectangle bounds)
        {
            DrawGlassEffect(g, bounds, Color.FromArgb(150, Color.White), Color.FromArgb(30, Color.White));
        }

        /// <summary>
        /// Draws a glass highlight over the upper half of the rectangle, fading from the top
        /// colour to the bottom colour.
        /// </summary>
        public static void DrawGlassEffect(Graphics g, Rectangle bounds, Color topColor, Color bottomColor)
        {
            var glass = new Rectangle(bounds.X, bounds.Y, bounds.Width, bounds.Height / 2);
            if (glass.Width <= 0 || glass.Height <= 0)
                return;
            using (var brush = new LinearGradientBrush(glass, topColor, bottomColor, 90f))
            {
                g.FillRectangle(brush, glass);
            }
        }
    }
}
