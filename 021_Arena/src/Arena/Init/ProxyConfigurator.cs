/*
 * Builds the list of proxy choices for a selection list: a fixed "System" entry with no config
 * URL, followed by entries read from a YAML-style config downloaded over HTTP. The request asks
 * the server and any caches not to serve or keep a cached copy. The try block covers reading and
 * parsing the response, so if those steps fail the caller still gets the "System" entry, and a
 * warning is logged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Core.Http;
using DynamicConfig;
using BRITEVEX.Arena.Dev.UI;
using BRITEVEX.Shared.Logging;
using XLog;

namespace BRITEVEX.Arena.Init
{
    public class ProxyConfigurator
    {
        #region Fields

        private const string DevStagesListUrl =
            "http://stage.example/stage/config/proxies.yml";

        private static readonly Logger Log = LogManager.Default.GetLogger("ProxyConfigurator");
        private readonly HttpService _httpService;

        #endregion

        #region Constructors

        public ProxyConfigurator(HttpService httpService)
        {
            _httpService = httpService;
        }

        #region Methods

        public async Task<SelectItemModel[]> GetProxies()
        {
            // The "System" entry always comes first and has a null ConfigUrl, so callers can tell
            // it apart from downloaded proxies.
            var list = new List<SelectItemModel>
            {
                new SelectItemModel
                {
                    ConfigUrl = null,
                    Name = "System"
                }
            };

            Log.Debug(LogCategory.Network | LogCategory.Application,
                string.Format("Get proxies from {0}", DevStagesListUrl));
            // The token is a new, never-cancelled one, so callers of GetProxies cannot cancel this
            // request.
            var response = await _httpService
                .GetByteArrayResponse(HttpMethod.Get, DevStagesListUrl, null, RequestPlacement.Default,
                    new CancellationToken(), client => client.DefaultRequestHeaders.CacheControl =
                        new CacheControlHeaderValue {NoStore = true, NoCache = true})
                .ConfigureAwait(false);

            try
            {
                var config = DynamicConfigFactory.CreateConfig(new MemoryStream(response.GetResult()));
                config.Build();
                var items = config
                    .Get<List<object>>("proxies")
                    .Cast<Dictionary<object, object>>()
                    .Select(o => new SelectItemModel
                    {
                        Name = (string) o["name"],
                        ConfigUrl = (string) o["address"],
                    });

                // Select is lazy, so cast or missing-key errors only happen here during
                // enumeration, which still falls inside the try.
                list.AddRange(items);
            }
            catch (Exception e)
            {
                Log.Warn(LogCategory.Application, "Unable to download proxies", e);
            }

            return list.ToArray();
        }

        #endregion

        #endregion
    }
}
