/*
 * Token and user records plus one shared in-memory cache for the process. LocalCacheService maps a
 * domain name to a key and then to a boxed item, and every method builds that key through
 * GetCacheKey, so adds, reads and removals agree on the same string. Domains are created only by
 * add or update; reads and removals never create them. A timer started in the constructor empties
 * the whole cache every hour, so any item can vanish between two calls.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Osprey.Common.DataContracts.Extensions;

namespace Osprey.Common.DataContracts.NetCore
{
    public class AuthTokenModel
    {
        public Guid AuthTokenId { get; set; }
        public long AuthTokenTsTicks { get; set; }
        public string TokenType { get; set; }
        public string Status { get; set; }
        public string Subject { get; set; }
        public long ExpiryTsTicks { get; set; }

        /// <summary>
        /// Subtracts the issue ticks from the expiry ticks. An expiry 36,000,000,000 ticks after
        /// issue gives one hour; an expiry earlier than issue gives a negative span.
        /// </summary>
        public TimeSpan TokenLifeTime => new TimeSpan(ExpiryTsTicks - AuthTokenTsTicks);
    }

    public class IdentityModel
    {
    }

    public class LocalCacheService
    {
        /// <summary>
        /// The constructor is private, so this is the only instance, and its clear period is fixed
        /// at one hour.
        /// </summary>
        public static LocalCacheService Service { get; } = new LocalCacheService(TimeSpan.FromHours(1));

        private readonly ConcurrentDictionary<string, ConcurrentDictionary<string, object>> _cache =
            new ConcurrentDictionary<string, ConcurrentDictionary<string, object>>();

        /// <summary>
        /// Holding each Timer here keeps it referenced, so the garbage collector cannot collect it
        /// and stop its callbacks.
        /// </summary>
        private List<Timer> _timers = new List<Timer>();


        private LocalCacheService(TimeSpan cacheClearPeriod)
        {
            AddRefreshTimer(cacheClearPeriod, x => { _cache.Clear(); });
        }

        /// <summary>
        /// Works as get-or-add. If TryAdd loses because the key exists, the existing item is read
        /// and returned instead. If that read also misses, for example because the hourly clear ran
        /// in between, the loop tries the add again. A stored item of another type makes the cast
        /// throw InvalidCastException.
        /// </summary>
        public T TryAddCacheItem<T>(string domain, T item, string primaryKey, params string[] secondaryKeys)
        {
            var dom = GetOrAddDomainCache(domain);
            object objRetrieved;
            var key = "";
            do
            {
                key = GetCacheKey(primaryKey, secondaryKeys);
                if (dom.TryAdd(key, item))
                    return item;
            } while (!dom.TryGetValue(key, out objRetrieved));

            return (T)objRetrieved;
        }

        /// <summary>
        /// A key with no secondary keys is just primaryKey. Otherwise primaryKey is followed by "|"
        /// and then the secondary part, and RemoveRange relies on that "|" separator to find
        /// related keys.
        /// </summary>
        public string GetCacheKey(string primaryKey, string[] secondaryKeys)
        {
            if (secondaryKeys == null || secondaryKeys.Length == 0)
                return primaryKey;
            return primaryKey + "|" + secondaryKeys?.Concat("|");
        }

        private ConcurrentDictionary<string, object> GetOrAddDomainCache(string domain)
        {
            if (!_cache.TryGetValue(domain, out var dom))
            {
                dom = new ConcurrentDictionary<string, object>();
                _cache.TryAdd(domain, dom);
            }

            return dom;
        }

        /// <summary>
        /// Overwrites any existing value for the key, and creates the domain if it is missing.
        /// </summary>
        public void UpdateCacheItem<T>(string domain, T item, string primaryKey, params string[] secondaryKeys)
        {
            var dom = GetOrAddDomainCache(domain);
            dom[GetCacheKey(primaryKey, secondaryKeys)] = item;
        }

        /// <summary>
        /// Returns false with default(T) when the domain or key is missing. A value stored under a
        /// different type throws on the cast rather than returning false.
        /// </summary>
        public bool TryGetCacheItem<T>(string domain, out T retrievedItem, string primaryKey,
            params string[] secondaryKeys)
        {
            if (!_cache.TryGetValue(domain, out var dom))
            {
                retrievedItem = default;
                return false;
            }

            if (!dom.TryGetValue(GetCacheKey(primaryKey, secondaryKeys), out var objRetrieved))
            {
                retrievedItem = default;
                return false;
            }

            retrievedItem = (T)objRetrieved;
            return true;
        }

        public bool TryRemoveCacheItem<T>(string domain, out T removedItem, string primaryKey,
            params string[] secondaryKeys)
        {
            if (!_cache.TryGetValue(domain, out var dom))
            {
                removedItem = default;
                return false;
            }

            if (!dom.TryRemove(GetCacheKey(primaryKey, secondaryKeys), out var objRetrieved))
            {
                removedItem = default;
                return false;
            }

            removedItem = (T)objRetrieved;
            return true;
        }

        /// <summary>
        /// Regex.IsMatch matches anywhere in the key unless the pattern is anchored. The key set is
        /// copied with ToList before removal starts. For example, "^42\|" removes "42|a" but not
        /// "42" or "x42|a". A missing domain does nothing.
        /// </summary>
        public void RemoveRangeByPattern(string domain, string regEx)
        {
            if (_cache.TryGetValue(domain, out var dom))
                foreach (var key in dom.Keys.Where(x => Regex.IsMatch(x, regEx)).ToList())
                    dom.TryRemove(key, out var removedItem);
        }

        public void RemoveRange(string domain, string primaryKey, params string[] secondaryKeys)
        {
            if (_cache.TryGetValue(domain, out var dom))
            {
                var keyPrefix = GetCacheKey(primaryKey, secondaryKeys);
                // Removes the exact key and every key that extends it after a "|". For primary key
                // "42" this removes "42" and "42|a" but not "420".
                foreach (var key in dom.Keys.Where(x => x.StartsWith(keyPrefix + "|") || x == keyPrefix).ToList())
                    dom.TryRemove(key, out var removedItem);
            }
        }

        public void AddRefreshTimer(TimeSpan timeSpan, Action<object> refreshCacheHandler)
        {
            lock (_timers)
            {
                // The first callback fires after timeSpan and then repeats every timeSpan on a
                // thread-pool thread with null state. Timers are never removed, and the lock
                // guards the list, which is not thread-safe.
                _timers.Add(new Timer(refreshCacheHandler.Invoke, null, timeSpan, timeSpan));
            }
        }

        public void RemoveDomain(string domain)
        {
            _cache.TryRemove(domain, out var dummy);
        }

        /// <summary>
        /// Has the same effect as the hourly timer: all domains are dropped, not just their items.
        /// </summary>
        public void Clear()
        {
            _cache.Clear();
        }
    }

    public class UserModel
    {
        public int AuthLevel { get; set; }
        public HmiRoles UserRole { get; set; }
        public Guid UserId { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string Username { get; set; }
        public string UsernameNorm { get; set; }
        public bool TwoFactorEnabled { get; set; }
        public bool IsDisabled { get; set; }

        /// <summary>
        /// Only the validity end is checked. A null ValidTsTo means no expiry. IsDisabled,
        /// LockoutEndTicks and the other fields do not affect the result.
        /// </summary>
        public bool IsValid()
        {
            var now = DateTime.UtcNow;
            if (ValidTsTo != null && now > ValidTsTo)
                return false;
            return true;
        }

        public string LanguageCode { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public string PasswordHash { get; set; }
        public string XWSPasswordHash { get; set; }
        public int AccessFailedCount { get; set; }
        public string ConcurrencyStamp { get; set; }
        public bool LockoutEnabled { get; set; }
        public long? LockoutEndTicks { get; set; }
        public string SecurityStamp { get; set; }
        public bool EmailConfirmed { get; set; }
        public bool PhoneNumberConfirmed { get; set; }

        public long? ValidTsToTicks { get; set; }

        /// <summary>
        /// Ticks are read as UTC, which matches the DateTime.UtcNow comparison in IsValid.
        /// </summary>
        public DateTime? ValidTsTo => ValidTsToTicks.HasValue
            ? new DateTime(ValidTsToTicks.Value, DateTimeKind.Utc)
            : (DateTime?)null;

        public DateTime? ValidTsToSave { get; set; }
        public long UpdatedTsTicks { get; set; }

        public DateTime UpdatedTs => new DateTime(UpdatedTsTicks, DateTimeKind.Utc);
        public long InsertedTsTicks { get; set; }

        public DateTime InsertedTs => new DateTime(InsertedTsTicks, DateTimeKind.Utc);
        public long? LastLoginTsTicks { get; set; }

        public DateTime? LastLoginTs => LastLoginTsTicks.HasValue
            ? new DateTime(LastLoginTsTicks.Value, DateTimeKind.Utc)
            : (DateTime?)null;

        public UserModel Clone()
        {
            // Makes a shallow copy: each property value is copied as is, so any reference-typed
            // value is shared with the original.
            return (UserModel)MemberwiseClone();
        }
    }
}
