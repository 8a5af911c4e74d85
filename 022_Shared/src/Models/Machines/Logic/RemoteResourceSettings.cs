/*
 * Caches remote resource lists per bundle id in memory and writes each change back to key-value
 * storage under the bundle id's string. The constructor loads every storage key that parses as an
 * Int32 and skips any other key or any null value. Reads hand out clones, while Set, Update and
 * Delete change the cached list and then store the whole list again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RemoteResources;
using SYDENOR.Common.Env;

namespace BRITEVEX.Shared.Machines.Logic
{
    public class RemoteResourceSettings : IRemoteResourceSettings<Int32, RemoteResource>
    {
        private readonly IKeyValueStorage _kvs;
        private readonly Dictionary<Int32, List<RemoteResource>> _map;

        public RemoteResourceSettings(IKeyValueStorage kvs)
        {
            _kvs = kvs;
            _map = new Dictionary<int, List<RemoteResource>>();
            var keys = _kvs.GetAllKeys();
            foreach (var key in keys)
            {
                Int32 bundleId;
                if (Int32.TryParse(key, out bundleId) == true)
                {
                    // A key such as "42" loads as bundle 42, and non-numeric keys are left alone.
                    var resources = _kvs.Get<List<RemoteResource>>(key, null);
                    if (resources != null)
                    {
                        _map.Add(bundleId, resources);
                    }
                }
            }
        }

        /// <summary>
        /// The items are cloned so that a caller cannot change the cache; an unknown bundle returns
        /// an empty list.
        /// </summary>
        public List<RemoteResource> Get(Int32 bundleId)
        {
            return GetInternal(bundleId).Select(r=>r.Clone()).ToList();
        }

        /// <summary>
        /// Empties and refills the cached list in place, so the list object kept in the map stays
        /// the same; the caller's items are added by reference.
        /// </summary>
        public void Set(Int32 bundleId, List<RemoteResource> resources)
        {
            var internalResources = GetInternal(bundleId);
            internalResources.Clear();
            internalResources.AddRange(resources);
            _kvs.Put(bundleId.ToString(), resources);
        }

        /// <summary>
        /// Resources are matched by FileName. An existing entry has only its Offset replaced, and
        /// an unknown file is added as given.
        /// </summary>
        public void Update(RemoteResource resource)
        {
            var resources = GetInternal(resource.BundleId);
            var res = resources.Find(r => r.FileName == resource.FileName);
            if (res != null)
            {
                res.Offset = resource.Offset;
            }
            else
            {
                resources.Add(resource);
            }
            _kvs.Put(resource.BundleId.ToString(), resources);
        }

        /// <summary>
        /// The list is written back even when no entry matched.
        /// </summary>
        public void Delete(RemoteResource resource)
        {
            var resources = GetInternal(resource.BundleId);
            var res = resources.Find(r => r.FileName == resource.FileName);
            if (res != null)
            {
                resources.Remove(res);
            }
            _kvs.Put(resource.BundleId.ToString(), resources);
        }

        /// <summary>
        /// An unknown bundle gets a new empty list that is added to the map but not to storage,
        /// until a later write saves it.
        /// </summary>
        private List<RemoteResource> GetInternal(Int32 bundleId)
        {
            List<RemoteResource> resources;
            if (_map.TryGetValue(bundleId, out resources) == false)
            {
                resources = new List<RemoteResource>();
                _map.Add(bundleId, resources);
            }
            return resources;
        }

    }
}
