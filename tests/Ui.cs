using System;
using System.Reflection;
using System.Windows.Forms;

namespace Obrabex.Sdx.Controls.Tests
{
    /// <summary>
    /// What the tests do as a user would: let the forms run, find a control, raise its events.
    /// </summary>
    internal static class Ui
    {
        public static void Pump()
        {
            for (int i = 0; i < 5; i++) Application.DoEvents();
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Calls the control's protected On... method, as its window would on input.
        /// </summary>
        public static void Raise(Control control, string method, EventArgs args)
        {
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { args });
        }
    }
}
