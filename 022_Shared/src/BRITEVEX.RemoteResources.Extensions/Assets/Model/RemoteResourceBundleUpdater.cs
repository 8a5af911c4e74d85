/*
 * Applies the pending updates that the initializer attached to a bundle's resources. For each
 * resource with an Update, it deletes the old file and its settings entry, copies the update's
 * fields over the resource, and resets Offset to 0 so the new file starts from the beginning. The
 * whole list is then saved.
 */
using RemoteResources;
using System.Linq;

namespace BRITEVEX.RemoteResourcesExtensions
{
	public class RemoteResourceBundleUpdater : IRemoteResourceBundleUpdater<int, RemoteResource>
	{
		readonly IRemoteResourceStorage _storage;
		readonly IRemoteResourceSettings<int, RemoteResource> _settings;

		public RemoteResourceBundleUpdater( IRemoteResourceStorage storage, IRemoteResourceSettings<int, RemoteResource> settings)
		{
			_storage = storage;
			_settings = settings;
        }

		public bool HasUpdate(RemoteResourceBundle<int, RemoteResource> bundle)
		{
			return bundle.Resources.Any(r=>r.Update !=null);
		}

		public void Update( RemoteResourceBundle<int, RemoteResource> bundle )
		{
			foreach(var res in bundle.Resources)
			{
				if(res.Update!=null)
				{
					_storage.DeleteFile( res.FileName );
					_settings.Delete( res );
					res.Update.CopyTo( res );
					res.Offset = 0;
				}
			}
			_settings.Set( bundle.Id, bundle.Resources );
		}
	}
}
