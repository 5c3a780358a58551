// Stand-in for Obrabex.Sdx.Common's contact model (SdxContact, SdxAddressEntry, AddressType),
// outside code that can't be had here. Plain data that XmlSerializer can store.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Obrabex.Sdx.Common
{
    /// <summary>
    /// The kind of a contact's address. The primary address is Email, also called Default; the
    /// others are Secondary, also called User.
    /// </summary>
    public enum AddressType
    {
        Email = 0,
        Default = Email,
        Secondary = 1,
        User = Secondary
    }

    /// <summary>
    /// One address of a contact.
    /// </summary>
    public class SdxAddressEntry
    {
        public string DisplayAs { get; set; }
        public string EmailAddress { get; set; }
        public Guid EntryId { get; set; }
        public AddressType Type { get; set; }

        /// <summary>
        /// "Display &lt;address&gt;", or the address alone without a display name.
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(DisplayAs))
                return EmailAddress ?? string.Empty;
            return string.Format("{0} <{1}>", DisplayAs, EmailAddress);
        }
    }

    /// <summary>
    /// A contact with its names, company and addresses.
    /// </summary>
    public class SdxContact
    {
        private readonly List<SdxAddressEntry> _addresses = new List<SdxAddressEntry>();

        public SdxContact()
        {
            Guid = Guid.NewGuid();
        }

        public Guid Guid { get; set; }
        public string Title { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string Company { get; set; }
        public string DisplayAs { get; set; }

        public List<SdxAddressEntry> AddressList
        {
            get { return _addresses; }
        }

        /// <summary>
        /// The same list as AddressList.
        /// </summary>
        [XmlIgnore]
        public List<SdxAddressEntry> Adresses
        {
            get { return _addresses; }
        }

        /// <summary>
        /// The address of the primary type, or null.
        /// </summary>
        [XmlIgnore]
        public SdxAddressEntry PrimaryAddress
        {
            get { return _addresses.Find(a => a.Type == AddressType.Email); }
        }

        /// <summary>
        /// The primary address; setting it makes a primary entry when there is none.
        /// </summary>
        [XmlIgnore]
        public string Email
        {
            get { return PrimaryAddress != null ? PrimaryAddress.EmailAddress : string.Empty; }
            set
            {
                var primary = PrimaryAddress;
                if (primary != null)
                    primary.EmailAddress = value;
                else if (!string.IsNullOrEmpty(value))
                    AddAddress(new SdxAddressEntry { DisplayAs = ToString(), EmailAddress = value, EntryId = Guid.NewGuid(), Type = AddressType.Email });
            }
        }

        public void AddAddress(SdxAddressEntry entry)
        {
            if (entry == null)
                throw new ArgumentNullException("entry");
            _addresses.Add(entry);
        }

        /// <summary>
        /// The display name: DisplayAs, else the first, middle and last names; empty with no name.
        /// </summary>
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(DisplayAs))
                return DisplayAs;
            var parts = new List<string>();
            foreach (var name in new[] { FirstName, MiddleName, LastName })
                if (!string.IsNullOrEmpty(name) && name.Trim().Length > 0)
                    parts.Add(name.Trim());
            return string.Join(" ", parts.ToArray());
        }
    }
}
