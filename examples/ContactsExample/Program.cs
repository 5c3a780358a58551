/*
 * Makes one recipient per command-line argument, shows the contacts viewer as a modal dialog, and
 * on OK writes each recipient the viewer returns. A recipient is written as its display name with
 * the filter in angle brackets, or as the bare filter when the name is empty. The exit code is 0
 * on OK and 1 otherwise.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Obrabex.Sdx.ClientServer.CSLib.cp.v1;
using Obrabex.Sdx.ControlsLibrary;

namespace ContactsExample
{
    /// <summary>
    /// Opens the contacts dialog with the recipients given as arguments (addresses) and prints
    /// the recipients, one a line, when OK is pressed.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            var recipients = new List<RecipientInfo>();
            foreach (var address in args)
                recipients.Add(new RecipientInfo(address, string.Empty));

            // The viewer's Recipients and AddressBookChanged are read inside the using block,
            // before the dispose at its end.
            using (var viewer = new ContactsViewer(recipients))
            {
                // Any result other than OK, such as closing the window, counts as a cancel.
                if (viewer.ShowDialog() != DialogResult.OK)
                {
                    Console.WriteLine("Cancelled");
                    return 1;
                }
                foreach (var recipient in viewer.Recipients)
                    Console.WriteLine(string.IsNullOrEmpty(recipient.DisplayName)
                        ? recipient.Filter
                        : recipient.DisplayName + " <" + recipient.Filter + ">");
                if (viewer.AddressBookChanged)
                    Console.WriteLine("(address book changed)");
            }
            return 0;
        }
    }
}
