using System.Drawing;
using System.Drawing.Drawing2D;
using Obrabex.Sdx.ControlsLibrary;

namespace Obrabex.Sdx.Controls
{
    /// <summary>
    /// Rounded rectangle paths for the panels.
    /// </summary>
    public static class RoundedRectangle
    {
        /// <summary>
        /// Returns the rectangle's path with corners of the given radius.
        /// </summary>
        public static GraphicsPath Create(Rectangle bounds, int radius)
        {
            return ToolBox.GetRoundedRect(bounds, radius);
        }
    }
}
