/*
 * Reconciles a bundle's freshly listed resources with the entries saved in settings and the files
 * already on disk, so completed downloads are not fetched again. Each listed resource is matched
 * to a saved entry by bundle id and file name. A downloaded match that is not newer on the list
 * gets its stored zip version recorded and, when the list is newer, the listed values become a
 * pending Update. A resource whose file on disk has the expected length and passes verification
 * gets Offset and Size set to that length. Finally the bundle's list and the settings are replaced
 * with the listed resources.
 */
using RemoteResources;
using SYDENOR.Common.Logging;
using System.Collections.Generic;
using XLog;

namespace BRITEVEX.RemoteResourcesExtensions
{
	public class RemoteResourceBundleInitializer : IRemoteResourceBundleInitializer<int, RemoteResource>
	{
		static readonly Logger Log = LogManager.Default.GetLogger( nameof( RemoteResourceBundleInitializer ) );

		private readonly IRemoteResourceProvider<int, RemoteResource> _remoteResourceProvider;
		private readonly IRemoteResourceStorage<ResourceFileDescription> _storage;
		private readonly IRemoteResourceSettings<int, RemoteResource> _settings;
		private readonly IRemoteResourceVerifier _remoteResourceVerifier;
		private readonly IVersionComparer<RemoteResource> _versionComparer;
		private readonly bool _skipZipHeaderVerification;

		public RemoteResourceBundleInitializer( IRemoteResourceProvider<int, RemoteResource> remoteResourceProvider, IRemoteResourceStorage<ResourceFileDescription> storage, IRemoteResourceSettings<int, RemoteResource> settings, IRemoteResourceVerifier remoteResourceVerifier, IVersionComparer<RemoteResource> versionComparer, IRemoteResourcesSettings resourcesSettings )
		{
			_remoteResourceProvider = remoteResourceProvider;
			_storage = storage;
			_settings = settings;
			_remoteResourceVerifier = remoteResourceVerifier;
			_versionComparer = versionComparer;
			_skipZipHeaderVerification = resourcesSettings.IsNeedToSkipZipHeaderVerification;
		}

		public void InitializeBundle( RemoteResourceBundle<int, RemoteResource> bundle )
		{
			Log.Debug( LogCategory.Resources | LogCategory.Init, $"Get remote resources with bundle ID {bundle.Id}" );

			var remoteResources = _remoteResourceProvider.GetRemoteResources( bundle.Id );
			var remoteSettingResource = _settings.Get( bundle.Id );

			foreach ( var newResource in remoteResources )
			{
				// Find returns null when nothing was saved for this file, which sends the resource
				// to the disk-only check in the else branch.
				var existResource = remoteSettingResource.Find( p => p.BundleId.Equals( newResource.BundleId ) && p.FileName == newResource.FileName );
				if ( existResource != null )
				{
					// Nothing is touched when Compare returns -1, so a listed version older than
					// the saved one is kept exactly as listed.
					if ( _versionComparer.Compare( newResource, existResource ) != -1 )
					{
						if ( existResource.IsDownloaded )
						{
							// Uses the version storage recorded for the file on disk, so the
							// comparison below is made against what is really downloaded.
							existResource.ResourceVersion = _storage.GetResourceDescription( existResource.FileName ).Version;

							ResourceVersionProvider.AddZipDownloaded(bundle.Id, _storage.GetResourceDescription(existResource.FileName).Version);

							//Всегда обновляем версию ресурса, независимо от размера и хэша, что бы не было ошибок ContentHash блоков в RemoteContentTable
							if (_versionComparer.Compare(newResource, existResource) == 1)
							{
								// After this the listed resource carries the saved url, name, size
								// and version, and its Update holds the listed values, so the
								// existing file stays in use until the bundle updater applies the
								// update.
								UpdateResource(existResource, newResource);
							}

							var fileSize = _storage.GetFileSize( newResource.FileName );
							// Accepts the file when its length equals the listed size, or when the
							// list gives size 0 and the length equals the saved size. Example:
							// listed 0, saved 5000, file 5000 passes; a file of 4000 fails.
							if ( fileSize > 0 && ( fileSize == newResource.Size || ( newResource.Size == 0 && fileSize == existResource.Size ) ) )
							{
								// When settings skip zip header verification, a matching length
								// alone is enough.
								if ( _skipZipHeaderVerification || _remoteResourceVerifier.Verify( existResource ) )
								{
									newResource.Offset = fileSize;
									newResource.Size = fileSize;
								}
							}
						}
						else
						{
							// A saved entry that is not fully downloaded leaves the listed
							// resource unchanged; a newer version is only logged.
							if ( _versionComparer.Compare( newResource, existResource ) == 1 )
							{
								Log.Warn( $"Soft-update on partial download?" );
							}
						}
					}
				}
				else
				{
					var fileSize = _storage.GetFileSize( newResource.FileName );
					// With no saved entry there is no saved size to compare, so a listed size of 0
					// accepts any non-empty file.
					if ( fileSize > 0 &&
						  ( fileSize == newResource.Size || newResource.Size == 0 ) )
					{
						if ( _remoteResourceVerifier.Verify( newResource ) )
						{
							var description = _storage.GetResourceDescription( newResource.FileName );
							// The file is accepted only if its stored version equals the listed
							// one and a second verification with the extra flag also passes.
							if ( _versionComparer.CompareVersions( newResource.ResourceVersion, description.Version ) == 0 &&
								  _remoteResourceVerifier.Verify( newResource, true ) )
							{
								newResource.Offset = fileSize;
								newResource.Size = fileSize;
							}
						}
					}
				}
			}

			// Entries no longer on the list are dropped from the bundle here.
			bundle.Resources.Clear();
			bundle.Resources.AddRange( remoteResources );

			_settings.Set( bundle.Id, remoteResources );
		}

		/// <summary>
		/// The clone must be taken before CopyTo overwrites newResource, otherwise the listed
		/// values would be lost instead of moved into Update.
		/// </summary>
		protected void UpdateResource( RemoteResource existResource, RemoteResource newResource )
		{
			var oldResource = newResource.Clone();
			existResource.CopyTo( newResource );
			newResource.Update = oldResource;
		}

		protected virtual void OnSameVersionDifferentSizeCollision( RemoteResourceBundle<int, RemoteResource> bundle, RemoteResource existResource, RemoteResource newResource )
		{
			Log.Warn(LogCategory.Resources, $"Resource {existResource.FileName} in bundle (Id = {bundle.Id}) has same version but invalid size. Version = {existResource.ResourceVersion}. Old Size = {existResource.Size}. New Size = {newResource.Size}");
		}
	}
}
