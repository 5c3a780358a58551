/*
 * Tests MicrosoftContacts and the contacts viewer against file sources set through
 * ContactsSupport.Sources: an XML export for Outlook and an LDIF text for the directory (GAL).
 * Outlook contacts are listed only when they have an address, and Exchange-type addresses are
 * resolved through the directory. Availability depends on a source file being present and on a
 * user setting. Directory search matches names, keeps only entries with a nickname, and takes
 * search characters literally. The last test drives the viewer from both tabs into its recipients
 * and the saved address book.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Obrabex.Sdx.Client.Tray;
using Obrabex.Sdx.Common;
using Obrabex.Sdx.ControlsLibrary;
using Xunit;

namespace Obrabex.Sdx.Controls.Tests
{
    public class MicrosoftContactsTests
    {
        /// <summary>
        /// o1 carries an SMTP, an EX and an X400 address. o2 has no address. distlist is not a
        /// contact element. o3 has only a lowercase "smtp" address, in slot 2.
        /// </summary>
        private const string Outlook = @"<contacts>
  <contact EntryID='o1' FirstName='Olive' LastName='Oak' CompanyName='Oak Ltd' Email1AddressType='SMTP' Email1DisplayName='Olive Oak' Email1Address='olive@oak.example.com'
           Email2AddressType='EX' Email2DisplayName='Olive (Exchange)' Email2Address='/o=Example/cn=olive' Email3AddressType='X400' Email3Address='c=x;a=y' />
  <contact EntryID='o2' FirstName='Noah' LastName='Nomail' />
  <distlist />
  <contact EntryID='o3' FirstName='Pat' LastName='Pine' Email2AddressType='smtp' Email2Address='pat@pine.example.com' />
</contacts>";

        /// <summary>
        /// A domain entry, three person entries with a mailNickName, and one person entry with
        /// neither a nickname nor a user objectClass. The EX address of o1 above equals the
        /// legacyExchangeDN of Olive Oak here.
        /// </summary>
        private const string Ldif = @"dn: dc=example,dc=com
dc: example

dn: cn=Olive Oak,ou=People,dc=example,dc=com
objectClass: top
objectClass: user
objectCategory: person
cn: Olive Oak
name: Olive Oak
givenName: Olive
sn: Oak
mail: olive.oak@example.com
mailNickName: olive
company: Example Corp
legacyExchangeDN: /o=Example/cn=olive

dn: cn=Adam Ash,ou=People,dc=example,dc=com
objectClass: user
objectCategory: person
cn: Adam Ash
givenName: Adam
sn: Ash
mail: adam@example.com
mailNickName: adam
company: Example Corp

dn: cn=Star (*) Person,ou=People,dc=example,dc=com
objectClass: user
objectCategory: person
cn: Star (*) Person
givenName: Star
sn: Person
mail: star@example.com
mailNickName: star

dn: cn=No Nick,ou=People,dc=example,dc=com
objectCategory: person
cn: No Nick
mail: nonick@example.com
";

        private static string Write(string text)
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, text);
            return file;
        }

        [Fact]
        public void OutlookContactsWithAnAddressAreListedAndExchangeAddressesResolved()
        {
            var outlook = Write(Outlook);
            ContactsSupport.Sources(outlook, Write(Ldif));
            Assert.True(MicrosoftContacts.OutlookAvailable);
            var contacts = MicrosoftContacts.GetOutlookContacts(true);
            // Noah has no address and is dropped, and the distlist element is skipped. The
            // remaining contacts keep file order.
            Assert.Equal(new[] { "Olive Oak", "Pat Pine" }, contacts.Select(c => c.ToString()).ToArray());
            var olive = contacts[0];
            // The SMTP address comes first as Default. The EX address is replaced by the directory
            // mail of the entry with the matching legacyExchangeDN and typed User. The X400
            // address does not appear.
            Assert.Equal(new[] { "olive@oak.example.com", "olive.oak@example.com" }, olive.AddressList.Select(a => a.EmailAddress).ToArray());
            Assert.Equal(AddressType.Default, olive.AddressList[0].Type);
            Assert.Equal(AddressType.User, olive.AddressList[1].Type);
            // The address type is matched without regard to case, and an address in slot 2 can
            // still be the primary one.
            Assert.Equal("pat@pine.example.com", contacts[1].PrimaryAddress.EmailAddress);

            // Refresh reads the file again.
            File.WriteAllText(outlook, Outlook.Replace("Pine", "Palm"));
            // Passing true reads the file again, so the edited last name shows up.
            Assert.Equal("Pat Palm", MicrosoftContacts.GetOutlookContacts(true)[1].ToString());
        }

        [Fact]
        public void OutlookIsUnavailableWithoutItsFileOrWhenTheSettingDisablesIt()
        {
            // With no source files, both Outlook and the directory report unavailable.
            ContactsSupport.Sources(null, null);
            Assert.False(MicrosoftContacts.OutlookAvailable);
            Assert.False(MicrosoftContacts.GALAvailable);
            ContactsSupport.Sources(Write(Outlook), null);
            // The setting is static and shared, so the finally block restores it even when the
            // assertion fails.
            SdxUserSettings.DisableClientOutlook = true;
            try
            {
                Assert.False(MicrosoftContacts.OutlookAvailable);
            }
            finally
            {
                SdxUserSettings.DisableClientOutlook = false;
            }
        }

        [Fact]
        public void DirectorySearchMatchesPeopleWithANicknameSortedByName()
        {
            ContactsSupport.Sources(null, Write(Ldif));
            Assert.True(MicrosoftContacts.GALAvailable);
            // "o" matches Olive Oak and Star (*) Person but not Adam Ash. No Nick also contains an
            // "o" but has no nickname, so it is left out. Results are sorted by name.
            var found = MicrosoftContacts.SearchGALContacts("o");
            Assert.Equal(new[] { "Olive Oak", "Star (*) Person" }, found.Select(c => c.ToString()).ToArray());
            Assert.Equal("olive.oak@example.com", found[0].Email);
            Assert.Equal("Example Corp", found[0].Company);
            // "a" matches all three entries that have a nickname, in name order.
            Assert.Equal(new[] { "Adam Ash", "Olive Oak", "Star (*) Person" }, MicrosoftContacts.SearchGALContacts("a").Select(c => c.ToString()).ToArray());
        }

        [Fact]
        public void DirectorySearchTakesWildcardsAndParenthesesLiterally()
        {
            ContactsSupport.Sources(null, Write(Ldif));
            // The characters are matched as plain text: "(*)" and "*" find only the name that
            // contains them, and the filter-like text matches no name.
            Assert.Equal(new[] { "Star (*) Person" }, MicrosoftContacts.SearchGALContacts("(*)").Select(c => c.ToString()).ToArray());
            Assert.Equal(new[] { "Star (*) Person" }, MicrosoftContacts.SearchGALContacts("*").Select(c => c.ToString()).ToArray());
            Assert.Empty(MicrosoftContacts.SearchGALContacts("a)(cn=*"));
        }

        [Fact]
        public void ToOnAnOutlookOrDirectoryContactAddsItAndSavesItOnce()
        {
            // Sets up the tray folder for the given user, so the address book has somewhere to
            // save.
            ContactsSupport.NewTrayFolder("me@example.com");
            ContactsSupport.Sources(Write(Outlook), Write(Ldif));
            using (var viewer = ContactsSupport.Open(null))
            {
                var tabs = Ui.Find<TabControl>(viewer, "tabControlContacts");
                // Tab 1 holds Outlook contacts and tab 2 the directory search. The lists fill in
                // the background, hence the waits below.
                Assert.Equal(3, tabs.TabPages.Count);
                tabs.SelectedIndex = 1;
                var outlook = Ui.Find<ListView>(viewer, "listViewOutlookContacts");
                ContactsSupport.WaitFor(() => outlook.Items.Count == 2, 10);
                Assert.Equal("Pat Pine", outlook.Items[1].Text);
                outlook.Items[1].Selected = true;
                ContactsSupport.Click(viewer, "To ->");
                // Pressing To twice with the same selection still adds Pat only once, as the
                // recipient check below shows.
                ContactsSupport.Click(viewer, "To ->");

                tabs.SelectedIndex = 2;
                Ui.Find<TextBox>(viewer, "textBoxGalSearch").Text = "adam";
                ContactsSupport.Click(viewer, "Search");
                var gal = Ui.Find<ListView>(viewer, "listViewGalContacts");
                // The search is done only when its single result is listed and the progress
                // picture is hidden again.
                ContactsSupport.WaitFor(() => gal.Items.Count == 1 && !Ui.Find<PictureBox>(viewer, "pbProgressIndicator").Visible, 10);
                Assert.Equal("adam@example.com", gal.Items[0].SubItems[1].Text);
                gal.Items[0].Selected = true;
                ContactsSupport.Click(viewer, "To ->");

                // Recipients keep the order they were added in, each filtered by address. Both
                // contacts are saved to the tray address book once.
                Assert.Equal(new[] { "pat@pine.example.com", "adam@example.com" }, viewer.Recipients.Select(r => r.Filter).ToArray());
                Assert.True(viewer.AddressBookChanged);
                var saved = TrayServiceFactory.CreateService().AddressBook.GetContacts();
                Assert.Equal(new[] { "Pat Pine", "Adam Ash" }, saved.Select(c => c.ToString()).ToArray());
            }
        }
    }
}
