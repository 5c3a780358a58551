// Stand-ins for Obrabex.Sdx.Common's Outlook contact cache (OutlookContact, OutlookContacts) and
// the user setting SdxUserSettings.DisableClientOutlook, outside code that can't be had here.
using System;
using System.Collections.Generic;

namespace Obrabex.Sdx.Common
{
    /// <summary>
    /// A contact read from Outlook.
    /// </summary>
    public class OutlookContact : SdxContact
    {
        public string EntryID { get; set; }
        public DateTime LastModificationTime { get; set; }
        public string Suffix { get; set; }
    }

    /// <summary>
    /// Outlook contacts kept by EntryID, in the order they were added.
    /// </summary>
    public class OutlookContacts
    {
        private readonly List<OutlookContact> _contacts = new List<OutlookContact>();

        public bool Contains(string entryId)
        {
            return _contacts.Exists(c => c.EntryID == entryId);
        }

        public void Add(OutlookContact contact)
        {
            _contacts.Add(contact);
        }

        /// <summary>
        /// Replaces the contact of the same EntryID.
        /// </summary>
        public void Update(OutlookContact contact)
        {
            int index = _contacts.FindIndex(c => c.EntryID == contact.EntryID);
            if (index >= 0)
                _contacts[index] = contact;
        }

        public IList<OutlookContact> GetContacts()
        {
            return _contacts.AsReadOnly();
        }
    }

    /// <summary>
    /// The user's settings; DisableClientOutlook starts from the environment variable
    /// OBRABEX_DISABLE_CLIENT_OUTLOOK ("true" or "1"), off by default.
    /// </summary>
    public static class SdxUserSettings
    {
        private static bool _disableClientOutlook = IsOn(Environment.GetEnvironmentVariable("OBRABEX_DISABLE_CLIENT_OUTLOOK"));

        public static bool DisableClientOutlook
        {
            get { return _disableClientOutlook; }
            set { _disableClientOutlook = value; }
        }

        private static bool IsOn(string value)
        {
            return value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
        }
    }
}

namespace Obrabex.Common.Diagnostics
{
    /// <summary>
    /// Stand-in for Obrabex.Common.Diagnostics' ExceptionDumper: writes exceptions to the trace.
    /// </summary>
    public static class ExceptionDumper
    {
        public static void Dump(string context, Exception exception)
        {
            System.Diagnostics.Trace.WriteLine(context + " " + exception);
        }
    }
}
