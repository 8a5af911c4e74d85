/*
 * Reconciles a bundle's resources from three sources: the provider's current list, the list saved
 * in settings, and files already in storage. For each provided resource it may record a stored
 * file as present by setting Offset and Size to the file size. When the stored copy is older, it
 * instead swaps in the stored data and parks the provider's data in Update for the bundle updater.
 * The resulting list replaces the bundle's contents and is saved back to settings.
 */
using System;
using System.Diagnostics;
using RemoteResources;
using BRITEVEX.Shared.Logging;
using XLog;

namespace BRITEVEX.Shared.Machines.Logic
{
    public class RemoteResourceBundleInitializer : IRemoteResourceBundleInitializer<int, RemoteResource>
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("TaskRepeater");
        private readonly IRemoteResourceProvider<int, RemoteResource> _remoteResourceProvider;
        private readonly IRemoteResourceStorage _storage;
        private readonly IRemoteResourceSettings<int, RemoteResource> _settings;
        private readonly IRemoteResourceVerifier _remoteResourceVerifier;
        private readonly IVersionComparer<RemoteResource> _versionComparer;

        public RemoteResourceBundleInitializer(IRemoteResourceProvider<int, RemoteResource> remoteResourceProvider, 
            IRemoteResourceStorage storage, 
            IRemoteResourceSettings<int, RemoteResource> settings, 
            IRemoteResourceVerifier remoteResourceVerifier,
            IVersionComparer<RemoteResource> versionComparer)
        {
            _remoteResourceProvider = remoteResourceProvider;
            _storage = storage;
            _settings = settings;
            _remoteResourceVerifier = remoteResourceVerifier;
            _versionComparer = versionComparer;
        }

        public void InitializeBundle(RemoteResourceBundle<int, RemoteResource> bundle)
        {
            Log.Info(LogCategory.Resources | LogCategory.Init, string.Format("Get remote resources with bundle ID {0}", bundle.Id));
            var remoteResources = _remoteResourceProvider.GetRemoteResources(bundle.Id);
            var oldRemoteResources = _settings.Get(bundle.Id);

            foreach (var newResource in remoteResources)
            {
                // Entries are matched on bundle ID and file name, not on version.
                var oldResource = oldRemoteResources.Find(p => p.BundleId.Equals(newResource.BundleId) && p.FileName == newResource.FileName);
                if (oldResource != null)
                {
                    // Only a provided version equal to or newer than the saved one is examined; an
                    // older one goes into the bundle exactly as the provider gave it.
                    if (_versionComparer.Compare(newResource, oldResource) != -1)
                    {
                        if (oldResource.IsDownloaded)
                        {
                            // Take a version from file's attribute
                            oldResource.ResourceVersion = _storage.GetResourceVersion(oldResource.FileName);

                            // The saved entry now carries the version read from storage. If the
                            // provided version is newer, UpdateResource makes newResource describe
                            // the stored file and keeps the provided data as its pending Update.
                            if (_versionComparer.Compare(newResource, oldResource) == 1)
                            {
                                UpdateResource(oldResource, newResource);
                            }

                            var fileSize = _storage.GetFileSize(newResource.FileName);
                            // Example: the provider gives Size 0, the saved entry says 5000 and
                            // the file has 5000 bytes, so if the check passes, Offset and Size
                            // both become 5000. After UpdateResource, newResource.Size already
                            // holds the saved size.
                            if (fileSize > 0 && 
                                (fileSize == newResource.Size || 
                                 (newResource.Size == 0 && fileSize == oldResource.Size)) && 
                                _remoteResourceVerifier.Verify(oldResource, false))
                            {
                                // Resource can be in other versions, but exists in storage
                                newResource.Offset = fileSize;
                                newResource.Size = fileSize;
                            }
                        }
                        else if (_versionComparer.Compare(newResource, oldResource) == 1 && Debugger.IsAttached)
                        {
                            // This is reached only with a debugger attached, when the saved entry
                            // is not downloaded and the provided version is newer; otherwise the
                            // entry stays as provided.
                            Debugger.Break();
                        }
                    }
                }
                else
                {
                    // With no saved entry, a file may still be in storage. It is accepted only if
                    // its size fits or no size was given, it passes Verify with false, its stored
                    // version equals the provided one, and it passes Verify with true.
                    var size = _storage.GetFileSize(newResource.FileName);
                    if (size > 0)
                    {
                        if ((size == newResource.Size || newResource.Size == 0) && 
                            _remoteResourceVerifier.Verify(newResource, false))
                        {
                            // Check hash/crc
                            var resourceVersion = _storage.GetResourceVersion(newResource.FileName);
                            if (_versionComparer.CompareVersions(newResource.ResourceVersion, resourceVersion) == 0 &&
                                _remoteResourceVerifier.Verify(newResource, true))
                            {
                                newResource.Offset = size;
                                newResource.Size = size;
                            }
                        }
                    }
                }
            }

            // Update bundle
            bundle.Resources.Clear();
            // The same list objects go to both the bundle and settings.
            bundle.Resources.AddRange(remoteResources);
            // Update settings with actual info
            _settings.Set(bundle.Id, remoteResources);
        }

        /// <summary>
        /// Example: a stored v1 and a provided v2 leave newResource holding v1's data, with Update
        /// pointing to a copy of the v2 entry. The backup is cloned before Update is set, so its
        /// own Update stays whatever the provided entry had.
        /// </summary>
        protected void UpdateResource(RemoteResource existResource, RemoteResource newResource)
        {
            var backup = newResource.Clone();
            existResource.CopyTo(newResource);
            newResource.Update = backup;
        }

        protected virtual void OnSameVersionDifferentSizeCollision(RemoteResourceBundle<int, RemoteResource> bundle, RemoteResource existResource, RemoteResource newResource)
        {
            Log.Warn(LogCategory.Resources,
                string.Format(
                    "Resource {0} in bundle (Id = {1}) has same version but invalid size. Version = {2}. Old Size = {3}. New Size = {4}",
                    existResource.FileName, bundle.Id, existResource.ResourceVersion, existResource.Size, newResource.Size));
        }
    }
}
