// Stand-in for Microsoft.Office.Interop.Outlook (Outlook can't be had here): the members that
// MicrosoftContacts calls. The contacts folder is read from the XML file named by the
// environment variable OBRABEX_OUTLOOK_CONTACTS: <contacts> holding <contact .../> elements whose
// attributes are ContactItem property names (EntryID, FirstName, Email1AddressType, ...), and
// <distlist/> elements for items that are not contacts. With no such file, creating
// ApplicationClass throws, as it does where Outlook is not installed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlDefaultFolders
    {
        olFolderContacts = 10
    }

    public interface Application
    {
        NameSpace GetNamespace(string type);
    }

    public class ApplicationClass : Application
    {
        private readonly string _file;

        public ApplicationClass()
        {
            _file = Environment.GetEnvironmentVariable("OBRABEX_OUTLOOK_CONTACTS");
            if (string.IsNullOrEmpty(_file) || !File.Exists(_file))
                throw new COMException("Outlook is not installed");
        }

        public NameSpace GetNamespace(string type)
        {
            if (type != "MAPI")
                throw new ArgumentException("Only the MAPI namespace is known", "type");
            return new NameSpace(_file);
        }
    }

    public class NameSpace
    {
        private readonly string _file;

        internal NameSpace(string file)
        {
            _file = file;
        }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders folder)
        {
            if (folder != OlDefaultFolders.olFolderContacts)
                throw new ArgumentException("Only the contacts folder is known", "folder");
            var items = new List<object>();
            foreach (var element in XDocument.Load(_file).Root.Elements())
            {
                if (element.Name.LocalName != "contact")
                {
                    items.Add(new DistListItem());
                    continue;
                }
                var contact = new ContactItem();
                foreach (var attribute in element.Attributes())
                {
                    var property = typeof(ContactItem).GetProperty(attribute.Name.LocalName);
                    if (property == null)
                        throw new InvalidDataException("Unknown contact property " + attribute.Name.LocalName);
                    property.SetValue(contact, property.PropertyType == typeof(DateTime)
                        ? (object)DateTime.Parse(attribute.Value, CultureInfo.InvariantCulture)
                        : attribute.Value, null);
                }
                items.Add(contact);
            }
            return new MAPIFolder(new Items(items));
        }
    }

    public class MAPIFolder
    {
        internal MAPIFolder(Items items)
        {
            Items = items;
        }

        public Items Items { get; private set; }
    }

    /// <summary>
    /// The items of a folder, indexed from 1.
    /// </summary>
    public class Items
    {
        private readonly List<object> _items;

        internal Items(List<object> items)
        {
            _items = items;
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public object this[object index]
        {
            get { return _items[Convert.ToInt32(index) - 1]; }
        }
    }

    /// <summary>
    /// A folder item that is not a contact, such as a distribution list.
    /// </summary>
    public class DistListItem
    {
    }

    public class ContactItem
    {
        public string EntryID { get; set; }
        public DateTime LastModificationTime { get; set; }
        public string Title { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string Suffix { get; set; }
        public string CompanyName { get; set; }
        public string Email1AddressType { get; set; }
        public string Email1DisplayName { get; set; }
        public string Email1Address { get; set; }
        public string Email2AddressType { get; set; }
        public string Email2DisplayName { get; set; }
        public string Email2Address { get; set; }
        public string Email3AddressType { get; set; }
        public string Email3DisplayName { get; set; }
        public string Email3Address { get; set; }
    }
}
