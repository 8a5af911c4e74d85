/*
 * Registers a remote assets package with the dynamic content system, so that its content is
 * available under its bundle id. Initialize queues the work through the thread environment. The
 * queued work skips packages the content provider already holds, builds a content manager over a
 * per-package sub-storage of the remote assets directory, registers it under the bundle id and
 * raises RemoteAssetsPackageInitialized. The instance owns the root file storage and releases it
 * in Dispose.
 */
using ContentSystem;
using XLog;
using BRITEVEX.RemoteResourcesExtensions.Assets.Model;
using System;
using Core.Storage;
using System.IO;
using Evtero.Storage;
using Evtero.Content;
using Evtero.Threading;
using System.Diagnostics;

namespace BRITEVEX.RemoteResourcesExtensions.Assets.Logic
{
    public class RemoteAssetsContentInitializer : IDisposable
    {
        private readonly IFileStorage _rootStorage;
        private readonly IContentBuilder _contentBuilder;
        private readonly IContentProvider _contentProvider;
        private readonly IDymanicContentRegistrar _dynamicContentRegistrar;
        private readonly RemoteAssetsEventAggregator _eventAggregator;
        private readonly IThreadEnvironment _threadEnvironment;

        private static readonly Logger Log = LogManager.Default.GetLogger("RemoteAssetsContentInitializer");

        public RemoteAssetsContentInitializer(IContentProvider contentProvider, IDirectory remoteAssetsDirectory, IContentBuilder contentBuilder, IDymanicContentRegistrar dynamicContentRegistrar,
            RemoteAssetsEventAggregator eventAggregator, IThreadEnvironment threadEnvironment)
        {
            _contentProvider = contentProvider;
            _dynamicContentRegistrar = dynamicContentRegistrar;
            _eventAggregator = eventAggregator;
            _threadEnvironment = threadEnvironment;
            _contentBuilder = contentBuilder;

            // One root storage over the remote assets directory is shared by all packages; Dispose
            // releases it.
            _rootStorage = new FileStorage(remoteAssetsDirectory.Path);
        }

        public void Initialize(RemoteAssetsPackage package)
        {
            _threadEnvironment.MarshalAsync(() =>
            {
                var packageId = package.BundleId;

                // A duplicate registration is refused: a warning is logged, an attached debugger
                // breaks, and nothing else happens.
                if (_contentProvider.Contains(packageId))
                {
                    Log.Warn($"Remote assets package[{packageId}] already exists in content provider.");
                    if (Debugger.IsAttached)
                    {
                        Debugger.Break();
                    }
                    return;
                }

                Log.Trace("Registering remote assets package['" + packageId + "']...");

                try
                {
                    // Each package gets a sub-storage named after its bundle id, such as
                    // "game7/lobby".
                    IFileStorage subStorage = _rootStorage.CreateSubStorage(packageId);

                    // The bitwise test picks the binary builder whenever the Binary bit is set,
                    // even with other flags; every other package is opened as a zip archive.
                    IHierarchicContentManager contentManager = ((package.Flags & PackageFlags.Binary) == PackageFlags.Binary) ?
                        _contentBuilder.BuildBinary(subStorage, _rootStorage.RootDirectory, package.FileName) :
                        _contentBuilder.BuildZip(subStorage, _rootStorage.RootDirectory, package.FileName);

                    _dynamicContentRegistrar.RegisterContent(packageId, contentManager);

                    // Registration has already happened by this point, so a blank id is still
                    // registered and only the initialized event is withheld.
                    if (string.IsNullOrWhiteSpace(packageId))
                    {
                        Log.Warn("PackageId is wrong for package name ['" + package.FileName + "']");
                    }
                    else
                    {
                        _eventAggregator.RemoteAssetsPackageInitialized.Raise(packageId);
                    }
                }
                catch (IOException e)
                {
                    Log.Warn("Registering remote assets package['" + packageId + "'] is fail.", e);
                    return;
                }
            });
        }

        public void Dispose()
        {
            _rootStorage.Dispose();
        }
    }
}
