/*
 * Tests the ContactAddEdit dialog through its named controls: when OK is enabled, how the email
 * slot combo maps to entries of the contact's AddressList, and what OK writes back into the
 * contact. Open shows the dialog without a modal loop, so the test keeps running while it is open.
 * Type puts text into a box the way a keystroke would.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Obrabex.Sdx.Common;
using Obrabex.Sdx.ControlsLibrary;
using Xunit;

namespace Obrabex.Sdx.Controls.Tests
{
    public class ContactAddEditTests
    {
        /// <summary>
        /// Sets the text, then raises OnKeyUp with an arbitrary key, so code that reacts to key-up
        /// sees the new value too. It is internal because ContactsViewerTests types into the
        /// dialogs it answers with it.
        /// </summary>
        internal static void Type(Control box, string text)
        {
            box.Text = text;
            Ui.Raise(box, "OnKeyUp", new KeyEventArgs(Keys.A));
        }

        private static ContactAddEdit Open(ContactAddEdit dialog)
        {
            // Show rather than ShowDialog, so this returns and the test can act on the open
            // dialog.
            dialog.Show();
            Ui.Pump();
            return dialog;
        }

        [Fact]
        public void NewContactWithNameAndIdGivesOneEmailAddress()
        {
            using (var dialog = Open(new ContactAddEdit()))
            {
                var ok = Ui.Find<Button>(dialog, "buttonOk");
                Type(Ui.Find<TextBox>(dialog, "textBoxFirst"), "Ann");
                // A first name alone enables OK, even while the email box is still empty.
                Assert.True(ok.Enabled);
                Type(Ui.Find<TextBox>(dialog, "textBoxEmail"), "ann@example.com");
                Type(Ui.Find<TextBox>(dialog, "textBoxDisplayAs"), "Ann B");
                Assert.True(ok.Enabled);
                ok.PerformClick();
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                Assert.Equal("Ann", dialog.Contact.ToString());
                var address = Assert.Single(dialog.Contact.AddressList);
                // The only address of a new contact gets AddressType.Email and becomes its
                // PrimaryAddress.
                Assert.Equal(AddressType.Email, address.Type);
                Assert.Equal("ann@example.com", dialog.Contact.PrimaryAddress.EmailAddress);
                Assert.Equal("Ann B <ann@example.com>", address.ToString());
            }
        }

        [Fact]
        public void BadIdOrNoNameKeepsOkDisabled()
        {
            using (var dialog = Open(new ContactAddEdit()))
            {
                var ok = Ui.Find<Button>(dialog, "buttonOk");
                var email = Ui.Find<TextBox>(dialog, "textBoxEmail");
                Type(email, "ann@example.com");
                // A valid address with no name keeps OK disabled.
                Assert.False(ok.Enabled);
                Type(Ui.Find<TextBox>(dialog, "textBoxFirst"), "Ann");
                Assert.True(ok.Enabled);
                Type(email, "not an id");
                Assert.False(ok.Enabled);
                // errorProvider is private and read by reflection, so renaming that field breaks
                // this line.
                var errors = (ErrorProvider)typeof(ContactAddEdit).GetField("errorProvider", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                Assert.NotEqual("", errors.GetError(email));
                Type(email, "*@example.com");
                // A wildcard local part such as "*@example.com" counts as a valid id, and its
                // error text goes back to "".
                Assert.True(ok.Enabled);
                Assert.Equal("", errors.GetError(email));
            }
        }

        [Fact]
        public void EditingPutsEachAddressInItsSlotAndWritesThemBack()
        {
            // One Email and two Secondary entries: slot 0 shows the Email entry, and slots 1 and 2
            // show the Secondary entries in list order.
            var contact = new SdxContact { FirstName = "Bob" };
            contact.AddAddress(new SdxAddressEntry { EmailAddress = "one@example.com", Type = AddressType.Email });
            contact.AddAddress(new SdxAddressEntry { EmailAddress = "two@example.com", Type = AddressType.Secondary });
            contact.AddAddress(new SdxAddressEntry { EmailAddress = "three@example.com", Type = AddressType.Secondary });
            using (var dialog = Open(new ContactAddEdit(contact)))
            {
                var slot = Ui.Find<ComboBox>(dialog, "emailType");
                var email = Ui.Find<TextBox>(dialog, "textBoxEmail");
                Assert.Equal("one@example.com", email.Text);
                // Changing SelectedIndex alone, with no typing, swaps the text in the email box.
                slot.SelectedIndex = 2;
                Assert.Equal("three@example.com", email.Text);
                slot.SelectedIndex = 1;
                Assert.Equal("two@example.com", email.Text);
                Type(email, "changed@example.com");
                Ui.Find<Button>(dialog, "buttonOk").PerformClick();

                // OK writes into the contact that was passed in: still three entries, the primary
                // unchanged, and the second entry has the new address and keeps its Secondary
                // type.
                Assert.Equal(3, contact.AddressList.Count);
                Assert.Equal("one@example.com", contact.PrimaryAddress.EmailAddress);
                Assert.Equal("changed@example.com", contact.AddressList[1].EmailAddress);
                Assert.Equal(AddressType.Secondary, contact.AddressList[1].Type);
            }
        }

        [Fact]
        public void ImportedContactShowsItsPrimaryOnce()
        {
            // Entries typed Default and User, not Email and Secondary: the Default entry fills
            // slot 0 and is not shown again, the User entry fills slot 1, and slot 2 stays empty.
            var contact = new SdxContact { FirstName = "Cy" };
            contact.AddAddress(new SdxAddressEntry { EmailAddress = "main@example.com", Type = AddressType.Default });
            contact.AddAddress(new SdxAddressEntry { EmailAddress = "other@example.com", Type = AddressType.User });
            using (var dialog = Open(new ContactAddEdit(contact)))
            {
                var slot = Ui.Find<ComboBox>(dialog, "emailType");
                var email = Ui.Find<TextBox>(dialog, "textBoxEmail");
                Assert.Equal("main@example.com", email.Text);
                slot.SelectedIndex = 1;
                Assert.Equal("other@example.com", email.Text);
                slot.SelectedIndex = 2;
                Assert.Equal("", email.Text);
            }
        }
    }
}
