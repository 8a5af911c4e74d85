/*
 * Keeps, per bundle id, a list of remote asset packages in memory and mirrors each list to a
 * key-value storage under that bundle id. The constructor loads every stored key into the map.
 * Set, Update and Delete change the cached list first and then write a whole list back. Get hands
 * out a new list built from each package's Clone() result. Keys pass through the nested wrapper,
 * which turns '/' into '.' on the way into storage and '.' back into '/' when keys are listed.
 */
using System.Collections.Generic;
using System.Linq;
using RemoteResources;
using SYDENOR.Common.Env;
using BRITEVEX.Shared.Assets.Model;

namespace BRITEVEX.Shared.Assets.Logic
{
    public class RemoteAssetsSettings : IRemoteResourceSettings<string, RemoteAssetsPackage>
    {
        private readonly IKeyValueStorage _kvs;
        /// <summary>
        /// Bundle id to cached package list; GetInternal adds entries on demand, so the map can
        /// hold ids that were never written to storage.
        /// </summary>
        private readonly Dictionary<string, List<RemoteAssetsPackage>> _map;

        public RemoteAssetsSettings(IKeyValueStorage kvs)
        {
            // Every storage call below goes through the wrapper. For example, bundle id "a/b" is
            // stored as "a.b", and GetAllKeys returns it as "a/b" again. A stored key already
            // spelled "x.y" is also read back as "x/y".
            _kvs = new KeyValueStorageWrapper(kvs);
            _map = new Dictionary<string, List<RemoteAssetsPackage>>();
            var keys = _kvs.GetAllKeys();
            foreach (var key in keys)
            {
                // A key whose value reads back as null, using the null default, is left out of the
                // map.
                var resources = _kvs.Get<List<RemoteAssetsPackage>>(key, null);
                if (resources != null)
                {
                    _map.Add(key, resources);
                }
            }
        }

        public List<RemoteAssetsPackage> Get(string bundleId)
        {
            return GetInternal(bundleId).Select(r => r.Clone()).ToList();
        }

        public void Set(string bundleId, List<RemoteAssetsPackage> resources)
        {
            // The cached list object is cleared and refilled rather than replaced, so any
            // reference to it stays current. Storage receives the caller's list.
            var list = GetInternal(bundleId);
            list.Clear();
            list.AddRange(resources);
            _kvs.Put(bundleId, resources);
        }

        public void Update(RemoteAssetsPackage resource)
        {
            var list = GetInternal(resource.BundleId);
            // Packages are matched by FileName within the bundle. On a match only Offset is
            // copied, and otherwise the given object itself is added.
            var r = list.Find(o => o.FileName == resource.FileName);
            if (r != null)
            {
                r.Offset = resource.Offset;
            }
            else
            {
                list.Add(resource);
            }
            _kvs.Put(resource.BundleId, list);
        }

        public void Delete(RemoteAssetsPackage resource)
        {
            var list = GetInternal(resource.BundleId);
            var r = list.Find(o => o.FileName == resource.FileName);
            if (r != null)
            {
                // Only the first package with that FileName is removed. The list is rewritten to
                // storage even when nothing matched.
                list.Remove(r);
            }
            _kvs.Put(resource.BundleId, list);
        }

        /// <summary>
        /// For an unknown bundle id, an empty list is created and registered, so Get on a new id
        /// returns an empty list.
        /// </summary>
        private List<RemoteAssetsPackage> GetInternal(string bundleId)
        {
            List<RemoteAssetsPackage> list;
            if (!_map.TryGetValue(bundleId, out list))
            {
                list = new List<RemoteAssetsPackage>();
                _map.Add(bundleId, list);
            }
            return list;
        }

        private class KeyValueStorageWrapper : IKeyValueStorage
        {
            private const char EscapedChar = '/';
            private const char Delimiter = '.';
            private readonly IKeyValueStorage _origin;

            public KeyValueStorageWrapper(IKeyValueStorage origin)
            {
                _origin = origin;
            }

            private string Wrap(string key)
            {
                return key.Replace(EscapedChar, Delimiter);
            }

            private string Unwrap(string key)
            {
                return key.Replace(Delimiter, EscapedChar);
            }

            public T Get<T>(string key, T defaultValue)
            {
                return _origin.Get(Wrap(key), defaultValue);
            }

            public void Put<T>(string key, T value)
            {
                _origin.Put(Wrap(key), value);
            }

            public void Clear()
            {
                _origin.Clear();
            }

            public void Remove(string key)
            {
                _origin.Remove(Wrap(key));
            }

            public bool IsSet(string key)
            {
                return _origin.IsSet(Wrap(key));
            }

            public IList<string> GetAllKeys()
            {
                return _origin.GetAllKeys().Select(Unwrap).ToList();
            }
        }
    }
}
