/*
 * Tests ContactsViewer against the tray address book kept in files. Each test makes a fresh folder
 * through OBRABEX_TRAY_DIR, fills the book through TrayServiceFactory, opens the viewer without a
 * modal loop and clicks its buttons by their text. Modal dialogs are answered by a timer that
 * WhenShown queues before the click that opens them, because that click returns only after the
 * dialog closes. The tests change process-wide environment variables, which works because the
 * assembly attribute runs tests one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Obrabex.Sdx.Client.Tray;
using Obrabex.Sdx.ClientServer.CSLib.cp.v1;
using Obrabex.Sdx.Common;
using Obrabex.Sdx.ControlsLibrary;
using Obrabex.Sdx.ControlsLibrary.RichEdit;
using Obrabex.Sdx.ControlsLibrary.TaskDialog;
using Xunit;

namespace Obrabex.Sdx.Controls.Tests
{
    /// <summary>
    /// Sets up the stand-ins' folders and answers the dialogs a host's user would answer.
    /// </summary>
    internal static class ContactsSupport
    {
        public static string NewTrayFolder(string user)
        {
            // A GUID-named folder gives each test an empty address book and no stopped file. With
            // a null user no session.txt is written, which reads as nobody signed in.
            var dir = Path.Combine(Path.GetTempPath(), "tray-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("OBRABEX_TRAY_DIR", dir);
            if (user != null)
                File.WriteAllText(Path.Combine(dir, "session.txt"), user + "\n");
            return dir;
        }

        public static SdxContact Contact(string first, string last, params string[] addresses)
        {
            var contact = new SdxContact { FirstName = first, LastName = last };
            // The first address is typed Email and the rest Secondary, and each DisplayAs is the
            // first name plus the index, so Bea's second address is "Bea 1".
            for (int i = 0; i < addresses.Length; i++)
                contact.AddAddress(new SdxAddressEntry { DisplayAs = first + " " + i, EmailAddress = addresses[i], Type = i == 0 ? AddressType.Email : AddressType.Secondary });
            return contact;
        }

        /// <summary>
        /// Turns the Outlook and directory sources off, or on with the given files.
        /// </summary>
        public static void Sources(string outlookFile, string ldifFile)
        {
            // Passing null removes the variable, and ApplicationClass then throws COMException
            // when it is created.
            Environment.SetEnvironmentVariable("OBRABEX_OUTLOOK_CONTACTS", outlookFile);
            Environment.SetEnvironmentVariable("OBRABEX_DIRECTORY_LDIF", ldifFile);
            // _gotWhatsAvaliable is a private static on MicrosoftContacts, so its value lasts
            // beyond a single test; it is reset by reflection, and renaming it breaks this line.
            typeof(MicrosoftContacts).GetField("_gotWhatsAvaliable", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        }

        /// <summary>
        /// Runs the answer on the first open form of type T once it shows, from inside the modal
        /// loop that shows it.
        /// </summary>
        public static void WhenShown<T>(Action<T> answer, string title = null) where T : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            // The timer ticks on the UI thread every 50 ms, also inside a modal loop. The first
            // tick that finds a visible form of type T stops and disposes the timer before
            // answering, so the answer runs once. The title filter lets T be plain Form without
            // picking up the viewer itself.
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (title == null || f.Text == title));
                if (form == null)
                    return;
                timer.Stop();
                timer.Dispose();
                answer(form);
            };
            timer.Start();
        }

        public static void Click(Form form, string text)
        {
            var all = new List<Control>();
            Collect(form, all);
            // The & mnemonic marks are removed before comparing, so "OK" matches "&OK". First
            // throws InvalidOperationException when no button matches.
            all.OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick();
        }

        private static void Collect(Control parent, List<Control> all)
        {
            // The search recurses, so buttons inside panels and tab pages are found.
            foreach (Control c in parent.Controls)
            {
                all.Add(c);
                Collect(c, all);
            }
        }

        public static void WaitFor(Func<bool> condition, int seconds)
        {
            var until = DateTime.Now.AddSeconds(seconds);
            // On timeout this returns without error and leaves the failure to the next assertions.
            while (!condition() && DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static ContactsViewer Open(List<RecipientInfo> recipients)
        {
            var viewer = new ContactsViewer(recipients);
            viewer.Show();
            Ui.Pump();
            return viewer;
        }
    }

    public class ContactsViewerTests
    {
        public ContactsViewerTests()
        {
            // xUnit makes a new instance for each test, so every test starts with the Outlook and
            // directory variables cleared.
            ContactsSupport.Sources(null, null);
        }

        private static string[] Names(ListView list)
        {
            return list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        [Fact]
        public void NotSignedInDisablesSwitchTabUntilSignInArrives()
        {
            // No session.txt, so nobody is signed in. Later, writing the file triggers the
            // FileSystemWatcher behind SystemTrayMonitor.Login, and the viewer has 15 seconds to
            // fill and enable the list.
            var dir = ContactsSupport.NewTrayFolder(null);
            using (var viewer = ContactsSupport.Open(null))
            {
                var list = Ui.Find<ListView>(viewer, "listViewObrabexContacts");
                Assert.False(list.Enabled);
                Assert.True(Ui.Find<Label>(viewer, "lblWarning").Visible);
                Assert.False(Ui.Find<Button>(viewer, "buttonAdd").Enabled);
                Assert.False(Ui.Find<Button>(viewer, "buttonDelete").Enabled);
                Assert.Equal(1, Ui.Find<TabControl>(viewer, "tabControlContacts").TabPages.Count);

                File.WriteAllText(Path.Combine(dir, "session.txt"), "me@example.com\n");
                // The contact is added only after session.txt is written, because BookFile throws
                // InvalidOperationException while nobody is signed in.
                TrayServiceFactory.CreateService().AddressBook.AddContact(ContactsSupport.Contact("Ann", "Ash", "ann@example.com"));
                ContactsSupport.WaitFor(() => list.Enabled && list.Items.Count == 1, 15);
                Assert.True(list.Enabled);
                Assert.Equal(new[] { "Ann Ash" }, Names(list));
                Assert.False(Ui.Find<Label>(viewer, "lblWarning").Visible);
            }
        }

        [Fact]
        public void ClientServiceNotRunningWarnsAndDisablesSwitchTab()
        {
            var dir = ContactsSupport.NewTrayFolder("me@example.com");
            // While the stopped file exists, every tray call throws RemotingException. The box
            // titled "Obrabex Switch" appears while the viewer opens, so its answer is queued
            // before Open.
            File.WriteAllText(Path.Combine(dir, "stopped"), "");
            ContactsSupport.WhenShown<Form>(box => ContactsSupport.Click(box, "OK"), "Obrabex Switch");
            using (var viewer = ContactsSupport.Open(null))
            {
                Assert.Empty(Ui.Find<ListView>(viewer, "listViewObrabexContacts").Items);
                Assert.False(Ui.Find<Button>(viewer, "buttonAdd").Enabled);
            }
        }

        [Fact]
        public void AddEditAndDeleteKeepTheAddressBook()
        {
            ContactsSupport.NewTrayFolder("me@example.com");
            var book = TrayServiceFactory.CreateService().AddressBook;
            // "file10" is added before "file2", yet the list shows file2 first: names are ordered
            // with runs of digits compared as numbers, not by plain string order.
            book.AddContact(ContactsSupport.Contact("file10", null, "f10@example.com"));
            book.AddContact(ContactsSupport.Contact("file2", null, "f2@example.com"));
            using (var viewer = ContactsSupport.Open(null))
            {
                var list = Ui.Find<ListView>(viewer, "listViewObrabexContacts");
                Assert.Equal(new[] { "file2", "file10" }, Names(list));

                // Queued before the Add click, because the dialog is modal and Click returns only
                // once it closes.
                ContactsSupport.WhenShown<ContactAddEdit>(dialog =>
                {
                    ContactAddEditTests.Type(Ui.Find<TextBox>(dialog, "textBoxFirst"), "Amy");
                    ContactAddEditTests.Type(Ui.Find<TextBox>(dialog, "textBoxEmail"), "amy@example.com");
                    ContactsSupport.Click(dialog, "OK");
                });
                ContactsSupport.Click(viewer, "Add");
                Assert.Equal(new[] { "Amy", "file2", "file10" }, Names(list));
                Assert.True(viewer.AddressBookChanged);

                // Items[0] is Amy, since the new contact sorts first.
                list.Items[0].Selected = true;
                ContactsSupport.WhenShown<ContactAddEdit>(dialog =>
                {
                    ContactAddEditTests.Type(Ui.Find<TextBox>(dialog, "textBoxLast"), "Zed");
                    ContactsSupport.Click(dialog, "OK");
                });
                ContactsSupport.Click(viewer, "Edit");
                // FindContactByEmail loads from the file, so this checks that the edit reached the
                // address book, not just the list.
                Assert.Equal("Amy Zed", book.FindContactByEmail("amy@example.com").ToString());

                foreach (ListViewItem item in list.Items)
                    item.Selected = item.Text == "file2";
                // The delete confirmation is titled "Confirm Delete" and is answered Yes.
                ContactsSupport.WhenShown<Form>(box => ContactsSupport.Click(box, "Yes"), "Confirm Delete");
                ContactsSupport.Click(viewer, "Delete");
                Assert.Equal(new[] { "Amy Zed", "file10" }, Names(list));
                Assert.Equal(2, book.GetContacts().Count);
            }
        }

        [Fact]
        public void ToPutsEachAddressInOnceAndAsksWhichOfSeveral()
        {
            ContactsSupport.NewTrayFolder("me@example.com");
            var book = TrayServiceFactory.CreateService().AddressBook;
            book.AddContact(ContactsSupport.Contact("Ann", "Ash", "ann@example.com"));
            book.AddContact(ContactsSupport.Contact("Bea", "Birch", "bea@work.example.com", "bea@home.example.com"));
            book.AddContact(ContactsSupport.Contact("Cy", "Cole"));
            var dan = new SdxContact { FirstName = "Dan" };
            dan.AddAddress(new SdxAddressEntry { EmailAddress = "dan@example.com", Type = AddressType.Secondary });
            book.AddContact(dan);
            using (var viewer = ContactsSupport.Open(new List<RecipientInfo> { new RecipientInfo("first@example.com", "First") }))
            {
                // The recipients passed in do not count as a change.
                Assert.False(viewer.Changed);
                var list = Ui.Find<ListView>(viewer, "listViewObrabexContacts");
                list.Items[0].Selected = true;
                ContactsSupport.Click(viewer, "To ->");
                // Clicking twice with Ann selected adds her address only once.
                ContactsSupport.Click(viewer, "To ->");
                Assert.Equal(new[] { "first@example.com", "ann@example.com" }, viewer.Recipients.Select(r => r.Filter).ToArray());
                Assert.Equal("Ann Ash", viewer.Recipients[1].DisplayName);
                Assert.True(viewer.Changed);

                foreach (ListViewItem item in list.Items)
                    item.Selected = item.Text == "Bea Birch";
                // Bea has two addresses, so a choice dialog opens; Cancel adds nothing, which
                // leaves the count at 2.
                ContactsSupport.WhenShown<EmulateTaskDialog>(dialog => ContactsSupport.Click(dialog, "Cancel"));
                ContactsSupport.Click(viewer, "To ->");
                Assert.Equal(2, viewer.Recipients.Count);

                ContactsSupport.WhenShown<EmulateTaskDialog>(dialog =>
                {
                    var radios = new List<RadioButton>();
                    // The radio buttons are looked for only among the children of the dialog's
                    // first control. The first is checked to begin with.
                    foreach (Control c in dialog.Controls[0].Controls)
                        if (c is RadioButton) radios.Add((RadioButton)c);
                    Assert.Equal(2, radios.Count);
                    Assert.True(radios[0].Checked);
                    radios[1].Checked = true;
                    ContactsSupport.Click(dialog, "OK");
                });
                ContactsSupport.Click(viewer, "To ->");
                Assert.Equal("bea@home.example.com", viewer.Recipients[2].Filter);
                // The second address is used with its own DisplayAs, "Bea 1", not the contact's
                // name.
                Assert.Equal("Bea 1", viewer.Recipients[2].DisplayName);

                // No address adds nothing; an only address that is not the primary is used.
                foreach (ListViewItem item in list.Items)
                    item.Selected = item.Text == "Cy Cole" || item.Text == "Dan";
                ContactsSupport.Click(viewer, "To ->");
                Assert.Equal(new[] { "bea@home.example.com", "dan@example.com" }, viewer.Recipients.Skip(2).Select(r => r.Filter).ToArray());
            }
        }

        [Fact]
        public void TypingCompletesAndResolvesFromTheAddressBook()
        {
            ContactsSupport.NewTrayFolder("me@example.com");
            TrayServiceFactory.CreateService().AddressBook.AddContact(ContactsSupport.Contact("Ann", "Ash", "ann@example.com"));
            TrayServiceFactory.CreateService().AddressBook.AddContact(ContactsSupport.Contact("Carl", "Cole", "carl@example.com", "carl@home.example.com"));
            using (var viewer = ContactsSupport.Open(null))
            {
                var box = Ui.Find<RecipientListEntryBox>(viewer, "recipientListEntryBox");
                box.Focus();
                Ui.Pump();
                // Setting SelectedText one character at a time imitates typing at the caret.
                box.SelectedText = "A";
                Assert.Equal("A", box.Text);
                box.SelectedText = "n";
                Assert.Equal("Ann Ash <ann@example.com>", box.Text);
                // The completion selects the part the user has not typed yet: 25 characters less
                // the 2 typed gives 23, so the next keystroke replaces the suggestion.
                Assert.Equal("Ann Ash <ann@example.com>".Length - 2, box.SelectionLength);

                // A typed address is only added to, never replaced, then resolves to its contact.
                box.Text = "Ann Ash <ann@example.com>; ";
                box.Select(box.TextLength, 0);
                foreach (char c in "carl@home.example.com")
                    box.SelectedText = c.ToString();
                Assert.Equal("Ann Ash <ann@example.com>; carl@home.example.com", box.Text);
                // A 50 ms interval keeps the wait short; the space typed next starts the resolve,
                // which gets up to 5 seconds.
                box.ResolveTimerInterval = 50;
                box.SelectedText = " ";
                ContactsSupport.WaitFor(() => box.Text.Contains("<carl@home.example.com>"), 5);
                Assert.Equal("Ann Ash <ann@example.com>; Carl Cole <carl@home.example.com>", box.Text);
            }
        }

        [Fact]
        public void TypedRecipientsParse()
        {
            ContactsSupport.NewTrayFolder("me@example.com");
            TrayServiceFactory.CreateService().AddressBook.AddContact(ContactsSupport.Contact("Carl", "Cole", "carl@example.com"));
            // AddressBookResolver serves as the Host directly, so no viewer is needed.
            var resolver = new AddressBookResolver();
            using (var box = new RecipientListEntryBox { Host = resolver })
            {
                // Segments are split on ';', and empty ones are skipped. "Name <addr>" gives the
                // name without quotes and the address, a bare address gives an empty name, "carl
                // cole" is looked up in the book and resolves to Carl Cole's address despite the
                // case, and an unknown word such as "nobody" is kept as given.
                box.Text = "Ann <ann@example.com>;  bob@example.com ; carl cole;;\"Dee D\" <dee@example.com>; nobody";
                var recipients = box.GetRecipients();
                Assert.Equal(new[] { "ann@example.com", "bob@example.com", "carl@example.com", "dee@example.com", "nobody" }, recipients.Select(r => r.Filter).ToArray());
                Assert.Equal(new[] { "Ann", "", "Carl Cole", "Dee D", "" }, recipients.Select(r => r.DisplayName).ToArray());
                Assert.True(box.ContainsAddress("CARL@example.com"));
                // ContainsAddress compares addresses ignoring case, but does not match a name.
                Assert.False(box.ContainsAddress("carl"));
            }
        }
    }
}
