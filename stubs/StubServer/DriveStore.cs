// Stand-in for Google Drive's storage: files and folders with their metadata, content and permissions,
// and the Drive v2 query (q) and orderBy rules that the program's requests use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace StubServer
{
    public class DriveItem
    {
        public string Id, Title, MimeType, Owner;
        public List<string> Parents = new List<string>();
        public bool Starred, Trashed, ExplicitlyTrashed;
        public DateTime ModifiedDate = DateTime.UtcNow;
        public DateTime? SharedWithMeDate;
        public byte[] Content = new byte[0];
        public List<Permission> Permissions = new List<Permission>();
        public int Version = 1;

        public bool IsFolder { get { return MimeType == DriveStore.FolderType; } }
        public bool IsGoogleType { get { return MimeType.StartsWith("application/vnd.google-apps."); } }
    }

    public class Permission
    {
        public string Id, Role, Type, Value;
    }

    public class DriveStore
    {
        public const string FolderType = "application/vnd.google-apps.folder";
        public const string RootId = "0AMyDriveRoot";

        public readonly string Account;
        public readonly Dictionary<string, DriveItem> Items = new Dictionary<string, DriveItem>();
        private int m_nextId = 1;

        public DriveStore(string account)
        {
            Account = account;
            Items[RootId] = new DriveItem { Id = RootId, Title = "My Drive", MimeType = FolderType, Owner = account };
        }

        public string Resolve(string id)
        {
            return id == "root" ? RootId : id;
        }

        public DriveItem Find(string id)
        {
            DriveItem item;
            return id != null && Items.TryGetValue(Resolve(id), out item) ? item : null;
        }

        public DriveItem Add(string title, string mimeType, string parentId, string owner = null)
        {
            var item = new DriveItem { Id = "f" + (m_nextId++).ToString("D6"), Title = title, MimeType = mimeType, Owner = owner ?? Account };
            if (parentId != null)
            {
                item.Parents.Add(Resolve(parentId));
            }
            Items[item.Id] = item;
            return item;
        }

        /// <summary>Copies a local folder tree under parentId; top-level entries get sharedWithMe when shared.</summary>
        public void Seed(string dir, string parentId, string owner, bool shared)
        {
            foreach (string sub in Directory.GetDirectories(dir).OrderBy(d => d))
            {
                DriveItem folder = Add(Path.GetFileName(sub), FolderType, parentId, owner);
                folder.ModifiedDate = Directory.GetLastWriteTimeUtc(sub);
                MarkShared(folder, shared);
                Seed(sub, folder.Id, owner, false);
            }
            foreach (string file in Directory.GetFiles(dir).OrderBy(f => f))
            {
                DriveItem item = Add(Path.GetFileName(file), System.Web.MimeMapping.GetMimeMapping(file), parentId, owner);
                item.Content = System.IO.File.ReadAllBytes(file);
                item.ModifiedDate = System.IO.File.GetLastWriteTimeUtc(file);
                MarkShared(item, shared);
            }
        }

        private void MarkShared(DriveItem item, bool shared)
        {
            if (shared)
            {
                item.SharedWithMeDate = item.ModifiedDate;
                item.Permissions.Add(new Permission { Id = "p" + item.Id, Role = "reader", Type = "user", Value = Account });
            }
        }

        public bool OwnedByMe(DriveItem item)
        {
            return item.Owner == Account;
        }

        public bool Editable(DriveItem item)
        {
            return OwnedByMe(item) || item.Permissions.Any(p => p.Value == Account && p.Role == "writer");
        }

        public IEnumerable<DriveItem> Children(DriveItem folder)
        {
            return Items.Values.Where(i => i.Parents.Contains(folder.Id));
        }

        /// <summary>Trashing or restoring a folder carries its contents, which are not trashed explicitly.</summary>
        public void SetTrashed(DriveItem item, bool trashed)
        {
            item.Trashed = trashed;
            item.ExplicitlyTrashed = trashed;
            SetTrashedBelow(item, trashed);
        }

        private void SetTrashedBelow(DriveItem folder, bool trashed)
        {
            foreach (DriveItem child in Children(folder).ToList())
            {
                if (trashed || !child.ExplicitlyTrashed)
                {
                    child.Trashed = trashed;
                    SetTrashedBelow(child, trashed);
                }
            }
        }

        public void Delete(DriveItem item)
        {
            Items.Remove(item.Id);
            foreach (DriveItem child in Children(item).ToList())
            {
                child.Parents.Remove(item.Id);
                if (child.Parents.Count == 0)
                {
                    Delete(child);
                }
            }
        }

        public List<DriveItem> Query(string q, string orderBy)
        {
            Func<DriveItem, bool> filter = string.IsNullOrEmpty(q) ? (i => true) : new QueryParser(this, q).Parse();
            IEnumerable<DriveItem> result = Items.Values.Where(i => i.Id != RootId).Where(filter).OrderBy(i => 0);
            foreach (string key in (orderBy ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = key.Trim().Split(' ');
                bool desc = parts.Length > 1 && parts[1] == "desc";
                var ordered = (IOrderedEnumerable<DriveItem>)result;
                switch (parts[0])
                {
                    case "folder":
                        result = ThenBy(ordered, i => i.IsFolder ? 0 : 1, desc);
                        break;
                    case "title":
                        result = desc ? ordered.ThenByDescending(i => i.Title, StringComparer.OrdinalIgnoreCase) : ordered.ThenBy(i => i.Title, StringComparer.OrdinalIgnoreCase);
                        break;
                    case "modifiedDate":
                        result = ThenBy(ordered, i => i.ModifiedDate, desc);
                        break;
                    case "sharedWithMeDate":
                        result = ThenBy(ordered, i => i.SharedWithMeDate ?? DateTime.MinValue, desc);
                        break;
                    default:
                        throw new ArgumentException("Invalid orderBy key: " + parts[0]);
                }
            }
            return result.ToList();
        }

        private static IOrderedEnumerable<DriveItem> ThenBy<TKey>(IOrderedEnumerable<DriveItem> items, Func<DriveItem, TKey> key, bool desc)
        {
            return desc ? items.ThenByDescending(key) : items.ThenBy(key);
        }
    }

    /// <summary>
    /// Parses the Drive v2 q language as far as the program uses it: clauses joined by 'and' (binding
    /// tighter) and 'or', with quoted strings that escape quote and backslash by a backslash.
    /// </summary>
    public class QueryParser
    {
        private readonly DriveStore m_store;
        private readonly List<string> m_tokens = new List<string>();
        private int m_pos;

        public QueryParser(DriveStore store, string q)
        {
            m_store = store;
            int i = 0;
            while (i < q.Length)
            {
                char c = q[i];
                if (char.IsWhiteSpace(c))
                {
                    i++;
                }
                else if (c == '\'')
                {
                    var sb = new StringBuilder("'");
                    for (i++; i < q.Length && q[i] != '\''; i++)
                    {
                        if (q[i] == '\\' && i + 1 < q.Length)
                        {
                            i++;
                        }
                        sb.Append(q[i]);
                    }
                    if (i >= q.Length)
                    {
                        throw new ArgumentException("Unterminated string in q");
                    }
                    i++;
                    m_tokens.Add(sb.ToString());
                }
                else
                {
                    int start = i;
                    while (i < q.Length && !char.IsWhiteSpace(q[i]) && q[i] != '\'')
                    {
                        i++;
                    }
                    m_tokens.Add(q.Substring(start, i - start));
                }
            }
        }

        public Func<DriveItem, bool> Parse()
        {
            Func<DriveItem, bool> result = ParseAnd();
            while (Accept("or"))
            {
                Func<DriveItem, bool> left = result, right = ParseAnd();
                result = i => left(i) || right(i);
            }
            if (m_pos != m_tokens.Count)
            {
                throw new ArgumentException("Unexpected token in q: " + m_tokens[m_pos]);
            }
            return result;
        }

        private Func<DriveItem, bool> ParseAnd()
        {
            Func<DriveItem, bool> result = ParseClause();
            while (Accept("and"))
            {
                Func<DriveItem, bool> left = result, right = ParseClause();
                result = i => left(i) && right(i);
            }
            return result;
        }

        private bool Accept(string word)
        {
            if (m_pos < m_tokens.Count && m_tokens[m_pos] == word)
            {
                m_pos++;
                return true;
            }
            return false;
        }

        private string Next()
        {
            if (m_pos >= m_tokens.Count)
            {
                throw new ArgumentException("Incomplete q");
            }
            return m_tokens[m_pos++];
        }

        private string NextString()
        {
            string token = Next();
            if (!token.StartsWith("'"))
            {
                throw new ArgumentException("Expected a string in q: " + token);
            }
            return token.Substring(1);
        }

        private Func<DriveItem, bool> ParseClause()
        {
            string first = Next();
            if (first.StartsWith("'"))
            {
                string id = m_store.Resolve(first.Substring(1));
                if (Next() != "in" || Next() != "parents")
                {
                    throw new ArgumentException("Expected 'in parents' in q");
                }
                return i => i.Parents.Contains(id);
            }

            string op = Next();
            if (first == "title" || first == "fullText")
            {
                if (op != "contains")
                {
                    throw new ArgumentException("Expected contains in q");
                }
                string text = NextString();
                if (first == "title")
                {
                    return i => i.Title.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
                }
                return i => i.Title.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0
                            || (!i.IsFolder && Encoding.UTF8.GetString(i.Content).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
            }
            if (first == "mimeType" && (op == "=" || op == "!="))
            {
                string mimeType = NextString();
                bool equal = op == "=";
                return i => (i.MimeType == mimeType) == equal;
            }
            if (op != "=")
            {
                throw new ArgumentException("Unsupported operator in q: " + op);
            }
            string value = Next();
            if (value != "true" && value != "false")
            {
                throw new ArgumentException("Expected true or false in q: " + value);
            }
            bool flag = value == "true";
            switch (first)
            {
                case "trashed":
                    return i => i.Trashed == flag;
                case "explicitlyTrashed":
                    return i => i.ExplicitlyTrashed == flag;
                case "starred":
                    return i => i.Starred == flag;
                case "sharedWithMe":
                    return i => (i.SharedWithMeDate != null) == flag;
                default:
                    throw new ArgumentException("Unsupported field in q: " + first);
            }
        }
    }
}
