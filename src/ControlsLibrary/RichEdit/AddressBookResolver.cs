using System;
using System.Collections.Generic;
using Obrabex.Sdx.Client.Tray;
using Obrabex.Sdx.Common;

namespace Obrabex.Sdx.ControlsLibrary.RichEdit
{
    /// <summary>
    /// The recipient box's host: loads the signed-in user's address book through the tray service
    /// and finds contacts by name or address.
    /// </summary>
    public class AddressBookResolver
    {
        private List<SdxContact> _contacts;

        /// <summary>
        /// Loads the address book, or keeps the one loaded unless reload is set. Nobody signed in,
        /// or the client service not running, gives an empty book.
        /// </summary>
        public void Load(bool reload)
        {
            if (_contacts != null && !reload)
                return;
            var service = TrayServiceFactory.CreateService();
            try
            {
                _contacts = service.Session.IsUserSignedIn()
                    ? new List<SdxContact>(service.AddressBook.GetContacts())
                    : new List<SdxContact>();
            }
            catch (System.Runtime.Remoting.RemotingException)
            {
                _contacts = new List<SdxContact>();
            }
        }

        private List<SdxContact> Contacts
        {
            get
            {
                Load(false);
                return _contacts;
            }
        }

        /// <summary>
        /// The address-book entries ("Display &lt;address&gt;" of each address of each contact)
        /// whose name or address starts with the text.
        /// </summary>
        public IEnumerable<string> Complete(string prefix)
        {
            foreach (var contact in Contacts)
            {
                foreach (var address in contact.AddressList)
                {
                    if (StartsWith(contact.ToString(), prefix) || StartsWith(address.DisplayAs, prefix) || StartsWith(address.EmailAddress, prefix))
                        yield return RecipientListEntryBox.Format(address.EmailAddress, contact.ToString());
                }
            }
        }

        /// <summary>
        /// The contact whose name or one of whose addresses is the text, with the address that
        /// matched (the primary one for a name); null when there is none.
        /// </summary>
        public SdxAddressEntry Resolve(string text, out SdxContact found)
        {
            found = null;
            text = text.Trim();
            foreach (var contact in Contacts)
            {
                foreach (var address in contact.AddressList)
                {
                    if (string.Equals(address.EmailAddress, text, StringComparison.OrdinalIgnoreCase))
                    {
                        found = contact;
                        return address;
                    }
                }
            }
            foreach (var contact in Contacts)
            {
                if (string.Equals(contact.ToString(), text, StringComparison.OrdinalIgnoreCase) && contact.AddressList.Count > 0)
                {
                    found = contact;
                    return contact.PrimaryAddress ?? contact.AddressList[0];
                }
            }
            return null;
        }

        private static bool StartsWith(string value, string prefix)
        {
            return !string.IsNullOrEmpty(value) && value.StartsWith(prefix, StringComparison.OrdinalIgnoreCase);
        }
    }
}
