/*
 * Provides resource lists per bundle id in two ways. RemoteResourceProvider builds one resource
 * per game from game models, keeps the newest version when games share an id, and hands out clones
 * of its cache. RemoteResourceProviderExperimental gives its base class a url built from screen
 * height, an HD suffix, app version and platform, plus DtoFactory, which turns a JSON response
 * into resources with sizes and yields an empty map for malformed JSON.
 */
using RemoteResources;
using SYDENOR.Common;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Screen;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using BRITEVEX.RemoteResourcesExtensions.Contracts;

using XLog;


namespace BRITEVEX.RemoteResourcesExtensions
{
    public class RemoteResourceProvider : IRemoteResourceProvider<int, RemoteResource>
	{
		readonly IAssetsUrlResolver _uriResolver;
		Dictionary<int, List<RemoteResource>> _remoteResources;
	    private readonly IVersionComparer<RemoteResource> _versionComparer;

        public RemoteResourceProvider( IAssetsUrlResolver uriResolver, IVersionComparer<RemoteResource> versionComparer )
		{
			_uriResolver = uriResolver;
		    _versionComparer = versionComparer;

		}

		public List<RemoteResource> GetRemoteResources( int bundleId )
		{
			var remoteResources = new List<RemoteResource>();

			// Before SetGames runs, or for an unknown id, this returns an empty list.
			if (null != _remoteResources && _remoteResources.ContainsKey(bundleId))
			{
				// Clones are returned because the bundle initializer changes Offset, Size and
				// Update on these objects, which would otherwise alter the cache.
				remoteResources.AddRange(_remoteResources[bundleId].Select(p => p.Clone()));
			}
			return remoteResources;
		}

		public void SetGames( IEnumerable<IGameResourceModel> games )
		{
		    // Each call rebuilds the map, so games missing from the new sequence disappear.
		    _remoteResources = new Dictionary<int, List<RemoteResource>>();

			foreach ( var game in games )
			{
				// The file name is the text after the last '/', so "games/a/pack.zip" gives
				// "pack.zip"; a path with no '/' gets -1 + 1 = 0 and is kept whole.
				var newResources = new List<RemoteResource>
				{
					new RemoteResource(_uriResolver.ResolveResource(game.ResourceFile), game.ResourceFile.Substring(game.ResourceFile.LastIndexOf('/') + 1))
					{
						// Size 0 makes the bundle initializer accept any non-empty file on disk
						// when it has no saved entry.
						BundleId = game.ResourceId,
						ResourceVersion = game.ResourceVersion,
                        Size = 0
					}
				};
                // For a repeated id the later game replaces the stored one only when Compare
                // reports the stored one as older (-1), so equal versions keep the first game.
                if (!_remoteResources.ContainsKey(game.ResourceId))
		        {
                    _remoteResources.Add(game.ResourceId, newResources);
		        }
				else if (_versionComparer.Compare(_remoteResources[game.ResourceId][0], newResources[0]) == -1)
                {
                    _remoteResources[game.ResourceId] = newResources;
                }
			}
		}
	}

	public class RemoteResourceProviderExperimental : RemoteResourceProvider<int, RemoteResource>
	{
		public class GameResourcesResponseDto
		{
			public List<GameResourcesDto> result;
		}

		public class GameResourcesDto
		{
			public int game_id;
			public List<ResourceDto> resources;
		}

		public class ResourceDto
		{
			public string package_name;
			public string resource_version;
			public string url;
			public int size;
		}

		private readonly IDeviceRawInfo _deviceInfo;
	    private readonly ScreenSettings _screenSettings;
	    private readonly IRemoteResourcesSettings _resourcesSettings;

        /// <summary>
        /// Example: height 1080 on an HD-capable device gives "1080HD", passed as format argument 2
        /// after app version (0) and platform (1).
        /// </summary>
        public override string RemoteResourcesUrl
		{
			get
			{
			    string resHeight = $"{_screenSettings.ResolutionHeight}";
				if ( ( _deviceInfo.ResourceFormat & ResourceFormat.SupportsHd ) == ResourceFormat.SupportsHd )
					resHeight += "HD";
				return string.Format( _resourcesSettings.RemoteResourceDefinitionsPath, _deviceInfo.ApplicationVersion, _deviceInfo.PlatformType, resHeight );
			}
		}

		public RemoteResourceProviderExperimental( IDeviceRawInfo deviceInfo, ScreenSettings screenSettings, IRemoteResourcesSettings resourcesSettings, Func<HttpClient> getClient )
			: base( getClient, DtoFactory )
		{
			_deviceInfo = deviceInfo;
		    _screenSettings = screenSettings;
		    _resourcesSettings = resourcesSettings;
		}

		public static Dictionary<int, List<RemoteResource>> DtoFactory( string json )
		{
			GameResourcesResponseDto root = null;
			try
			{
				root = (GameResourcesResponseDto)Newtonsoft.Json.JsonConvert.DeserializeObject( json, typeof( GameResourcesResponseDto ) );
			}
			catch ( Newtonsoft.Json.JsonException exc )
			{
				Log.Error( LogCategory.Resources | LogCategory.Network, "Couldn't deserialize resources list", exc );
			}

			// A parse error has already been logged and arrives here with root still null.
			if ( root == null || root.result == null )
				return new Dictionary<int, List<RemoteResource>>();
			// Each game_id must appear only once in the response, since ToDictionary throws on a
			// repeated key.
			return root.result.ToDictionary(
				g => g.game_id,
				g => g.resources.Select(
					r =>
						new RemoteResource( r.url, r.package_name )
						{
							BundleId = g.game_id,
							ResourceVersion = r.resource_version,
							Size = r.size
						}
					).ToList()
			);
		}

		private static Logger Log = LogManager.Default.GetLogger( typeof( RemoteResourceProviderExperimental ).Name );
	}
}
