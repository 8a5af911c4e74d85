/*
 * Runs the shared bonus-model build using the segmentation profile and the boosters service that
 * earlier steps published, then stores the result under the BonusModel key. Which backend supplies
 * the data depends on the base class's migration flag, not on this class.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Utils.TaskIteration;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.Boosters.API.Service;
using SM.Segmentation.API;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.UserBonuses.SpecialBonus;
using BRITEVEX.TimeBonuses.API.Service;
using BRITEVEX.UserBonuses.API;
using static SYDENOR.Common.Utils.TaskResultNode.TaskNodeResultKeyNames;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class GetBonusModelExtender : BonusModelExtenderBase
    {
        public GetBonusModelExtender(ISpecialBonusService specialBonusService,
            ITimeBonusesService timeBonusesService,
            ILottoBonusModelBuilder lottoBonusModelBuilder,
            IFeatureProvider featureProvider,
            IUserBonusService userBonusService)
            : base(specialBonusService,
                timeBonusesService,
                lottoBonusModelBuilder,
                featureProvider,
                userBonusService)
        {
        }

        /// <summary>
        /// This only forwards to GetBonusModel, which chooses between the special-bonus and
        /// time-bonuses paths.
        /// </summary>
        private Task<BonusModel> GetSpecialBonus(SegmentationProfile features, IBoostersService boostersService)
        {
            return GetBonusModel(features, boostersService);
        }

        public override async Task Execute()
        {
            var features = GetResult(TaskNodeResultKeyNames.SegmentationProfile) as SegmentationProfile;
            // The "IBoostersService" key is set by BoostersExtender. A null here is only a problem
            // when the migration flag is off, because only that path dereferences the boosters
            // service.
            var boostersService = GetResult("IBoostersService") as IBoostersService;
            var bonusModel = await GetSpecialBonus(features, boostersService);
            SetResult(TaskNodeResultKeyNames.BonusModel, bonusModel);
        }
    }
}
