/*
 * Reads the OneLink id and domain as cached text assets under the shared "referralInvite" key.
 * Both values are then passed together to AppsFlyer. The two reads run one after the other, and
 * SetOneLinkId is called only after both have returned.
 */
using System.Threading.Tasks;
using Core.Logs;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Utils.TaskIteration;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.Analytics.AppsFlyer;
using BRITEVEX.DynamicAssets.API;
using XLog;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class InitAppsFlyerOneLinkExtender : TaskResultNodeBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger<InitAppsFlyerOneLinkExtender>();

        private readonly IAppsFlyer _appsFlyer;
        private readonly IDynamicAssetsService _dynamicAssetsService;


        /// <summary>
        /// The id and domain share this key and are told apart only by their asset names.
        /// </summary>
        private const string OneLinkAssetKey = "referralInvite";
        private const string OneLinkIdAssetName = "smReferralOneLinkId";
        private const string OneLinkDomainAssetName = "smReferralOneLinkDomain";

        public InitAppsFlyerOneLinkExtender(IAppsFlyer appsFlyer,
            IDynamicAssetsService dynamicAssetsService)
        {
            _appsFlyer = appsFlyer;
            _dynamicAssetsService = dynamicAssetsService;
        }

        public override async Task Execute()
        {
            Log.Info(LogCategory.Application | LogCategory.ThirdParty | LogCategory.Init,
                "Initializing AppsFlyer OneLink");

            var oneLinkId = await _dynamicAssetsService.GetTextAssetWithCache(OneLinkAssetKey, OneLinkIdAssetName);
            var oneLinkDomain =
                await _dynamicAssetsService.GetTextAssetWithCache(OneLinkAssetKey, OneLinkDomainAssetName);

            // Both values go through as they were returned; this step does not check them for null
            // or empty.
            _appsFlyer.SetOneLinkId(oneLinkId, oneLinkDomain);
        }
    }
}
