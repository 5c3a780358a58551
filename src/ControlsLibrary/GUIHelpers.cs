using System.Windows.Forms;

namespace Obrabex.Sdx.ControlsLibrary
{
    /// <summary>
    /// Helpers for the look of forms.
    /// </summary>
    public static class GUIHelpers
    {
        /// <summary>
        /// Gives the controls, and their children, the system look.
        /// </summary>
        public static void SetThemeOnControls(Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                var button = control as ButtonBase;
                if (button != null)
                    button.FlatStyle = FlatStyle.System;
                var group = control as GroupBox;
                if (group != null)
                    group.FlatStyle = FlatStyle.System;
                SetThemeOnControls(control.Controls);
            }
        }
    }
}
