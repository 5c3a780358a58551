/*
 * Detects whether a directory global address list and an Outlook application can be reached,
 * searches the directory for contacts, and reads the Outlook contacts folder into a cached
 * collection. Each public property runs a one-time detection that sets the availability flags.
 * GetOutlookContacts gets the application through OutlookInstance, turns each contact item into an
 * OutlookContact and adds its e-mail addresses; Exchange-type addresses are turned into SMTP
 * addresses by ExchangeResolver, which queries the directory. The contact cache and the
 * application instance are static, shared across calls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Obrabex.Common.Diagnostics;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Obrabex.Sdx.ControlsLibrary
{
    public static class MicrosoftContacts
    {
        /// <summary>
        /// Returns a boolean if Outlook is Avaliable
        /// </summary>
        public static bool OutlookAvailable
        {
            get
            {
                // Detection must run first; until it does, both flags are false.
                BuildWhatsAvailable();
                return _outlookAvaliable;
            }
        }

        /// <summary>
        /// Returns a boolean if Exchange Global Address List is availabel
        /// </summary>
        public static bool GALAvailable
        {
            get
            {
                BuildWhatsAvailable();
                return _GALAvaliable;
            }
        }

        /// <summary>
        /// Outlook Application Instance
        /// </summary>
        public static Outlook.Application OutlookInstance
        {
            get
            {
                BuildWhatsAvailable();
                // GetOutlookContacts clears the instance when it finishes, so this re-runs the
                // creation attempt; the result stays null when the user setting disables Outlook
                // or creation fails.
                if (_outlookApp == null)
                    IsOutlookAvailable();//attempt to create the instance
                return _outlookApp;
            }
        }

        private static readonly object _lock = new object();

        private static void BuildWhatsAvailable()
        {
            //we must do the Checks to see if Outlook and GAL are installed,this should only be done once.
            if (_gotWhatsAvaliable == false)
            {
                // Double-checked: the outer test skips the lock once detection is done, and the
                // inner test stops a second waiting thread from running the checks again.
                lock (_lock)
                {
                    if (_gotWhatsAvaliable == false)
                    {
                        IsGALAvailable();
                        IsOutlookAvailable();
                        // Set only after both checks have run.
                        _gotWhatsAvaliable = true;
                    }
                }
            }
        }

        private static bool _gotWhatsAvaliable = false;

        private static void IsGALAvailable()
        {
            try
            {
                // Any exception from creating the searcher or reading its search root path is
                // taken as no address list; success only shows that a directory root could be
                // read.
                System.DirectoryServices.DirectorySearcher directorySearcher = new System.DirectoryServices.DirectorySearcher();
                string path = directorySearcher.SearchRoot.Path;
                //we are in a domain which means that should have exchange
                _GALAvaliable = true;
            }
            catch
            {
                _GALAvaliable = false;
            }
        }

        private static bool _outlookAvaliable = false;
        private static bool _GALAvaliable = false;

        /// <summary>
        /// Escapes the characters that have a special meaning in an LDAP search filter.
        /// </summary>
        internal static string EscapeLdapFilterValue(string value)
        {
            // Null or empty input is returned unchanged.
            if (string.IsNullOrEmpty(value))
                return value;
            // Each special character becomes a backslash and its two hex digits, one character at
            // a time, so nothing is escaped twice; for example "a*b(c)" becomes "a\2ab\28c\29".
            var builder = new System.Text.StringBuilder(value.Length);
            foreach (char ch in value)
            {
                switch (ch)
                {
                    case '\\':
                        builder.Append("\\5c");
                        break;
                    case '*':
                        builder.Append("\\2a");
                        break;
                    case '(':
                        builder.Append("\\28");
                        break;
                    case ')':
                        builder.Append("\\29");
                        break;
                    case '\0':
                        builder.Append("\\00");
                        break;
                    default:
                        builder.Append(ch);
                        break;
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Searches every domain of the current forest and appends the matches. A failing domain is
        /// logged and skipped; a failure while enumerating the forest shows a message and returns
        /// what has been gathered so far. Never returns null.
        /// </summary>
        public static List<Common.SdxContact> SearchGALContacts(string search)
        {
            List<Common.SdxContact> contactList = new List<Common.SdxContact>();
            try
            {
                foreach (System.DirectoryServices.ActiveDirectory.Domain domain in System.DirectoryServices.ActiveDirectory.Forest.GetCurrentForest().Domains)
                {
                    try
                    {
                        using (var root = new System.DirectoryServices.DirectoryEntry("LDAP://" + domain.Name))//get the Root
                        using (System.DirectoryServices.DirectorySearcher deSearch = new System.DirectoryServices.DirectorySearcher(root))
                        {
                            // search the user by display name with email address
                            string filter = String.Format("(&(objectCategory=person)(mailNickName=*)(|(givenname=*{0}*)(cn=*{0}*)(sn=*{0}*)(mailNickName=*{0}*)))", EscapeLdapFilterValue(search));
                            deSearch.Filter = filter;

                            // Subtree scope searches every level below the domain root.
                            deSearch.SearchScope = System.DirectoryServices.SearchScope.Subtree;
                            deSearch.PropertiesToLoad.Add("cn");
                            deSearch.PropertiesToLoad.Add("givenName");
                            deSearch.PropertiesToLoad.Add("sn");
                            deSearch.PropertiesToLoad.Add("mail");
                            deSearch.PropertiesToLoad.Add("company");
                            deSearch.PropertyNamesOnly = true;
                            // Results are sorted by cn within one domain only; the combined list
                            // follows domain order.
                            deSearch.Sort.Direction = System.DirectoryServices.SortDirection.Ascending;
                            deSearch.Sort.PropertyName = "cn";

                            // The using block releases the result collection after the loop.
                            using (System.DirectoryServices.SearchResultCollection results = deSearch.FindAll())
                            foreach (System.DirectoryServices.SearchResult user in results)
                            {
                                // Values are read from each result's directory entry; an attribute
                                // with no value becomes an empty string.
                                contactList.Add(new Obrabex.Sdx.Common.SdxContact()
                                {
                                    FirstName = (string)user.GetDirectoryEntry().Properties["givenName"].Value ?? string.Empty,
                                    LastName = (string)user.GetDirectoryEntry().Properties["sn"].Value ?? string.Empty,
                                    DisplayAs = (string)user.GetDirectoryEntry().Properties["cn"].Value ?? string.Empty,
                                    Company = (string)user.GetDirectoryEntry().Properties["company"].Value ?? string.Empty,
                                    Email = (string)user.GetDirectoryEntry().Properties["mail"].Value ?? string.Empty
                                });
                            }
                        }
                    }
                    catch (Exception queryEx)
                    {
                        System.Diagnostics.Trace.WriteLine(String.Format("Problem searching Domain {0} error {1} : {2}", domain.Name, queryEx, queryEx.Message));
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Obrabex.Sdx.Controls.Properties.Resources.microsoftContactsGALErrorMsg);
                System.Diagnostics.Trace.WriteLine(String.Format("Problem Enumerating the Domains in the Forest {0}", ex.Message));
            }
            return contactList;
        }

        /// <summary>
        /// Contact cache kept across calls; created on first use and replaced when a refresh is
        /// asked for.
        /// </summary>
        static Obrabex.Sdx.Common.OutlookContacts OutlookContacts;

        private static void IsOutlookAvailable()
        {
            try
            {
                // The flag is cleared first, so a disabled setting or a failed creation leaves it
                // false. When the setting disables Outlook, the existing instance is left as it
                // was.
                _outlookAvaliable = false;
                if (Obrabex.Sdx.Common.SdxUserSettings.DisableClientOutlook)
                    return;
                // Creating the COM object throws when Outlook cannot be started, and the catch
                // below records it as not available.
                _outlookApp = new Outlook.ApplicationClass();
                _outlookAvaliable = true;//are we installed, else an exception is thrown
                
            }
            catch
            {
                _outlookAvaliable = false;
            }
        }

        private static Outlook.Application _outlookApp = null;

        /// <summary>
        /// Use this method to fetch all outlook contacts
        /// </summary>
        /// <returns>Collection of Outlook Contacts</returns>
        public static IList<Obrabex.Sdx.Common.OutlookContact> GetOutlookContacts()
        {
            // Reuses the existing cache.
            return GetOutlookContacts(false);
        }

        /// <summary>
        /// Use this method to fetch all outlook contacts
        /// </summary>
        /// <returns>Collection of Outlook Contacts</returns>
        public static IList<Obrabex.Sdx.Common.OutlookContact> GetOutlookContacts(bool refresh)
        {
            // Without a refresh, this method only adds or updates entries, so contacts removed
            // from Outlook stay in the cache.
            if (refresh || OutlookContacts == null)
                OutlookContacts = new Obrabex.Sdx.Common.OutlookContacts();
            try
            {
                var specialFolder = OutlookInstance.GetNamespace("MAPI").GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts);
                var items = specialFolder.Items;
                // The COM Items collection is indexed from 1, so the loop runs from 1 up to and
                // including Count.
                for (var count = 1; count <= items.Count; count++)
                {
                    // Items that are not contacts fail the cast and are skipped.
                    var item = items[count] as Outlook.ContactItem;
                    if (item == null)
                        continue;
                    var c = GetContact(item);
                    // Contacts with no usable address come back as null and are skipped.
                    if (c == null) 
                        continue;
                    // Entries are keyed by EntryID, so a contact read again replaces its earlier
                    // data rather than being added twice.
                    if (OutlookContacts.Contains(c.EntryID))
                    {
                        OutlookContacts.Update(c);
                    }
                    else
                    {
                        OutlookContacts.Add(c);
                    }
                }
            }
            catch (Exception e)
            {
                // Contacts read before the failure stay in the cache and are still returned.
                ExceptionDumper.Dump("[GetOutlookContacts]", e);
                MessageBox.Show(Obrabex.Sdx.Controls.Properties.Resources.microsoftContactsOutlookErrorMsg);
            }
            finally
            {
                // Clearing the instance makes the next OutlookInstance access create a new
                // application.
                _outlookApp = null;
            }
            return OutlookContacts.GetContacts();
        }

        private static Obrabex.Sdx.Common.OutlookContact GetContact(Outlook.ContactItem item)
        {
            var c = new Obrabex.Sdx.Common.OutlookContact
                {
                    EntryID = item.EntryID,
                    LastModificationTime = item.LastModificationTime,
                    Title = item.Title,
                    FirstName = item.FirstName,
                    MiddleName = item.MiddleName,
                    LastName = item.LastName,
                    Suffix = item.Suffix,
                    Company = item.CompanyName
                };
            AddOutlookEmailsToContact(c, item);
            // Null when none of the three addresses gave an entry.
            return c.AddressList.Count > 0 ? c : null;
        }

        private static Obrabex.Sdx.Common.SdxAddressEntry GetAddressEntry(string addressType, string displayAs, string email)
        {
            Obrabex.Sdx.Common.SdxAddressEntry result = null;
            // Only two types give an entry. "SMTP" is used as is, with a new Guid as its id; "EX"
            // holds a directory distinguished name that is looked up to find the SMTP address, and
            // gives null when the lookup finds none. Every other type gives null. Callers pass
            // only non-empty types, since a null type would throw here.
            switch (addressType.ToLowerInvariant())
            {
                case "smtp":
                    result = new Obrabex.Sdx.Common.SdxAddressEntry { DisplayAs = displayAs, EmailAddress = email, EntryId = Guid.NewGuid() };
                    break;
                case "ex"://resolve this
                    // A new resolver is created for each lookup and disposed straight after.
                    using (var resolver = new ExchangeResolver())
                    {
                        result = resolver.GetExchangeUser(email);
                    }
                    break;
            }
            return result;
        }

        private static void AddOutlookEmailsToContact(Obrabex.Sdx.Common.SdxContact obrabexContact, Outlook.ContactItem outlookContact)
        {
            try
            {
                if (string.IsNullOrEmpty(outlookContact.Email1AddressType) == false)
                {
                    var entry = GetAddressEntry(outlookContact.Email1AddressType, outlookContact.Email1DisplayName, outlookContact.Email1Address);
                    if (entry != null)
                    {
                        // The first address added becomes Default and later ones User; if Email1
                        // gives no entry, Email2 becomes Default.
                        entry.Type = obrabexContact.AddressList.Count == 0 ? Common.AddressType.Default : Common.AddressType.User;
                        obrabexContact.AddAddress(entry);
                    }
                }

                if (string.IsNullOrEmpty(outlookContact.Email2AddressType) == false)
                {
                    var entry = GetAddressEntry(outlookContact.Email2AddressType, outlookContact.Email2DisplayName, outlookContact.Email2Address);
                    if (entry != null)
                    {
                        entry.Type = obrabexContact.AddressList.Count == 0 ? Common.AddressType.Default : Common.AddressType.User;
                        obrabexContact.AddAddress(entry);
                    }
                }

                if (string.IsNullOrEmpty(outlookContact.Email3AddressType) == false)
                {
                    var entry = GetAddressEntry(outlookContact.Email3AddressType, outlookContact.Email3DisplayName, outlookContact.Email3Address);
                    if (entry != null)
                    {
                        entry.Type = obrabexContact.AddressList.Count == 0 ? Common.AddressType.Default : Common.AddressType.User;
                        obrabexContact.AddAddress(entry);
                    }
                }
            }
            catch (Exception e)
            {
                // Addresses added before the exception are kept, so the contact may hold only some
                // of its addresses.
                ExceptionDumper.Dump("[AddOutlookEmailsToContact]", e);
            }
        }
    }

    /// <summary>
    /// Class that allows you to search the exchange global address list for a user
    /// </summary>
    class ExchangeResolver : IDisposable
    {
        /// <summary>
        /// Searches for a user in the Exchange Global Address List
        /// </summary>
        /// <param name="emailAddress">email address to search for</param>
        /// <returns>Contact of that email address or null</returns>
        public Obrabex.Sdx.Common.SdxAddressEntry GetExchangeUser(string emailAddress)
        {
            // Returns null when no directory user has this DN or the user has no mail value.
            return SearchGlobalAddressList(emailAddress);
        }

        #region Private Methods

        /// <summary>
        /// For Exchange users, search the Global Address List, A.D
        /// </summary>
        private Obrabex.Sdx.Common.SdxAddressEntry SearchGlobalAddressList(string dn)
        {
            // Create the AD searcher with the Legacy Exchange DN
            if (_adSearcher == null)
                _adSearcher = new System.DirectoryServices.DirectorySearcher();
            // The searcher is created on first use and reused by later lookups on the same
            // resolver; the filter requires an exact legacyExchangeDN match on a user object.
            _adSearcher.Filter = String.Format("(& (legacyExchangeDN={0})(objectClass=user))", MicrosoftContacts.EscapeLdapFilterValue(dn));
            _adSearcher.PropertyNamesOnly = true;
            // FindOne returns null when nothing matches.
            System.DirectoryServices.SearchResult user = _adSearcher.FindOne();
            if (user != null)
            {
                var directoryEntry = user.GetDirectoryEntry();
                Obrabex.Sdx.Common.SdxAddressEntry contactDetails = new Obrabex.Sdx.Common.SdxAddressEntry()
                {
                    EmailAddress = Convert.ToString(directoryEntry.Properties["mail"].Value),
                    DisplayAs = Convert.ToString(directoryEntry.Properties["name"].Value)
                };
                // A user without mail has no SMTP address, so it counts as not found.
                return contactDetails.EmailAddress.Length > 0 ? contactDetails : null;
            }
            return null;
        }

        #endregion

        /// <summary>
        /// Created lazily by the lookup and released by Dispose.
        /// </summary>
        private System.DirectoryServices.DirectorySearcher _adSearcher;
        #region IDisposable Members

        private bool _disposed;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        void Dispose(bool disposing)
        {
            // A repeated Dispose does nothing, because the flag is set after the first pass.
            if (!_disposed)
            {
                // The searcher is released only on an explicit Dispose call.
                if (disposing)
                {
                    if (_adSearcher != null)
                        _adSearcher.Dispose();
                }
                _disposed = true;
            }
        }

        #endregion
    }
}
