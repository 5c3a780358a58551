using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Obrabex.Sdx.ControlsLibrary
{
	/// <summary>
	/// Provides methods to send process wide messages.
	/// Used by a process to notify other instances to show them selves.
	/// <list type="bullet">
	/// <item Name="Register">Registers a Unique message with the OS</item>
	/// <item Name="Show(int)">Displays a hidden window when the message is recieved</item>
	/// <item Name="Form.Show(Form)">Displays the form passed to it</item>
	/// </list>
	/// </summary>
	public class WindowMessaging
	{
		/// <summary>
		/// Fixed Window Handle for Broadcast messages
		/// </summary>
		private const int HWND_BROADCAST = 0xffff;

		/// <summary>
		/// Windows API interop
		/// http://msdn.microsoft.com/en-us/library/ms644944.aspx
		/// </summary>
		/// <param name="hwnd">Windows Handle (Broadcast to All)</param>
		/// <param name="msg">Message identifier</param>
		/// <param name="wparam">Word Parameter</param>
		/// <param name="lparam">Long Parameter</param>
		[DllImport("user32")]
		private static extern bool PostMessage(
			IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);

		/// <summary>
		/// Windows API interop
		/// http://msdn.microsoft.com/en-us/library/ms644947.aspx
		/// </summary>
		/// <param name="message">Name of message to register with OS</param>
		[DllImport("user32")]
		private static extern int RegisterWindowMessage(string message);

		/// <summary>
		/// Integer identifier of message to display a form
		/// </summary>
		public int Window { get; private set; }

		/// <summary>
		/// Initialize a new instance of the <see cref="WindowMessaging"/> class
		/// </summary>
		public WindowMessaging() { }

		/// <summary>
		/// Registers for a unique message with the OS
		/// </summary>
		/// <param name="message">Unique Message for Notification</param>
		public void Register(string message)
		{
			// The same string yields the same id in every process of the session, so all instances
			// agree on the message; 0 means registration failed.
			this.Window = RegisterWindowMessage(message);
		}

		/// <summary>
		/// Sends a message to the OS to display windows with the given window Id
		/// </summary>
		/// <param name="window">Window Identifier</param>
        public static void Show(int window)
        {
            // Posted to every top-level window without waiting; each receiver must compare the
            // message id with its own registered value.
            PostMessage(
                  (IntPtr) HWND_BROADCAST,
                  window,
                  IntPtr.Zero,
                  IntPtr.Zero);
        }

		/// <summary>
		/// Brings the given <see cref="Form"/> to top and active (non mimised)
		/// </summary>
		public static void Show(Form form)
		{
			// Restore first, since a minimized window is not brought forward by the TopMost
			// toggle.
			if (form.WindowState == FormWindowState.Minimized)
				form.WindowState = FormWindowState.Normal;
			// Setting TopMost true then back raises the form above other windows while keeping its
			// original TopMost setting.
			bool top = form.TopMost;
			form.TopMost = true;
			form.TopMost = top;
		}
    }
}
