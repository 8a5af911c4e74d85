/*
 * Builds the resource list from a server JSON reply instead of from game models, and forms the
 * address for that reply. The constructor passes an HttpClient factory and DtoFactory to the
 * generic base class. DtoFactory turns the reply into a map from game ID to that game's resources,
 * and RemoteResourcesUrl overrides a base-class property by filling a configured format string
 * with device data. The nested DTO classes mirror the JSON shape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using DynamicConfig;
using Newtonsoft.Json;
using RemoteResources;
using SYDENOR.Common.Resources;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Logging;
using XLog;

namespace BRITEVEX.Shared.Machines.Logic
{
    public class RemoteResourceProviderExperimental : RemoteResourceProvider<int, RemoteResource>
    {
        private readonly IDeviceInfo _deviceInfo;
        private readonly ResourceManager _resourceManager;
        private readonly IDynamicConfig _config;

        public RemoteResourceProviderExperimental(
            IDeviceInfo deviceInfo,
            ResourceManager resourceManager,
            IDynamicConfig config,
            Func<HttpClient> getClient) : base(getClient, DtoFactory)
        {
            _deviceInfo = deviceInfo;
            _resourceManager = resourceManager;
            _config = config;
        }

        public static Dictionary<int, List<RemoteResource>> DtoFactory(string json)
        {
            GameResourcesResponseDto response = null;
            try
            {
                response = (GameResourcesResponseDto) JsonConvert.DeserializeObject(json, typeof (GameResourcesResponseDto));
            }
            catch (JsonException ex)
            {
                Log.Error(LogCategory.Network | LogCategory.Resources, "Couldn't deserialize resources list", ex);
            }

            // A failed deserialization, a JSON null or a reply without a result list all end here,
            // which gives no resources for any game instead of an exception.
            if (response == null || response.result == null)
            {
                return new Dictionary<int, List<RemoteResource>>();
            }

            // Each game becomes one entry, and a repeated game_id makes ToDictionary throw
            // ArgumentException.
            return response.result.ToDictionary(
                g => g.game_id,
                g => g.resources.Select(r => new RemoteResource
                {
                    BundleId = g.game_id,
                    Url = r.url,
                    FileName = r.package_name,
                    ResourceVersion = r.resource_version,
                    Size = r.size
                }).ToList());
        }

        public override string RemoteResourcesUrl
        {
            get
            {
                // Example: a height of 1080 on a device that needs HD resources gives "1080HD";
                // without HD it stays "1080".
                var coordinateSystemHeight = string.Format("{0}", _resourceManager.CoordinateSystemHeight);

                if (_deviceInfo.NeedHDResources)
                {
                    coordinateSystemHeight += "HD";
                }
                
                // The configured string receives the application version at {0}, the platform type
                // at {1} and the height text at {2}.
                return string.Format(_config.Get<string>("stage_data:remote_resource_definitions_path"), _deviceInfo.ApplicationVersion, _deviceInfo.PlatformType, coordinateSystemHeight);
            }
        }

        private static Logger Log = LogManager.Default.GetLogger("RemoteResourceProviderExperimental");

        /// <summary>
        /// Field names match the JSON property names because Newtonsoft maps fields by name, so
        /// renaming a field stops it from being filled.
        /// </summary>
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
    }
}
