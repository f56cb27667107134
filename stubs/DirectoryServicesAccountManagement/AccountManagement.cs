// Stand-in for System.DirectoryServices.AccountManagement (Active Directory): a local, plain directory of users and groups.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.DirectoryServices.AccountManagement
{
    public enum ContextType
    {
        Machine = 0,
        Domain = 1,
        ApplicationDirectory = 2
    }

    [Flags]
    public enum ContextOptions
    {
        Negotiate = 1,
        SimpleBind = 2,
        SecureSocketLayer = 4,
        Signing = 8,
        Sealing = 16,
        ServerBind = 32
    }

    public class PrincipalServerDownException : Exception
    {
        public PrincipalServerDownException(string message) : base(message) { }
    }

    /// <summary>
    /// The directory of one domain, read from a plain text file: the file named by the environment variable
    /// OSPREY_AD_USERS, else ad-users.txt beside the program. Lines (# starts a comment):
    ///   domain NAME                  a domain this directory answers for (any domain when none is listed)
    ///   user NAME PASSWORD           an account
    ///   group NAME MEMBER[,MEMBER]   a group; members are users or groups
    /// Names compare without case; passwords exactly.
    /// </summary>
    public class PrincipalContext : IDisposable
    {
        private readonly string _userName;
        private readonly string _password;

        internal Dictionary<string, string> Users { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        internal Dictionary<string, string[]> Groups { get; } = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);

        public PrincipalContext(ContextType contextType, string name, string userName, string password)
        {
            ContextType = contextType;
            Name = name;
            _userName = userName;
            _password = password;

            var path = Environment.GetEnvironmentVariable("OSPREY_AD_USERS");
            if (string.IsNullOrEmpty(path))
                path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ad-users.txt");
            if (!File.Exists(path))
                throw new PrincipalServerDownException($"The directory for '{name}' cannot be reached (no {path}).");

            var domains = new List<string>();
            foreach (var raw in File.ReadAllLines(path))
            {
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                var parts = line.Split(new[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
                switch (parts[0].ToLowerInvariant())
                {
                    case "domain" when parts.Length >= 2:
                        domains.Add(parts[1]);
                        break;
                    case "user" when parts.Length == 3:
                        Users[parts[1]] = parts[2];
                        break;
                    case "group" when parts.Length == 3:
                        Groups[parts[1]] = parts[2].Split(',').Select(m => m.Trim()).Where(m => m.Length > 0).ToArray();
                        break;
                }
            }
            if (domains.Count > 0 && !domains.Any(d => string.Equals(d, name, StringComparison.OrdinalIgnoreCase)))
                throw new PrincipalServerDownException($"The server for domain '{name}' could not be contacted.");
        }

        public ContextType ContextType { get; }
        public string Name { get; }

        /// <summary>Checks an account's password; with no user name, the credentials the context was opened with.</summary>
        public bool ValidateCredentials(string userName, string password, ContextOptions options)
        {
            if (userName == null)
            {
                userName = _userName;
                password = _password;
            }
            // This stub ignores the options argument; the real method binds to the directory with
            // them.
            return userName != null && password != null && Users.TryGetValue(userName, out var stored) && stored == password;
        }

        public void Dispose()
        {
        }
    }

    public abstract class Principal : IDisposable
    {
        protected Principal(PrincipalContext context, string samAccountName)
        {
            Context = context;
            SamAccountName = samAccountName;
        }

        public PrincipalContext Context { get; }
        public string SamAccountName { get; }
        /// <summary>
        /// Name here always equals SamAccountName; in the real library it is the directory's own
        /// name attribute, which can differ.
        /// </summary>
        public string Name => SamAccountName;

        public void Dispose()
        {
        }
    }

    public class UserPrincipal : Principal
    {
        private UserPrincipal(PrincipalContext context, string samAccountName) : base(context, samAccountName) { }

        public static UserPrincipal FindByIdentity(PrincipalContext context, string identityValue)
        {
            // This stub matches only the account name; the real FindByIdentity also accepts a SID,
            // GUID, distinguished name or user principal name.
            var name = context.Users.Keys.FirstOrDefault(u => string.Equals(u, identityValue, StringComparison.OrdinalIgnoreCase));
            return name == null ? null : new UserPrincipal(context, name);
        }
    }

    public class GroupPrincipal : Principal
    {
        private GroupPrincipal(PrincipalContext context, string samAccountName) : base(context, samAccountName) { }

        public static GroupPrincipal FindByIdentity(PrincipalContext context, string identityValue)
        {
            var name = context.Groups.Keys.FirstOrDefault(g => string.Equals(g, identityValue, StringComparison.OrdinalIgnoreCase));
            return name == null ? null : new GroupPrincipal(context, name);
        }

        /// <summary>The group's members; recursive also lists the members of member groups (each once).</summary>
        public IEnumerable<Principal> GetMembers(bool recursive)
        {
            var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { SamAccountName };
            var pending = new Queue<string>(Context.Groups[SamAccountName]);
            var result = new List<Principal>();
            while (pending.Count > 0)
            {
                var member = pending.Dequeue();
                if (!seen.Add(member)) continue;
                if (Context.Groups.ContainsKey(member))
                {
                    result.Add(FindByIdentity(Context, member));
                    if (recursive)
                        foreach (var m in Context.Groups[member]) pending.Enqueue(m);
                }
                else if (Context.Users.ContainsKey(member))
                {
                    result.Add(UserPrincipal.FindByIdentity(Context, member));
                }
            }
            return result;
        }
    }
}
