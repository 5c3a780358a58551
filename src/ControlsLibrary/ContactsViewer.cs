/*
 * Runs a modal dialog where the user picks recipients from up to three contact sources: the
 * signed-in user's Switch address book, read through a tray service; Outlook contacts; and a
 * global address list search. The public constructor loads any starting recipients and subscribes
 * to two static SystemTrayMonitor events so the Switch list is redrawn on login and on
 * process-state changes. It then gives all three lists one shared column sorter and draws the
 * Switch list. The To button and double-click copy selected contacts into the recipient box.
 * Contacts taken from the Outlook or GAL tabs are also saved to the Switch address book when none
 * of their addresses is already there. Outlook loading and GAL search start from pool threads and
 * update the lists through FormsHelper.Invoke; Changed and AddressBookChanged tell the caller what
 * was modified.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Obrabex.Sdx.Client.Tray;
using Obrabex.Sdx.Common;
using Obrabex.Sdx.ClientServer.CSLib.cp.v1;
using Obrabex.Sdx.ControlsLibrary.TaskDialog;
using Obrabex.Sdx.Controls;
using Obrabex.Sdx.ControlsLibrary.RichEdit;

namespace Obrabex.Sdx.ControlsLibrary
{    
    /// <summary>
    /// This control presents a contacts viewer including GAL
    /// </summary>
    public partial class ContactsViewer : Form
    {        
        /// <summary>
        /// Becomes true on any text change in the recipient box after construction; it is never
        /// reset to false here.
        /// </summary>
        public bool Changed { get; internal set; }

        /// <summary>
        /// Set when this dialog adds, edits or deletes an address-book contact, including the
        /// automatic save of Outlook or GAL picks. It is hidden from the designer property grid.
        /// </summary>
        [Browsable(false)]
        public bool AddressBookChanged { get; private set; }

        /// <summary>
        /// Makes Dispose remove the static event handlers only once, even if Dispose is called
        /// again.
        /// </summary>
        bool m_disposed;

        /// <summary>
        /// Holds the contact list as it was last read by DrawObrabexContacts; each redraw replaces
        /// it.
        /// </summary>
        public List<SdxContact> _obrabexContacts;
        /// <summary>
        /// Becomes null when no user is signed in or the service cannot be reached; in both cases
        /// the Add, Edit and Delete buttons are disabled.
        /// </summary>
        private Common.ITrayServices _clientService;

        /// <summary>
        /// Reads and writes the recipient box directly, so it holds no copy of its own; the setter
        /// needs a non-null list because it calls ToArray.
        /// </summary>
        public List<RecipientInfo> Recipients
        {
            get { return recipientListEntryBox.GetRecipients(); }
            set { recipientListEntryBox.SetRecipients(value.ToArray(), true); }
        }

        /// <summary>
        /// Chains to the private constructor first, so the controls exist before recipients are set
        /// or the lists are filled.
        /// </summary>
        public ContactsViewer(List<RecipientInfo> recipients)
            : this()
        {

            if (recipients != null)
                Recipients = recipients;

            // These are static events, so Dispose must unsubscribe them; otherwise they would keep
            // calling into a closed form.
            SystemTrayMonitor.Login += new EventHandler<UserLoginEventsArgs>(SystemTrayMonitor_OnUserLogin);
            SystemTrayMonitor.ProcessStateChanged += new System.EventHandler(SystemTrayMonitor_OnTrayStarted);

            // A single sorter instance serves all three lists, so each list's Sort call uses the
            // same ascending comparison.
            var listViewItemSorter = new ListViewColumnSorter();
            listViewItemSorter.SortOrder = SortOrder.Ascending;
            listViewObrabexContacts.ListViewItemSorter = listViewItemSorter;
            listViewOutlookContacts.ListViewItemSorter = listViewItemSorter;
            listViewGalContacts.ListViewItemSorter = listViewItemSorter;

            DrawObrabexContacts();


            // Subscribed only after the initial recipients are set, so loading them does not mark
            // the dialog as Changed.
            this.recipientListEntryBox.TextChanged += RecipientListTextChanged;
        }

        void RecipientListTextChanged(object sender, EventArgs e)
        {
            Changed = true;
        }

        /// <summary>
        /// Removes the Outlook and GAL tabs when those sources are unavailable. The tab-name
        /// switches elsewhere then see only the tabs that remain.
        /// </summary>
        ContactsViewer()
        {
            InitializeComponent();

            // Applies GUIHelpers theming only when the Windows major version is 6 or higher.
            if (Environment.OSVersion.Version.Major >= 6)
                GUIHelpers.SetThemeOnControls(Controls);

            if (!MicrosoftContacts.OutlookAvailable)
                tabControlContacts.TabPages.Remove(tabPageOutlook);

            if (!MicrosoftContacts.GALAvailable)
                tabControlContacts.TabPages.Remove(tabPageGAL);
        }

        /// <summary>
        /// Redraws the Switch list through FormsHelper.Invoke with this form when a user logs in.
        /// </summary>
        void SystemTrayMonitor_OnUserLogin(object sender, UserLoginEventsArgs args)
        {
            FormsHelper.Invoke(this, new FormsHelper.func(DrawObrabexContacts));
        }

        /// <summary>
        /// If the event arrives after the form is disposed, the ObjectDisposedException is
        /// swallowed so the monitor does not see the error.
        /// </summary>
        void SystemTrayMonitor_OnTrayStarted(object sender, EventArgs args)
        {
            try
            {
                FormsHelper.Invoke(this, new FormsHelper.func(DrawObrabexContacts));
            }
            catch (ObjectDisposedException) { }  
        }

        /// <summary>
        /// Rebuilds the Switch list and enables its buttons only for a signed-in user. Otherwise
        /// the list is cleared and disabled, and _clientService is set to null, which
        /// AddContactToAddressBook relies on to skip saving. It is null as well after the warning
        /// that the client service is not running.
        /// </summary>
        public void DrawObrabexContacts()
        {
            try
            {
                _clientService = TrayServiceFactory.CreateService();
                // With no signed-in user, the list is emptied and disabled, and the maintenance
                // buttons are turned off before returning.
                if (!_clientService.Session.IsUserSignedIn())
                {
                    listViewObrabexContacts.Enabled = false;
                    lblWarning.Visible = true;

                    listViewObrabexContacts.Items.Clear();
                    buttonAdd.Enabled = false;
                    buttonEdit.Enabled = false;
                    buttonDelete.Enabled = false;
                    _clientService = null;
                    return;
                }
                _clientService = TrayServiceFactory.CreateService();
                lblWarning.Visible = false;            
                listViewObrabexContacts.Enabled = true;
                buttonAdd.Enabled = true;
                buttonEdit.Enabled = true;
                buttonDelete.Enabled = true;

                // Captures the selected contact before Items.Clear so that, after reloading, the
                // row with the same Guid is selected again.
                var obrabexContact = new SdxContact();
                if (listViewObrabexContacts.SelectedItems.Count > 0)
                    obrabexContact = listViewObrabexContacts.SelectedItems[0].Tag as SdxContact;

                listViewObrabexContacts.Items.Clear();
                _obrabexContacts = _clientService.AddressBook.GetContacts() as List<SdxContact>;

                foreach (var contact in _obrabexContacts)
                {
                    var lvi = new ListViewItem(contact.ToString()) { Tag = contact };

                    // A contact with no primary address shows an empty Email cell, and a null
                    // company shows an empty Company cell.
                    var address = contact.PrimaryAddress != null ? contact.PrimaryAddress.EmailAddress : string.Empty;
                    lvi.SubItems.Add(address);
                    lvi.SubItems.Add(contact.Company ?? string.Empty);

                    if (obrabexContact.Guid == contact.Guid)
                        lvi.Selected = true;

                    listViewObrabexContacts.Items.Add(lvi);
                }
                listViewObrabexContacts.Sort();
            }
            catch (System.Runtime.Remoting.RemotingException)
            {
                MessageBox.Show(this, "Failed to load Switch Contacts the Obrabex Client Service is not running", "Obrabex Switch", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                listViewObrabexContacts.Items.Clear();
                buttonAdd.Enabled = false;
                buttonEdit.Enabled = false;
                buttonDelete.Enabled = false;
                _clientService = null;
            }
        }

        /// <summary>
        /// The state is null when this is queued from a tab change, giving refresh false. The
        /// Refresh button passes true. The flag is handed to MicrosoftContacts.GetOutlookContacts.
        /// </summary>
        void DrawOutlookContacts(object state)
        {
            bool refresh = false;
            if (state != null)
                refresh = (bool)state;

            // Both the fetch and the list rebuild run inside the FormsHelper.Invoke callback, so
            // the list is cleared and refilled in one step.
            FormsHelper.Invoke(this, () =>
            {
                listViewOutlookContacts.Items.Clear();
                foreach (var contact in MicrosoftContacts.GetOutlookContacts(refresh))
                {
                    var lvi = new ListViewItem(contact.ToString()) { Tag = contact };
                    lvi.SubItems.Add(contact.Email);
                    lvi.SubItems.Add(contact.Company);
                    listViewOutlookContacts.Items.Add(lvi);
                }
                listViewOutlookContacts.Sort();
            });
        }

        /// <summary>
        /// Shows one radio button per address, with ids starting at 100. For example, three
        /// addresses get ids 100, 101 and 102; picking the second returns 101, which gives index 1.
        /// Any result other than 1 (OK) returns null, so the caller adds nothing.
        /// </summary>
        private RecipientInfo SelectContactEmail(SdxContact contact)
        {
            var buttons = new List<TaskDialogButton>();

            for (var i = 0; i < contact.Adresses.Count; i++)
            {
                var recipientButton = new TaskDialogButton()
                {
                    ButtonText = string.Format("{0} <{1}>", contact.Adresses[i].DisplayAs, contact.Adresses[i].EmailAddress),
                    ButtonId = 100 + i
                };

                buttons.Add(recipientButton);
            }
        
            var message = string.Format("\"{0}\" has multiple email addresses please select which one you want to use", contact);

            var taskDialog = new TaskDialog.TaskDialog
            {
                MainIcon = TaskDialogIcon.Information,
                RadioButtons = buttons.ToArray(),
                CommonButtons = TaskDialogCommonButtons.Ok | TaskDialogCommonButtons.Cancel,
                Content = message,
                MainInstruction = "Select email address",
                AllowDialogCancellation = true,
                FooterIcon = TaskDialogIcon.None,
                WindowTitle = "Add Contact",
                DefaultButton = 1,
            };

            var dialog = new EmulateTaskDialog(taskDialog);
            dialog.ShowDialog(this);

            if (dialog.TaskDialogResult == 1)
            {
                var index = dialog.TaskDialogRadioButtonResult - 100;
                // A radio result outside the address range throws instead of indexing past the
                // list.
                if (index < 0 || index >= contact.Adresses.Count)
                    throw new InvalidOperationException("Address selection out of bounds");

                return new RecipientInfo()
                {
                    DisplayName = contact.Adresses[index].ToString(),
                    Filter = contact.Adresses[index].EmailAddress
                };

            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Chooses the list from the selected tab's Name, which must match the designer names. An
        /// unknown tab leaves view null and nothing happens.
        /// </summary>
        void buttonTo_Click(object sender, EventArgs e)
        {
            ListView view = null;

            switch (tabControlContacts.SelectedTab.Name)
            {
                case "tabPageObrabex":
                    view = listViewObrabexContacts;
                    break;
                case "tabPageOutlook":
                    view = listViewOutlookContacts;
                    break;
                case "tabPageGAL":
                    view = listViewGalContacts;
                    break;
            }

            if (view == null) return;

            foreach (ListViewItem item in view.SelectedItems)
            {
                var contact = item.Tag as SdxContact;          
                // Rows whose Tag is not an SdxContact are skipped.
                if (contact == null) continue;

                switch (tabControlContacts.SelectedTab.Name)
                {
                    case "tabPageObrabex":
                        AddContactToRecipientList(contact);
                        break;
                    // Outlook and GAL picks also go into the Switch address book; picks from the
                    // Switch tab are already stored there.
                    default:
                        AddContactToRecipientList(contact);
                        AddContactToAddressBook(contact);
                        break;
                }
            }
        }

        /// <summary>
        /// A contact with more than one address triggers the chooser. Otherwise its only address is
        /// used, and a contact without one adds nothing. The address is skipped if the recipient box
        /// already holds it, so picking the same contact twice adds no duplicate.
        /// </summary>
        void AddContactToRecipientList(SdxContact contact)
        {
            var recipient = contact.AddressList.Count > 1 ?
                SelectContactEmail(contact) :
                contact.AddressList.Count == 1 ? new RecipientInfo(contact.AddressList[0].EmailAddress, contact.ToString()) : null;

            if (recipient != null && !this.recipientListEntryBox.ContainsAddress(recipient.Filter))
                this.recipientListEntryBox.Add(recipient);
        }

        /// <summary>
        /// Does nothing without a service. It checks each address in turn and stops at the first
        /// match, so a contact with addresses a and b is not added if b is already stored. It does
        /// not redraw the Switch list; that happens the next time its tab is selected.
        /// </summary>
        void AddContactToAddressBook(SdxContact contact)
        {
            if (_clientService == null)
                return;

            SdxContact localContact = null;
            foreach (var address in contact.AddressList)
            {
                localContact = _clientService.AddressBook.FindContactByEmail(address.EmailAddress);
                if (localContact != null)
                    break;
            }

            if (localContact != null)
                return;

            _clientService.AddressBook.AddContact(contact);
            AddressBookChanged = true;

        }

        /// <summary>
        /// The list is redrawn whether the dialog was confirmed or cancelled, and the editor is
        /// closed and disposed afterwards.
        /// </summary>
        void buttonAdd_Click(object sender, EventArgs e)
        {
            var addContact = new ContactAddEdit();

            if (addContact.ShowDialog() == DialogResult.OK)
            {
                _clientService.AddressBook.AddContact(addContact.Contact);
                AddressBookChanged = true;
            }

            DrawObrabexContacts();
            addContact.Close();
            addContact.Dispose();
        }

        /// <summary>
        /// Only the first selected row is edited. After a save, the recipient box's address book is
        /// reloaded as well as the list.
        /// </summary>
        void buttonEdit_Click(object sender, EventArgs e)
        {
            if (listViewObrabexContacts.SelectedItems.Count <= 0) return;

            var contact = listViewObrabexContacts.SelectedItems[0].Tag as SdxContact;
            var addContact = new ContactAddEdit(contact);

            if (addContact.ShowDialog() == DialogResult.OK)
            {
                _clientService.AddressBook.EditContact(addContact.Contact);
                AddressBookChanged = true;
                recipientListEntryBox.LoadAddressbook(true);
            }
            addContact.Close();
            addContact.Dispose();
            DrawObrabexContacts();
        }

        /// <summary>
        /// Shows the contact's name when exactly one row is selected, "unknown" if that row has no
        /// SdxContact, and a general phrase for several rows. The list is redrawn after either
        /// answer.
        /// </summary>
        void buttonDelete_Click(object sender, EventArgs e)
        {
            if (listViewObrabexContacts.SelectedItems.Count <= 0) return;

            string contactName = "unknown";
            if (listViewObrabexContacts.SelectedItems.Count == 1)
            {
                var contact = listViewObrabexContacts.SelectedItems[0].Tag as SdxContact;
                if (contact != null)
                    contactName = contact.ToString();
            }
            else
            {
                contactName = "the selected contacts";
            }

            var result = MessageBox.Show(this, string.Format("Are you sure you want to delete {0} ?", contactName), "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                foreach (ListViewItem item in listViewObrabexContacts.SelectedItems)
                {
                    // Deletes every selected row, not just the first.
                    _clientService.AddressBook.DeleteContact(item.Tag as SdxContact);
                }
                AddressBookChanged = true;
            }
            DrawObrabexContacts();
        }

        void buttonRefresh_Click(object sender, EventArgs e)
        {
            DrawOutlookContacts(true);
        }

        /// <summary>
        /// The Switch list redraws on the UI thread. Outlook loading is queued with a null state,
        /// so refresh is false. The GAL tab waits until a search is run.
        /// </summary>
        void tabControlContacts_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (tabControlContacts.SelectedTab.Name)
            {
                case "tabPageObrabex":
                    DrawObrabexContacts();
                    break;
                case "tabPageOutlook":
                    ThreadPool.QueueUserWorkItem(DrawOutlookContacts);
                    break;
            }
        }

        void buttonSearch_Click(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(textBoxGalSearch.Text.Trim()))
                return;

            pbProgressIndicator.Visible = true;
            listViewGalContacts.Items.Clear();
            // The GAL search runs on a pool thread, and each row is added through
            // FormsHelper.Invoke because the list view may only be touched on the UI thread. The
            // indicator is hidden only after the last row is added.
            // The search text is read here on the UI thread, as it was checked above.
            var search = textBoxGalSearch.Text;
            ThreadPool.QueueUserWorkItem((state) =>
                {
                    foreach (var contact in MicrosoftContacts.SearchGALContacts(search))
                    {
                        var lvi = new ListViewItem(contact.ToString()) { Tag = contact };
                        lvi.SubItems.Add(contact.Email);
                        lvi.SubItems.Add(contact.Company);
                        FormsHelper.Invoke<ListViewItem>(this, () => listViewGalContacts.Items.Add(lvi));
                    }

                    FormsHelper.Invoke(this, () =>
                        {
                            listViewGalContacts.Sort();
                            pbProgressIndicator.Visible = false;
                        });
                });
        }

        /// <summary>
        /// Enter starts the same search as the Search button; e.Handled stays false.
        /// </summary>
        void textBoxGalSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter)
                return;

            this.buttonSearch_Click(sender, EventArgs.Empty);
            e.Handled = false;
        }

        /// <summary>
        /// The same for all three lists. buttonTo_Click ignores the sender and works from the
        /// selected tab.
        /// </summary>
        void listContacts_DoubleClick(object sender, EventArgs e)
        {
            buttonTo_Click(sender, e);
        }

        /// <summary>
        /// Because buttonOk is the AcceptButton, Enter in the GAL search box can land here. The
        /// search then runs instead, and setting DialogResult to None overrides the button's OK so
        /// the dialog stays open.
        /// </summary>
        void buttonOk_Click(object sender, EventArgs e)
        {
            if (textBoxGalSearch.Focused)
            {
                this.buttonSearch_Click(sender, e);
                DialogResult = DialogResult.None;
                return;
            }

            // In any other case, the button's DialogResult OK closes the form, and the wait cursor
            // shows until it does.
            this.Cursor = Cursors.WaitCursor;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Loads the address book into the recipient box after the base load has run.
            this.recipientListEntryBox.LoadAddressbook(true);
        }

        private void listViewObrabexContacts_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData compares the full key with modifiers, so Shift+Delete or Ctrl+Delete does
            // not start a delete.
            if (e.KeyData == Keys.Delete)
            {
                buttonDelete_Click(sender, e);
            }
        }
    }
}
