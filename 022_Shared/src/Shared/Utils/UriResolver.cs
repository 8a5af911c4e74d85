/*
 * Builds request URLs for the three API servers and for downloadable resources from dynamic-config
 * entries. Resource paths are computed once in the constructor, while server base paths are read
 * from config on every Resolve call. Every resource URL ends with a cache_id query read once at
 * construction.
 */
using DynamicConfig;
using SYDENOR.Common.Resources;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Infra.Communicators;
using BRITEVEX.Shared.Common;
using System;

namespace BRITEVEX.Shared
{
	public class UriResolver : global::ApiCommunication.Network.IApiUriResolver
	{
        readonly IDynamicConfig _dynamicConfig;

        readonly string _dataPath;
        readonly string _iconPath;
        readonly string _machineUnlockBackgroundPath;
        readonly string _zipPath;

        readonly string _cacheId;

        public readonly string ResPath;
        public readonly string AssetsPath; 

        public UriResolver(IDynamicConfig dynamicConfig, ResourceManager resourceManager, IDeviceInfo deviceInfo)
        {
            _cacheId = dynamicConfig.Get<string>("other:assets_cache_id");
            _dynamicConfig = dynamicConfig;

            // ResPath is the coordinate-system height, plus "HD" when the device needs HD
            // resources; for example, 768 gives "768" or "768HD".
            ResPath = $"{resourceManager.CoordinateSystemHeight}";
			if (deviceInfo.NeedHDResources)
            {
                ResPath += "HD";
            }

            _dataPath = dynamicConfig.Get<string>("stage_data:data_path");
            _iconPath =
                _dataPath +
                dynamicConfig.Get<string>("stage_data:icons_path");
            _machineUnlockBackgroundPath =
                _dataPath +
                dynamicConfig.Get<string>("stage_data:machine_unlock_background_path");
            // The zip path is built as data path + remote resources path + ResPath + "/".
            // AssetsPath adds "external/" to that.
            _zipPath = _dataPath + dynamicConfig.Get<string>("stage_data:remote_resources_path")
                                + ResPath
                                + '/';
            AssetsPath = _zipPath + "external" + '/';
        }

        /// <summary>
        /// Maps the communicator to its server base path and appends the RPC method name. Main,
        /// Infrastructure and Coupon are handled; any other value throws NotImplementedException.
        /// </summary>
        public string Resolve(RpcAddress rpcAddress)
        {
            if (rpcAddress.ServerCommunicator == ServerCommunicator.Main)
            {
                return _dynamicConfig.Get<string>("stage_data:vs_server_path") + rpcAddress.RpcMethod;
            }
            else if (rpcAddress.ServerCommunicator == ServerCommunicator.Infrastructure)
            {
                return _dynamicConfig.Get<string>("stage_data:capi_server_path") + rpcAddress.RpcMethod;
            }
            else if (rpcAddress.ServerCommunicator == ServerCommunicator.Coupon)
            {
                return _dynamicConfig.Get<string>("stage_data:coupon_server_path") + rpcAddress.RpcMethod;
            }
            throw new NotImplementedException();
		}

		public string GetOgComposerPath()
		{
			return _dynamicConfig.Get<string>("stage_data:og_composer_url");
		}

        /// <summary>
        /// The icon path is used as a format string: placeholder {0} receives ResPath and {1}
        /// receives the game id.
        /// </summary>
        public string ResolveIcon(int gameId)
        {
            return string.Format(_iconPath, ResPath, gameId) + "?cache_id=" + _cacheId;
        }

		public string ResolveResource(string resourceFile)
        {
            return _zipPath + resourceFile + "?cache_id=" + _cacheId;
        }

        public string ResolveAssets(string resourceFile)
        {
			return AssetsPath + resourceFile + "?cache_id=" + _cacheId;
		}

		/// <summary>
		/// Uses the same format placeholders as ResolveIcon, applied to the machine-unlock
		/// background template.
		/// </summary>
		public string ResolveMachineUnlockBackground(int gameId)
        {
            return string.Format(_machineUnlockBackgroundPath, ResPath, gameId) + "?cache_id=" + _cacheId;
        }

		/// <summary>
		/// Unlike the zip-based methods, the path here is relative to the bare data path, with no
		/// resolution segment.
		/// </summary>
		public string ResolveDataPath(string path)
        {
            return _dataPath + path + "?cache_id=" + _cacheId;
        }
	}
    
}
