/*
 * Builds the bonus model from the segmentation profile and the boosters service through the base
 * class GetBonusModel, and stores it under BonusModel. SetGameSessionDataExtender,
 * SheduleBonusNotificationExtender and UpdateGameSessionExtender read that entry, so this step
 * must finish before they run.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.Boosters.API.Service;
using SM.Segmentation.API;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.UserBonuses.SpecialBonus;
using BRITEVEX.TimeBonuses.API.Service;
using BRITEVEX.UserBonuses.API;

namespace BRITEVEX.Arena.Load.Extenders
{
	public class UpdateBonusModelExtender : BonusModelExtenderBase
	{
        private readonly IBoostersService _boostersService;
        
        /// <summary>
        /// Five of the services go to the base constructor. The boosters service stays here because
        /// it is handed to GetBonusModel on each call.
        /// </summary>
        public UpdateBonusModelExtender(ISpecialBonusService specialBonusService,
										IBoostersService boostersService, 
			                            ITimeBonusesService timeBonusesService,
			                            ILottoBonusModelBuilder lottoBonusModelBuilder,
			                            IFeatureProvider featureProvider,
			                            IUserBonusService userBonusService) : base(specialBonusService, 
                                                                                    timeBonusesService, 
                                                                                    lottoBonusModelBuilder, 
                                                                                    featureProvider,
                                                                                    userBonusService)
        {
            _boostersService = boostersService;
        }

	    /// <summary>
	    /// Delegates to the base GetBonusModel and passes the boosters service along with the
	    /// profile.
	    /// </summary>
	    private Task<BonusModel> GetSpecialBonus(SegmentationProfile features)
		{
			return GetBonusModel(features, _boostersService);
        }

        public override async Task Execute()
        {
            // A missing profile becomes null here and is passed into the base builder unchecked.
            var features = GetResult(RepositoryNames.SegmentationProfile) as SegmentationProfile;
            var bonusModel = await GetSpecialBonus(features);
            
            SetResult(RepositoryNames.BonusModel, bonusModel);
        }
	}
}
