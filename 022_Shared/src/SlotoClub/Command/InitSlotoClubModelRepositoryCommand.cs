/*
 * Builds the SlotoClub model repository for the session. When the SlotoClub segment feature is
 * enabled, it loads config data from the data service and then asks the service for the
 * repository. Otherwise it returns the shared empty repository, which reports no club state.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Logging;
using SM.Segmentation.API;
using BRITEVEX.Shared.SlotoClub.Model;
using BRITEVEX.Shared.SlotoClub.Model.Interfaces;
using BRITEVEX.Shared.SlotoClub.Service;

namespace BRITEVEX.Shared.SlotoClub.Command
{
    public class InitSlotoClubModelRepositoryCommand
    {
        private readonly ISlotoClubDataService _slotoClubDataService;
        private readonly IFeatureProvider _featureProvider;

        public InitSlotoClubModelRepositoryCommand(ISlotoClubDataService slotoClubDataService, IFeatureProvider featureProvider)
        {
            _slotoClubDataService = slotoClubDataService;
            _featureProvider = featureProvider;
        }

        public async Task<ISlotoClubModelRepository> Execute()
        {
            // When the feature check fails, the empty instance is returned without calling the
            // data service at all.
            if (_featureProvider.IsSegmentIdEnabled(GameFeature.SlotoClub))
            {
                await _slotoClubDataService.GetSlotoClubConfigData();
                Log.Debug(LogCategory.Application | LogCategory.Api, "Get SlotoClub info", null);
                // The config request above is awaited first and its result is not used here, so
                // the repository is requested only after it completes.
                return await _slotoClubDataService.GetSlotoClubModelRepository();
            }
            return SlotoClubModelRepositoryEmpty.Instance;
        }

        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("InitSlotoClubModelRepositoryCommand");
    }
}
