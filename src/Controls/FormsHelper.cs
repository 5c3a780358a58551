using System;
using System.Windows.Forms;

namespace Obrabex.Sdx.Controls
{
    /// <summary>
    /// Runs delegates on a control's UI thread, directly when already on it.
    /// </summary>
    public static class FormsHelper
    {
        /// <summary>
        /// A delegate taking and returning nothing.
        /// </summary>
        public delegate void func();

        /// <summary>
        /// Runs the delegate on the control's UI thread and waits for it.
        /// </summary>
        public static void Invoke(Control control, func method)
        {
            if (control.InvokeRequired)
                control.Invoke(method);
            else
                method();
        }

        /// <summary>
        /// Runs the delegate on the control's UI thread and returns its value.
        /// </summary>
        public static T Invoke<T>(Control control, Func<T> method)
        {
            if (control.InvokeRequired)
                return (T)control.Invoke(method);
            return method();
        }
    }
}
