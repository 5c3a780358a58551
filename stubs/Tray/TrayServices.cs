// Stand-in for the Obrabex client tray service (Obrabex.Sdx.Client.Tray and its
// Obrabex.Sdx.Common.ITrayServices), a separate program that can't be had here. It keeps its
// state in the folder named by the environment variable OBRABEX_TRAY_DIR (default
// Obrabex/Tray under the application-data folder):
//   session.txt            the signed-in user's Switch ID on its first line; no file or an
//                          empty one means nobody is signed in
//   <user>.contacts.xml    that user's address book, a list of SdxContact in XML
//   stopped                while it exists the service is not running, and its calls throw
//                          RemotingException as the real service's proxy does
// SystemTrayMonitor.Login is raised when session.txt changes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Obrabex.Sdx.Common;

namespace Obrabex.Sdx.Common
{
    public interface ITrayServices
    {
        ITraySession Session { get; }
        IAddressBook AddressBook { get; }
    }

    public interface ITraySession
    {
        bool IsUserSignedIn();
    }

    public interface IAddressBook
    {
        /// <summary>
        /// The signed-in user's contacts, as a List of SdxContact.
        /// </summary>
        IList<SdxContact> GetContacts();
        SdxContact FindContactByEmail(string email);
        void AddContact(SdxContact contact);
        void EditContact(SdxContact contact);
        void DeleteContact(SdxContact contact);
    }
}

namespace Obrabex.Sdx.Client.Tray
{
    public static class TrayServiceFactory
    {
        public static ITrayServices CreateService()
        {
            return new FileTrayServices();
        }
    }

    public class UserLoginEventsArgs : EventArgs
    {
        public UserLoginEventsArgs(string user)
        {
            User = user;
        }

        /// <summary>
        /// Who is signed in now, or null.
        /// </summary>
        public string User { get; private set; }
    }

    public static class SystemTrayMonitor
    {
        private static readonly object Lock = new object();
        private static EventHandler<UserLoginEventsArgs> _login;
        private static FileSystemWatcher _watcher;

        /// <summary>
        /// Raised, on a pool thread, when the signed-in user changes.
        /// </summary>
        public static event EventHandler<UserLoginEventsArgs> Login
        {
            add
            {
                lock (Lock)
                {
                    _login += value;
                    if (_watcher == null || _watcher.Path != FileTrayServices.Folder)
                        Watch();
                }
            }
            remove
            {
                lock (Lock)
                {
                    _login -= value;
                }
            }
        }

        /// <summary>
        /// Raised when the tray service starts or stops; this stand-in does not raise it.
        /// </summary>
#pragma warning disable 67
        public static event EventHandler ProcessStateChanged;
#pragma warning restore 67

        private static void Watch()
        {
            Directory.CreateDirectory(FileTrayServices.Folder);
            if (_watcher != null)
                _watcher.Dispose();
            _watcher = new FileSystemWatcher(FileTrayServices.Folder, FileTrayServices.SessionFileName);
            FileSystemEventHandler changed = (s, e) =>
            {
                var handler = _login;
                if (handler != null)
                    handler(null, new UserLoginEventsArgs(FileTrayServices.SignedInUser()));
            };
            _watcher.Changed += changed;
            _watcher.Created += changed;
            _watcher.Deleted += changed;
            _watcher.EnableRaisingEvents = true;
        }
    }

    internal class FileTrayServices : ITrayServices, ITraySession, IAddressBook
    {
        internal const string SessionFileName = "session.txt";
        internal const string StoppedFileName = "stopped";
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(List<SdxContact>));

        internal static string Folder
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("OBRABEX_TRAY_DIR");
                if (!string.IsNullOrEmpty(dir))
                    return dir;
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Obrabex", "Tray");
            }
        }

        internal static string SignedInUser()
        {
            var file = Path.Combine(Folder, SessionFileName);
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    if (!File.Exists(file))
                        return null;
                    var lines = File.ReadAllLines(file);
                    return lines.Length > 0 && lines[0].Trim().Length > 0 ? lines[0].Trim() : null;
                }
                catch (IOException)
                {
                    if (attempt >= 5)
                        throw;
                    System.Threading.Thread.Sleep(20);
                }
            }
        }

        public ITraySession Session { get { return this; } }

        public IAddressBook AddressBook { get { return this; } }

        public bool IsUserSignedIn()
        {
            CheckRunning();
            return SignedInUser() != null;
        }

        private static void CheckRunning()
        {
            if (File.Exists(Path.Combine(Folder, StoppedFileName)))
                throw new System.Runtime.Remoting.RemotingException("The Obrabex client service is not running");
        }

        private static string BookFile()
        {
            CheckRunning();
            var user = SignedInUser();
            if (user == null)
                throw new InvalidOperationException("Nobody is signed in to the tray service");
            foreach (var c in Path.GetInvalidFileNameChars())
                user = user.Replace(c, '_');
            return Path.Combine(Folder, user + ".contacts.xml");
        }

        private static List<SdxContact> Load()
        {
            var file = BookFile();
            if (!File.Exists(file))
                return new List<SdxContact>();
            using (var stream = File.OpenRead(file))
                return (List<SdxContact>)Serializer.Deserialize(stream);
        }

        private static void Save(List<SdxContact> contacts)
        {
            var file = BookFile();
            using (var stream = File.Create(file))
                Serializer.Serialize(stream, contacts);
        }

        public IList<SdxContact> GetContacts()
        {
            return Load();
        }

        public SdxContact FindContactByEmail(string email)
        {
            return Load().Find(c => c.AddressList.Exists(a => string.Equals(a.EmailAddress, email, StringComparison.OrdinalIgnoreCase)));
        }

        public void AddContact(SdxContact contact)
        {
            var contacts = Load();
            contacts.Add(Copy(contact));
            Save(contacts);
        }

        public void EditContact(SdxContact contact)
        {
            var contacts = Load();
            int index = contacts.FindIndex(c => c.Guid == contact.Guid);
            if (index < 0)
                throw new ArgumentException("The contact is not in the address book", "contact");
            contacts[index] = Copy(contact);
            Save(contacts);
        }

        public void DeleteContact(SdxContact contact)
        {
            var contacts = Load();
            contacts.RemoveAll(c => c.Guid == contact.Guid);
            Save(contacts);
        }

        /// <summary>
        /// Stores the contact as a plain SdxContact, whatever kind it is.
        /// </summary>
        private static SdxContact Copy(SdxContact contact)
        {
            var copy = new SdxContact
            {
                Guid = contact.Guid, Title = contact.Title, FirstName = contact.FirstName, MiddleName = contact.MiddleName,
                LastName = contact.LastName, Company = contact.Company, DisplayAs = contact.DisplayAs
            };
            foreach (var a in contact.AddressList)
                copy.AddAddress(new SdxAddressEntry { DisplayAs = a.DisplayAs, EmailAddress = a.EmailAddress, EntryId = a.EntryId, Type = a.Type });
            return copy;
        }
    }
}
