/*
 * Applies the pending updates that the initializer parked in each resource's Update. For each such
 * resource it removes the stored file and its settings entry, copies in the new data and resets
 * Offset to 0, and then it saves the whole bundle list.
 */
using System.Linq;
using RemoteResources;

namespace BRITEVEX.Shared.Machines.Logic
{
    public class RemoteResourceBundleUpdater : IRemoteResourceBundleUpdater<int, RemoteResource>
    {
        private readonly IRemoteResourceStorage _storage;
        private readonly IRemoteResourceSettings<int, RemoteResource> _settings;

        public RemoteResourceBundleUpdater(IRemoteResourceStorage storage, IRemoteResourceSettings<int, RemoteResource> settings)
        {
            _storage = storage;
            _settings = settings;
        }

        public bool HasUpdate(RemoteResourceBundle<int, RemoteResource> bundle)
        {
            return bundle.Resources.Any(r => r.Update != null);
        }

        public void Update(RemoteResourceBundle<int, RemoteResource> bundle)
        {
            foreach (var resource in bundle.Resources)
            {
                if (resource.Update != null)
                {
                    _storage.DeleteFile(resource.FileName);
                    _settings.Delete(resource);
                    // The copied-in Update comes from a clone taken before Update was set, so for
                    // entries from the shown providers, which leave it unset, the pending update
                    // is cleared.
                    resource.Update.CopyTo(resource);
                    resource.Offset = 0;
                }
            }

            _settings.Set(bundle.Id, bundle.Resources);
        }
    }
}
