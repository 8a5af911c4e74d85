/*
 * Holds one global download permission, true until first updated, and answers every per-tag query
 * from it, so a tag never changes the answer. UpdateGlobalPermission stores the value before
 * raising GlobalPermissionUpdated, so handlers already read the new value. TagPermissionUpdated is
 * not raised anywhere in this class.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.RemoteResourcesExtensions.Contracts;
using XLog;

namespace BRITEVEX.RemoteResourcesExtensions
{
	public class AssetsDownloadPermissionComponent : IAssetsDownloadPermissionComponent
	{
		private static readonly Logger Log = LogManager.Default.GetLogger(nameof(AssetsDownloadPermissionComponent));

		public void UpdateGlobalPermission(bool value)
		{
			_globalPermission = value;
			GlobalPermissionUpdated(value);
		}

		public bool HasGlobalPermission
		{
			get { return _globalPermission; }
		}

		public bool HasTagPermission(string tag)
		{
			return HasGlobalPermission;
		}

		public Task<bool> GetTagPermission(string tag)
		{
			return Task.FromResult( HasGlobalPermission );
		}

		public event Action<bool> GlobalPermissionUpdated = delegate { };
		public event Action<string, bool> TagPermissionUpdated = delegate { };

		private bool _globalPermission = true;
	}
}
