// Stand-in for the System.DirectoryServices types that MicrosoftContacts calls (no Active
// Directory can be had here, and Mono's own assembly cannot bind one). The directory is the LDIF
// file named by the environment variable OBRABEX_DIRECTORY_LDIF; a domain is each distinct
// dc=... suffix of its entries' DNs. DirectorySearcher does the real work: it evaluates LDAP
// filters (and, or, not, equality, presence, substrings with '*', \XX escapes, spaces between
// the parts), sorts by the sort property and returns the entries' attributes. With no directory
// configured, reading SearchRoot or the current forest throws, as it does off a domain.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Text;

namespace System.DirectoryServices
{
    /// <summary>
    /// Imitates the directory search and forest lookup over an LDIF file instead of a live
    /// directory. Each read of Ldif.Current parses the file again, so SearchRoot, FindAll and
    /// GetCurrentForest see the file as it stands at that moment. FindAll turns the filter text
    /// into a predicate with LdapFilter. It keeps the entries that are in scope under the root's
    /// distinguished name and that pass the predicate. It then sorts them if a sort property is set
    /// and wraps each one as a SearchResult. The directory's domains are the distinct dc= suffixes
    /// in the order they first appear, so the default SearchRoot is the first of them.
    /// </summary>
    public enum SearchScope
    {
        Base,
        OneLevel,
        Subtree
    }

    public enum SortDirection
    {
        Ascending,
        Descending
    }

    public class SortOption
    {
        public string PropertyName { get; set; }
        public SortDirection Direction { get; set; }
    }

    /// <summary>
    /// The values of one attribute.
    /// </summary>
    public class PropertyValueCollection : List<object>
    {
        /// <summary>
        /// The first value, or null.
        /// </summary>
        public object Value
        {
            // Only the first value is returned even when the attribute has several; the real class
            // returns an object array of all values in that case.
            get { return Count > 0 ? this[0] : null; }
        }
    }

    public class PropertyCollection
    {
        private readonly Dictionary<string, PropertyValueCollection> _values =
            new Dictionary<string, PropertyValueCollection>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The attribute's values; an empty collection for a missing attribute.
        /// </summary>
        public PropertyValueCollection this[string name]
        {
            get
            {
                PropertyValueCollection values;
                // A missing attribute yields a new collection that is not stored in the entry, so
                // values added to it are lost, unlike the real class, where the returned
                // collection belongs to the entry.
                return _values.TryGetValue(name, out values) ? values : new PropertyValueCollection();
            }
        }

        internal void Add(string name, string value)
        {
            PropertyValueCollection values;
            if (!_values.TryGetValue(name, out values))
                _values[name] = values = new PropertyValueCollection();
            // Every value is kept as the text read from the LDIF file, so callers get strings
            // where the real class gives values typed by the attribute's syntax, such as byte
            // arrays or integers.
            values.Add(value);
        }
    }

    public class DirectoryEntry : IDisposable
    {
        public DirectoryEntry(string path)
        {
            Path = path;
            Properties = new PropertyCollection();
        }

        public string Path { get; private set; }

        public PropertyCollection Properties { get; private set; }

        public void Dispose()
        {
        }

        /// <summary>
        /// The distinguished name, from "LDAP://dn" or a domain's "LDAP://example.com".
        /// </summary>
        internal string DistinguishedName
        {
            get
            {
                var name = Path.StartsWith("LDAP://", StringComparison.OrdinalIgnoreCase) ? Path.Substring(7) : Path;
                if (name.Contains("=") || name.Length == 0)
                    return name;
                return string.Join(",", name.Split('.').Select(part => "dc=" + part).ToArray());
            }
        }
    }

    public class SearchResult
    {
        private readonly DirectoryEntry _entry;

        internal SearchResult(DirectoryEntry entry)
        {
            _entry = entry;
        }

        public DirectoryEntry GetDirectoryEntry()
        {
            // Each call hands back the same entry object read from the file, whereas the real
            // method creates a new DirectoryEntry.
            return _entry;
        }
    }

    public class SearchResultCollection : IEnumerable, IDisposable
    {
        private readonly List<SearchResult> _results;

        internal SearchResultCollection(List<SearchResult> results)
        {
            _results = results;
        }

        public int Count
        {
            get { return _results.Count; }
        }

        public SearchResult this[int index]
        {
            get { return _results[index]; }
        }

