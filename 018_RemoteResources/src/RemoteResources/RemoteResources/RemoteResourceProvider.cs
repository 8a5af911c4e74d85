/*
 * Downloads a JSON description of remote resources in Initialize, turns it into per-bundle lists
 * through the injected factory, and serves clones of those lists. A null factory result becomes an
 * empty map. The map is swapped in under a lock on this instance. GetRemoteResources returns an
 * empty list for an unknown id or before Initialize has finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace RemoteResources
{
    public abstract class RemoteResourceProvider<TBundleId, TBundle> : IRemoteResourceProvider<TBundleId, TBundle>
        where TBundle : IDownloadable<TBundleId>, ICanClone<TBundle>
    {
        private readonly Func<HttpClient> _getClient;
        private readonly Func<string, Dictionary<TBundleId, List<TBundle>>> _dtoFactory;
        private Dictionary<TBundleId, List<TBundle>> _remoteResources;

        protected RemoteResourceProvider(Func<HttpClient> getClient, Func<string, Dictionary<TBundleId, List<TBundle>>> dtoFactory)
        {
            _getClient = getClient;
            _dtoFactory = dtoFactory;
        }

        public abstract string RemoteResourcesUrl { get; }

        public async Task Initialize()
        {
            string json;
            // Each Initialize call disposes the client that the factory returns.
            using (var client = _getClient())
            using (var response = await client.GetAsync(RemoteResourcesUrl).ConfigureAwait(false))
            {
                // A non-success status throws HttpRequestException, and the previous map stays in
                // place.
                response.EnsureSuccessStatusCode();
                json = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            }
            var resources = _dtoFactory(json) ?? new Dictionary<TBundleId, List<TBundle>>();
            lock (this)
            {
                _remoteResources = resources;
            }
        }

        public List<TBundle> GetRemoteResources(TBundleId bundleId)
        {
            lock (this)
            {
                List<TBundle> resources;
                if (_remoteResources == null || !_remoteResources.TryGetValue(bundleId, out resources))
                {
                    return new List<TBundle>();
                }
                return resources.Select(r => r.Clone()).ToList();
            }
        }
    }
}
