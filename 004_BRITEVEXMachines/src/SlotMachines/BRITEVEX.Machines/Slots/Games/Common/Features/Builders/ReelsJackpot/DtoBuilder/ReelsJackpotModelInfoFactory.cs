/*
 * Builds the info record for each jackpot from the game config and the spin responses. The record
 * holds visibility, collecting status, bet multiplier, seed, starting prize pool, triggering icons
 * and the text resource name. Each part comes from an overridable method, so subclasses can change
 * single steps while CreateJackpotModelInfo keeps the order. Collecting status and seed come from
 * the current response, while the starting prize pool comes from the previous response when there
 * is one.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.ReelsJackpot.DtoBuilder
{
    using System;
    using System.Linq;

    using Array = System.Array;

    using Commands.Base;
    using Commands.ReelsJackpot;
    using Dto.ReelsJackpot;
    using GameNRE.Model;

    using JetBrains.Annotations;

    using Evtero.Json;

    using Machines.Networking.Model;

    using Newtonsoft.Json.Linq;

    using StartGameConfig = Machines.Networking.Model.StartGameConfig;


    [UsedImplicitly]
    public class ReelsJackpotModelInfoFactory : IReelsJackpotModelInfoFactory
    {
        /// <summary>
        /// Built from the shared feature type map and used to match feature triggers by type, both
        /// in the collecting check and in the triggered-icon lookup.
        /// </summary>
        protected readonly IFeatureTypeConverter FeatureTypeConverter;

        public ReelsJackpotModelInfoFactory()
        {
            FeatureTypeConverter = new FeatureTypeConverter(CommonConstants.FeatureType.TypeMap);
        }

        public ReelsJackpotModelInfo CreateJackpotModelInfo(int jackpotId, IStartGameConfig startGameConfig, SpinResponseEx currentResponse, SpinResponseEx previousResponse, BetManager betManager, IReelsJackpotPrizePoolCalculator prizePoolCalculator)
        {
            // Falls back to the current response when there is no previous one.
            SpinResponseEx responseEx = previousResponse ?? currentResponse;
            bool isVisible = IsJackpotVisible(jackpotId);
            bool isCollecting = IsCollectingJackpot(jackpotId, currentResponse);
            double multiplier = GetMultiplier(jackpotId, startGameConfig, betManager);
            double seed = GetJackpotSeed(jackpotId, currentResponse);
            double previousPrizePool = GetPreviousPrizePool(jackpotId, startGameConfig, responseEx, betManager, prizePoolCalculator);
            int[] triggeredIcons = GetJackpotTriggeredIcons(jackpotId, currentResponse);

            // Hidden jackpots get no resource name, and the action source skips them before
            // searching for a text node.
            string resourceId = isVisible ? GetResourceId(jackpotId) : null;

            return new ReelsJackpotModelInfo(isVisible, isCollecting, multiplier, seed, previousPrizePool, triggeredIcons, resourceId);
        }

        protected virtual bool IsJackpotVisible(int jackpotId)
        {
            return true;
        }

        protected virtual double GetMultiplier(int jackpotId, IStartGameConfig startGameConfig, BetManager betManager)
        {
            // Finds the progressive feature config whose FeatureId equals the jackpot id; its
            // first sub-config holds the multipliers.
            Machines.Networking.Model.StartGameConfig[] jackpotConfigs = startGameConfig.GetFeatureConfigsByName("PROGRESSIVE_FEATURE");
            StartGameConfig progressiveFeatureConfig = Array.Find(jackpotConfigs, config => config.FeatureId == jackpotId);

            return GetMultiplierFromCheckPoint(progressiveFeatureConfig, startGameConfig);
        }

        protected double GetMultiplierFromCheckPoint(StartGameConfig jackpotConfig, IStartGameConfig startGameConfig)
        {
            // Reads the first sub-config's "multiplier" value as a JSON array of numbers and
            // returns the first element, so a value of [0.02, 0.05] gives 0.02.
            double[] multipliers = JsonDeserializer.Deserialize<JArray>(startGameConfig.GetFeatureConfigById(jackpotConfig.SubConfigs[0]).Values["multiplier"]).Select(x => x.Value<double>()).ToArray();

            return multipliers[0];
        }

        protected virtual bool IsCollectingJackpot(int jackpotId, SpinResponseEx responseEx)
        {
            // True when the response holds a user-targeted progressive trigger for this jackpot
            // id.
            return responseEx.FeaturesTrigger.AsEnumerable()
                .ByTargetType("USER")
                .ByWinType(FeaturesType.ProgressiveFeature)
                .GetFeatureTriggerWhereWinTypeIsTriggerTypeOld(responseEx.FeaturesTrigger, FeatureTypeConverter)
                .ByTrigger("PROGRESSIVE_FEATURE", jackpotId)
                .FirstOrDefault() != null;
        }

        protected virtual double GetJackpotSeed(int jackpotId, SpinResponseEx responseEx)
        {
            double seed;
            // A collecting jackpot takes its seed from the prize-pool command; otherwise the seed
            // comes from the feature state.
            if (IsCollectingJackpot(jackpotId, responseEx)) seed = GetJackpotShouldCollectSeed(jackpotId, responseEx);
            else seed = GetJackpotNotCollectSeed(jackpotId, responseEx);
            return seed;
        }

        protected virtual double GetJackpotNotCollectSeed(int jackpotId, SpinResponseEx responseEx)
        {
            NreFeatureState jackpotFeatureState = responseEx.FeatureStates.FirstOrDefault(x => x.FeatureId == jackpotId && x.FeatureType == "PROGRESSIVE_FEATURE");
            return jackpotFeatureState.GetPrizePoolAmount();
        }

        protected virtual double GetJackpotShouldCollectSeed(int jackpotId, SpinResponseEx responseEx)
        {
            return new GetPrizePoolByJackpotIndex(jackpotId, responseEx).GetCommandResult<double>();
        }

        protected virtual int[] GetJackpotTriggeredIcons(int jackpotId, SpinResponseEx responseEx)
        {
            // Runs two commands in order: the first finds the jackpot's combination trigger, and
            // the second turns that trigger into the icon array that is returned.
            var getJackpotTriggerCommand = new GetJackpotCombinationFeatureTriggerCommand(responseEx.FeaturesTrigger, jackpotId, FeatureTypeConverter);
            getJackpotTriggerCommand.Execute();

            var collectTriggeredIconsCommand = new CollectJackpotTriggeredIconsCommand(getJackpotTriggerCommand.Result);
            collectTriggeredIconsCommand.Execute();

            return collectTriggeredIconsCommand.Result;
        }

        protected virtual double GetPreviousPrizePool(int jackpotId, IStartGameConfig startGameConfig, SpinResponseEx spinResponseEx, BetManager betManager, IReelsJackpotPrizePoolCalculator prizePoolCalculator)
        {
            // When the jackpot was collected in that response, the seed is zero and only the bet
            // share counts. For example, bet 100 with multiplier 0.02 gives 2.
            double seed = IsCollectingJackpot(jackpotId, spinResponseEx) ? 0 : GetJackpotSeed(jackpotId, spinResponseEx);
            double multiplier = GetMultiplier(jackpotId, startGameConfig, betManager);

            return prizePoolCalculator.CalculatePrizePool(seed, betManager.TotalBet, multiplier);
        }

        private string GetResourceId(int jackpotId)
        {
            // Yields names such as txt_jackpot_3; the action source searches the scene for a node
            // with this name.
            return string.Format("txt_jackpot_{0}", jackpotId);
        }
    }
}