        public IEnumerator GetEnumerator()
        {
            return _results.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    public class DirectorySearcher : IDisposable
    {
        private DirectoryEntry _searchRoot;

        public DirectorySearcher()
        {
            Filter = "(objectClass=*)";
            SearchScope = SearchScope.Subtree;
            PropertiesToLoad = new StringCollection();
            Sort = new SortOption();
        }

        public DirectorySearcher(DirectoryEntry searchRoot) : this()
        {
            _searchRoot = searchRoot;
        }

        /// <summary>
        /// Where the search starts: the current domain unless one was given.
        /// </summary>
        public DirectoryEntry SearchRoot
        {
            get
            {
                if (_searchRoot == null)
                    _searchRoot = new DirectoryEntry("LDAP://" + Ldif.Current.Domains[0]);
                return _searchRoot;
            }
        }

        public string Filter { get; set; }
        public SearchScope SearchScope { get; set; }
        /// <summary>
        /// PropertiesToLoad and PropertyNamesOnly are ignored by FindAll, which always returns
        /// entries carrying all of their attributes and values.
        /// </summary>
        public StringCollection PropertiesToLoad { get; private set; }
        public bool PropertyNamesOnly { get; set; }
        public SortOption Sort { get; set; }

        public SearchResultCollection FindAll()
        {
            var root = SearchRoot.DistinguishedName;
            var filter = LdapFilter.Parse(Filter);
            var found = Ldif.Current.Entries.Where(e => InScope(e.DistinguishedName, root) && filter(e)).ToList();
            if (!string.IsNullOrEmpty(Sort.PropertyName))
            {
                Func<DirectoryEntry, string> key = e => Convert.ToString(e.Properties[Sort.PropertyName].Value) ?? string.Empty;
                found = (Sort.Direction == SortDirection.Ascending
                    ? found.OrderBy(key, StringComparer.OrdinalIgnoreCase)
                    : found.OrderByDescending(key, StringComparer.OrdinalIgnoreCase)).ToList();
            }
            return new SearchResultCollection(found.Select(e => new SearchResult(e)).ToList());
        }

        public SearchResult FindOne()
        {
            var all = FindAll();
            return all.Count > 0 ? all[0] : null;
        }

        private bool InScope(string dn, string root)
        {
            if (string.Equals(dn, root, StringComparison.OrdinalIgnoreCase))
                return SearchScope != SearchScope.OneLevel;
            if (!dn.EndsWith("," + root, StringComparison.OrdinalIgnoreCase))
                return false;
            if (SearchScope == SearchScope.Base)
                return false;
            return SearchScope == SearchScope.Subtree || dn.Substring(0, dn.Length - root.Length - 1).IndexOf(',') < 0;
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// The directory read from the LDIF file.
    /// </summary>
    internal class Ldif
    {
        public readonly List<DirectoryEntry> Entries = new List<DirectoryEntry>();
        public readonly List<string> Domains = new List<string>();

        public static Ldif Current
        {
            get
            {
                var file = Environment.GetEnvironmentVariable("OBRABEX_DIRECTORY_LDIF");
                if (string.IsNullOrEmpty(file) || !File.Exists(file))
                    throw new InvalidOperationException("The computer is not joined to a domain (no directory configured)");
                var ldif = new Ldif();
                ldif.Read(File.ReadAllLines(file));
                if (ldif.Domains.Count == 0)
                    throw new InvalidOperationException("The directory has no domain");
                return ldif;
            }
        }

        private void Read(string[] lines)
        {
            DirectoryEntry entry = null;
            var logical = new List<string>();
            foreach (var line in lines)
            {
                if (line.StartsWith(" ") && logical.Count > 0)
                    logical[logical.Count - 1] += line.Substring(1);
                else
                    logical.Add(line);
            }
            foreach (var line in logical)
            {
                if (line.Trim().Length == 0)
                {
                    entry = null;
                    continue;
                }
                if (line.StartsWith("#"))
                    continue;
                int colon = line.IndexOf(':');
                if (colon <= 0)
                    throw new InvalidDataException("Bad LDIF line: " + line);
                var name = line.Substring(0, colon);
                var value = line.Substring(colon + 1);
                if (value.StartsWith(":"))
                    value = Encoding.UTF8.GetString(Convert.FromBase64String(value.Substring(1).Trim()));
                else
                    value = value.TrimStart(' ');
                if (string.Equals(name, "dn", StringComparison.OrdinalIgnoreCase))
                {
                    entry = new DirectoryEntry("LDAP://" + value);
                    Entries.Add(entry);
                    var domain = DomainOf(value);
                    if (domain.Length > 0 && !Domains.Contains(domain, StringComparer.OrdinalIgnoreCase))
                        Domains.Add(domain);
                }
                else if (entry == null)
                    throw new InvalidDataException("LDIF attribute before dn: " + line);
                else
                    entry.Properties.Add(name, value);
            }
        }

        private static string DomainOf(string dn)
        {
            var parts = dn.Split(',').Select(p => p.Trim()).Where(p => p.StartsWith("dc=", StringComparison.OrdinalIgnoreCase));
            return string.Join(".", parts.Select(p => p.Substring(3)).ToArray());
        }
    }

    /// <summary>
    /// Turns an LDAP filter (RFC 4515) into a test of an entry.
    /// </summary>
    internal static class LdapFilter
    {
        public static Func<DirectoryEntry, bool> Parse(string text)
        {
            int pos = 0;
            var filter = ParseFilter(text, ref pos);
            SkipSpaces(text, ref pos);
            if (pos != text.Length)
                throw new ArgumentException("Bad LDAP filter: " + text);
            return filter;
        }

        private static void SkipSpaces(string text, ref int pos)
        {
            while (pos < text.Length && text[pos] == ' ')
                pos++;
        }

        private static Func<DirectoryEntry, bool> ParseFilter(string text, ref int pos)
        {
            SkipSpaces(text, ref pos);
            if (pos >= text.Length || text[pos] != '(')
                throw new ArgumentException("Bad LDAP filter: " + text);
            pos++;
            SkipSpaces(text, ref pos);
            Func<DirectoryEntry, bool> result;
            char op = pos < text.Length ? text[pos] : ')';
            if (op == '&' || op == '|' || op == '!')
            {
                pos++;
                var parts = new List<Func<DirectoryEntry, bool>>();
                SkipSpaces(text, ref pos);
                while (pos < text.Length && text[pos] == '(')
                {
                    parts.Add(ParseFilter(text, ref pos));
                    SkipSpaces(text, ref pos);
                }
                if (op == '&')
                    result = e => parts.All(p => p(e));
                else if (op == '|')
                    result = e => parts.Any(p => p(e));
                else if (parts.Count == 1)
                    result = e => !parts[0](e);
                else
                    throw new ArgumentException("Bad LDAP filter: " + text);
            }
            else
            {
                int end = text.IndexOf(')', pos);
                if (end < 0)
                    throw new ArgumentException("Bad LDAP filter: " + text);
                result = ParseItem(text.Substring(pos, end - pos));
                pos = end;
            }
            if (pos >= text.Length || text[pos] != ')')
                throw new ArgumentException("Bad LDAP filter: " + text);
            pos++;
            return result;
        }

        private static Func<DirectoryEntry, bool> ParseItem(string item)
        {
            int eq = item.IndexOf('=');
            if (eq <= 0)
                throw new ArgumentException("Bad LDAP filter item: " + item);
            var attribute = item.Substring(0, eq).Trim();
            var value = item.Substring(eq + 1);
            if (value == "*")
                return e => e.Properties[attribute].Count > 0;

            // The unescaped '*'s split the value into the parts of a substring match.
            var parts = value.Split('*').Select(Unescape).ToArray();
            return e => e.Properties[attribute].Any(v => Matches(Convert.ToString(v), parts));
        }

        private static bool Matches(string value, string[] parts)
        {
            if (parts.Length == 1)
                return string.Equals(value, parts[0], StringComparison.OrdinalIgnoreCase);
            int at = 0;
            for (int i = 0; i < parts.Length; i++)
            {
                var part = parts[i];
                if (i == 0)
                {
                    if (!value.StartsWith(part, StringComparison.OrdinalIgnoreCase))
                        return false;
                    at = part.Length;
                }
                else if (i == parts.Length - 1)
                {
                    return value.Length - part.Length >= at && value.EndsWith(part, StringComparison.OrdinalIgnoreCase);
                }
                else if (part.Length > 0)
                {
                    int found = value.IndexOf(part, at, StringComparison.OrdinalIgnoreCase);
                    if (found < 0)
                        return false;
                    at = found + part.Length;
                }
            }
            return true;
        }

        private static string Unescape(string value)
        {
            var bytes = new List<byte>();
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] == '\\' && i + 2 < value.Length && Uri.IsHexDigit(value[i + 1]) && Uri.IsHexDigit(value[i + 2]))
                {
                    bytes.Add(Convert.ToByte(value.Substring(i + 1, 2), 16));
                    i += 2;
                }
                else
                    bytes.AddRange(Encoding.UTF8.GetBytes(value[i].ToString()));
            }
            return Encoding.UTF8.GetString(bytes.ToArray());
        }
    }
}

namespace System.DirectoryServices.ActiveDirectory
{
    public class Domain
    {
        internal Domain(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class DomainCollection : List<Domain>
    {
    }

    public class Forest
    {
        private Forest()
        {
        }

        /// <summary>
        /// Here the collection is a plain List that callers can change, unlike the real
        /// DomainCollection, which is read-only.
        /// </summary>
        public DomainCollection Domains { get; private set; }

        public static Forest GetCurrentForest()
        {
            var forest = new Forest { Domains = new DomainCollection() };
            foreach (var name in Ldif.Current.Domains)
                forest.Domains.Add(new Domain(name));
            return forest;
        }
    }
}
