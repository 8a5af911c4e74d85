/*
 * Builds the stage choices for the developer stage picker from one of two sources. Remote stages
 * come from a JSON list downloaded over HTTP and are sorted with StagesComparer. Local stages come
 * from entries in the local DynamicConfig content and keep storage order.
 */
namespace BRITEVEX.Arena.Init
{
    using Core.Http;
    using DynamicConfig;
    using DynamicConfigTokenizer.JSON;
    using Evtero.Content;
    using Evtero.Ext;
    using Evtero.Storage;
    using SYDENOR.Common.Logging;
    using BRITEVEX.Arena.Dev.UI;
    using BRITEVEX.Contracts.Settings;
    using BRITEVEX.Shared.Dev;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net.Http.Headers;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Threading.Tasks;
    using XLog;

    public class StagesProvider
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("StagesProvider");

        private readonly RenvatraGame _game;

        private readonly IGlobalAppParams _globalAppParams;

        private readonly IHttpService _httpService;

        public StagesProvider(RenvatraGame game, IGlobalAppParams globalAppParams, IHttpService httpService)
        {
            this._game = game;
            this._globalAppParams = globalAppParams;
            this._httpService = httpService;
        }

        public async Task<SelectItemModel[]> GetRemoteStages()
        {
            Log.Info(LogCategory.Application | LogCategory.Network, "Downloading list of stage URLs...");

            var url = this._globalAppParams.DevStagesListUrl + "?branchHash=" + BranchHashInfo.BranchHash;

            var request = new HttpRequest(HttpMethod.Get, url, null, RequestPlacement.Query, null, "application/x-www-form-urlencoded", true);
            // No-cache and no-store headers are set on the client so that an HTTP cache does not
            // answer with a stale stage list.
            var content = await this._httpService.GetByteArrayResponse(request, CancellationToken.None, c =>
            {
                c.DefaultRequestHeaders.CacheControl = new CacheControlHeaderValue {NoCache = true, NoStore = true};
            }).ConfigureAwait(false);

            // Because of ConfigureAwait(false) above, this line and the rest of the method may run
            // off the caller's synchronization context.
            var data = content.GetResult();

            var config = DynamicConfigFactory.CreateConfig(new JsonDynamicConfigTokenizer(), new MemoryStream(data));
            config.Build(new DynamicConfigOptions());

            // Expects a top-level "stages" array of objects with name and configUrl; the
            // dictionary indexer throws when either key is missing.
            var stagesList = config.Get<List<object>>("stages");

            var stages = stagesList
                .Cast<Dictionary<object, object>>()
                .Select(dict =>
                {
                    var res = new SelectItemModel();
                    // The status defaults to unknown, so an entry named Preprod with status up
                    // shows as "Preprod (up)".
                    res.Name = String.Format("{0} ({1})", dict["name"], dict.GetWithDefault("status", "unknown"));
                    res.OriginalName = (string) dict["name"];
                    res.ConfigUrl = (string) dict["configUrl"];
                    return res;
                })
                .OrderBy(x => x, new StagesComparer());
            
            return stages.ToArray();
        }

        public SelectItemModel[] GetLocalStages()
        {
            using (var cachedResource = this._game.ContentProvider.Get("DynamicConfig"))
            {
                // Reaches the underlying storage through reflection on a field named Storage, so
                // renaming that field breaks this lookup at run time.
                var coreManager = ((HierarchicContentManager) cachedResource.ContentManager).Manager;
                var contentStorageProvider = (IStorage) coreManager.GetType().GetRuntimeField("Storage").GetValue(coreManager);
                var packages = contentStorageProvider.GetEntries();
                var localPackages = new SelectItemModel[packages.Length];
                for(var i = 0; i < packages.Length; i++)
                {
                    var package = packages[i];
                    var name = package.Path;
                    // Local entries set only Name and ConfigUrl, and OriginalName is left unset.
                    // The config URL is the entry path under a fixed prefix.
                    localPackages[i] = new SelectItemModel
                    {
                        ConfigUrl = "https://example.com/" + name, 
                        Name = name + " [Local]"
                    };
                }

                return localPackages;
            }
        }
    }
}
