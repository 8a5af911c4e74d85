/*
 * Caches lists of remote resources per integer bundle id and writes each change through to
 * key-value storage under the id's string form. Initialize loads every stored key that parses as
 * an integer, and Get hands out clones so callers can't change the cache.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Settings;
using RemoteResources;

namespace BRITEVEX.RemoteResourcesExtensions
{
	public class RemoteResourceSettings : IRemoteResourceSettings<int, RemoteResource>
	{
		private readonly IKeyValueStorage _kvs;
		private readonly Dictionary<int, List<RemoteResource>> _map;

		public RemoteResourceSettings(IKeyValueStorage kvs)
		{
			_kvs = kvs;
			_map = new Dictionary<int, List<RemoteResource>>();
		}

		public void Initialize()
		{
			foreach (var key in _kvs.GetAllKeys())
			{
				int bundleId;
				if (int.TryParse(key, out bundleId))
				{
					var list = _kvs.Get<List<RemoteResource>>(key);
					if (list != null)
						_map.Add(bundleId, list);
				}
			}
		}

		public List<RemoteResource> Get(int bundleId)
		{
			return GetInternal(bundleId)
				.Select(r => r.Clone()).ToList();
		}

		public void Set(int bundleId, List<RemoteResource> resources)
		{
			var list = GetInternal(bundleId);
			list.Clear();
			list.AddRange(resources);
			_kvs.Put(bundleId.ToString(), resources);
		}

		public void Update(RemoteResource resource)
		{
			var list = GetInternal(resource.BundleId);
			// Entries match by FileName; for an existing entry only Offset is copied, otherwise
			// the resource is appended.
			var r = list.Find(rr => rr.FileName == resource.FileName);
			if (r != null)
				r.Offset = resource.Offset;
			else
				list.Add(resource);
			_kvs.Put(resource.BundleId.ToString(), list);
		}

		public void Delete(RemoteResource resource)
		{
			var list = GetInternal(resource.BundleId);
			var r = list.Find(rr => rr.FileName == resource.FileName);
			if (r != null)
				list.Remove(r);
			// The list is written back even when nothing was removed.
			_kvs.Put(resource.BundleId.ToString(), list);
		}

		private List<RemoteResource> GetInternal(int bundleId)
		{
			List<RemoteResource> list;
			if (!_map.TryGetValue(bundleId, out list))
			{
				// A miss creates and caches an empty list, so even a Get call leaves an entry
				// behind.
				list = new List<RemoteResource>();
				_map.Add(bundleId, list);
			}
			return list;
		}
	}
}
