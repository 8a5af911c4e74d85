/*
 * Holds bundles keyed by id in one dictionary, and every access goes through a lock on it.
 * SetBundles replaces the whole set, while AddBundles merges, so a bundle with an id that already
 * exists overwrites the earlier one. Get casts the stored bundle to the subtype the caller asks
 * for.
 */
using System;
using System.Collections.Generic;

namespace RemoteResources
{
    public class RemoteResourceBundleRepository<TBundleId, TResource>
        where TBundleId : IEquatable<TBundleId>
        where TResource : IDownloadable<TBundleId>
    {
        private readonly Dictionary<TBundleId, RemoteResourceBundle<TBundleId, TResource>> _bundles =
            new Dictionary<TBundleId, RemoteResourceBundle<TBundleId, TResource>>();

        public bool IsEmpty
        {
            get { lock (_bundles) return _bundles.Count == 0; }
        }

        public TBundleId[] Ids
        {
            // Returns a copied array, so callers do not see later changes.
            get { lock (_bundles) return new List<TBundleId>(_bundles.Keys).ToArray(); }
        }

        public void SetBundles(RemoteResourceBundle<TBundleId, TResource>[] bundles)
        {
            lock (_bundles)
            {
                _bundles.Clear();
                // AddBundles takes the same lock again, which Monitor allows on one thread, so
                // clearing and refilling happen as one step for other threads.
                AddBundles(bundles);
            }
        }

        public void AddBundles(RemoteResourceBundle<TBundleId, TResource>[] bundles)
        {
            lock (_bundles)
            {
                foreach (var bundle in bundles)
                {
                    _bundles[bundle.Id] = bundle;
                }
            }
        }

        public TBundle Get<TBundle>(TBundleId bundleId) where TBundle : RemoteResourceBundle<TBundleId, TResource>
        {
            lock (_bundles)
            {
                RemoteResourceBundle<TBundleId, TResource> bundle;
                if (!_bundles.TryGetValue(bundleId, out bundle))
                {
                    throw new KeyNotFoundException($"Remote resource bundle {bundleId} is unknown");
                }
                // Throws InvalidCastException if the stored bundle is not a TBundle.
                return (TBundle)bundle;
            }
        }
    }
}
