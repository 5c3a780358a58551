using System.Windows.Forms;

namespace Obrabex.Sdx.Controls
{
    /// <summary>
    /// The library's tab control.
    /// </summary>
    public class SDXTabControl : TabControl
    {
    }
}
