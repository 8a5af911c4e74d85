/*
 * Keeps, for each bundle id, the list of recorded asset packages in a dictionary and mirrors every
 * change into key-value storage. Initialize loads each stored list into the dictionary. Set,
 * Update and Delete change the in-memory list and then write the whole list back under the bundle
 * id. Keys pass through a wrapper that stores slashes as dots, so an id like "ui/main" is stored
 * as "ui.main". Looking up an unknown id creates an empty in-memory list instead of failing.
 */
using System;
using System.Collections.Generic;
using Core.Settings;
using RemoteResources;
using BRITEVEX.RemoteResourcesExtensions.Assets.Model;
using XLog;
using System.Linq;

namespace BRITEVEX.RemoteResourcesExtensions.Assets.Logic
{
    public class RemoteAssetsSettings : IRemoteResourceSettings<string, RemoteAssetsPackage>
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(RemoteAssetsSettings));

        private readonly IKeyValueStorage _kvs;
        private readonly Dictionary<string, List<RemoteAssetsPackage>> _map;

        public RemoteAssetsSettings(IKeyValueStorage kvs)
        {
            // All storage access goes through the wrapper, so keys read in Initialize and keys
            // written by Set, Update and Delete are translated the same way.
            _kvs = new KeyValueStorageWrapper(kvs);
            _map = new Dictionary<string, List<RemoteAssetsPackage>>();
        }

        /// <summary>
        /// Meant to run once before other calls; a second run over the same storage throws on the
        /// first id already in the map.
        /// </summary>
        public void Initialize()
        {
            Log.Info("Initialize assets settings");
            
            foreach (var bundleId in _kvs.GetAllKeys())
            {
                // Keys whose value is missing or stored as null are skipped.
                var resources = _kvs.Get<List<RemoteAssetsPackage>>(bundleId, null);
                if (resources == null)
                {
                    continue;
                }

                try
                {
                    // Add throws ArgumentException for an id already in the map, for example when
                    // two stored keys unwrap to the same id. Both lists are logged and the
                    // exception is rethrown, which stops initialization at that key.
                    _map.Add(bundleId, resources);
                }
                catch (ArgumentException)
                {
                    Log.Warn($"Can not add bundle: Id - {bundleId}, resources - {GetResourcesLogText(resources)}");

                    if (_map.ContainsKey(bundleId))
                    {
                        var existing = GetInternal(bundleId);
                        Log.Warn($"Seems to be a duplicate of: Id - {bundleId}, resources - {GetResourcesLogText(existing)}");
                    }
                    
                    throw;
                }
            }
            
            Log.Info("Initialized map resource assets. Assets - " + string.Join(";", _map.Select(m => m.Key).ToArray()));
        }

        /// <summary>
        /// Returns Clone results rather than the stored entries. An unknown id yields an empty list
        /// and registers it in memory.
        /// </summary>
        public List<RemoteAssetsPackage> Get(string bundleId)
        {
            return GetInternal(bundleId).Select(r => r.Clone()).ToList();
        }

        /// <summary>
        /// Replaces the contents of the existing in-memory list in place, so the list instance in
        /// _map stays the same, and then stores the caller's list.
        /// </summary>
        public void Set(string bundleId, List<RemoteAssetsPackage> resources)
        {
            Log.Info($"Set resources for bundle - {bundleId}, resources - {GetResourcesLogText(resources)}");
            
            var internalList = GetInternal(bundleId);
            internalList.Clear();
            internalList.AddRange(resources);
            _kvs.Put(bundleId, resources);
        }

        /// <summary>
        /// Entries are matched by FileName. For a match, only Offset is copied from the argument
        /// and the other fields keep their stored values; an unmatched resource is appended. The
        /// whole list is then written back.
        /// </summary>
        public void Update(RemoteAssetsPackage resource)
        {
            var internalList = GetInternal(resource.BundleId);
            var existing = internalList.Find(r => r.FileName == resource.FileName);
            if (existing != null)
            {
                Log.Info($"Resource exists for file name - {existing.FileName}");
                existing.Offset = resource.Offset;
            }
            else
            {
                Log.Info("Resource does not exists");
                internalList.Add(resource);
            }
            _kvs.Put(resource.BundleId, internalList);
        }

        /// <summary>
        /// Removes the first entry with the same FileName; the list is written back even when
        /// nothing matched.
        /// </summary>
        public void Delete(RemoteAssetsPackage resource)
        {
            Log.Info($"Delete resources: {GetResourceLogText(resource)}");
            
            var internalList = GetInternal(resource.BundleId);
            var existing = internalList.Find(r => r.FileName == resource.FileName);
            if (existing != null)
            {
                Log.Info($"Resource exists for file name - {existing.FileName}");
                internalList.Remove(existing);
            }
            else
            {
                Log.Info("Resource does not exists");
            }
            _kvs.Put(resource.BundleId, internalList);
        }

        /// <summary>
        /// On a miss, creates and registers an empty list in memory only; it reaches storage only
        /// when a caller writes that bundle back.
        /// </summary>
        private List<RemoteAssetsPackage> GetInternal(string bundleId)
        {
            Log.Info($"Get resource internal for bundleId - {bundleId}");
            
            List<RemoteAssetsPackage> list;
            if (!_map.TryGetValue(bundleId, out list))
            {
                Log.Info($"Didn't find resource for bundle id - {bundleId}, will create empty instance and add to map");
                list = new List<RemoteAssetsPackage>();
                _map.Add(bundleId, list);
            }

            return list;
        }
        
        /// <summary>
        /// A null input is logged as empty text instead of throwing.
        /// </summary>
        private static string GetResourcesLogText(List<RemoteAssetsPackage> resources)
        {
            if (resources != null)
            {
                return "[" + string.Join(",",  resources.Select(GetResourceLogText).ToArray()) + "]";
            }
            
            return string.Empty;
        }

        private static string GetResourceLogText(RemoteAssetsPackage resource)
        {
            if (resource != null)
            {
                return "{Version - " + resource.Version + ", Url - " + resource.Url + ", BundleId - " + resource.BundleId + ", FileName - " + resource.FileName + "}";
            }
            
            return string.Empty;
        }
        
        /// <summary>
        /// Translates keys between callers and storage: '/' becomes '.' on the way in, and '.'
        /// becomes '/' on the way out. So "ui/main" is stored as "ui.main", but an id that itself
        /// contains '.' comes back from GetAllKeys with '/' in its place.
        /// </summary>
        private sealed class KeyValueStorageWrapper : IKeyValueStorage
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

            public bool TryGet<T>(string key, out T value)
            {
                return _origin.TryGet(Wrap(key), out value);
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

            public bool IsSet<T>(string key)
            {
                return _origin.IsSet<T>(Wrap(key));
            }

            /// <summary>
            /// Only key listing uses Unwrap; every other member wraps the key it is given.
            /// </summary>
            public IList<string> GetAllKeys()
            {
                return _origin.GetAllKeys().Select(Unwrap).ToList();
            }
        }
    }
}
