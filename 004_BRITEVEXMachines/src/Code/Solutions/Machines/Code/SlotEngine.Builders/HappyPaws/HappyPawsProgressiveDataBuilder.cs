/*
 * Builds a message for two progressives, a meter (id 0) and a counter (id 1), together with the
 * quest outcome and a cached second-currency balance. The constructor subscribes to the
 * bonus-game-ended and store-closed events and reads the balance at once. Each handler re-reads
 * the balance only in certain cases and writes it both to the field and to the shared DataBuilder.
 * Every later message carries that cached value. The subscriptions stay active until Dispose
 * releases them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BonusGame.Api.Model.Dto;
using EventBus;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using Evtero.Ext;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.SlotEngine.FeatureEngine.Contract;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.SecondCurrency.API;
using BRITEVEX.SecondCurrency.API.Enum;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using BRITEVEX.GameNRE.Model;

namespace BRITEVEX.Machines.SlotEngine.Builders.HappyPaws
{
    public class HappyPawsProgressiveDataBuilder : IArtBuilder
    {
        private readonly ISecondCurrencyBalanceService _balanceService;
        private readonly IEventBusService _subscriber;
        /// <summary>
        /// Handles returned by Subscribe. Dispose releases all of them together.
        /// </summary>
        private readonly List<IDisposable> _subscriptions;
        private readonly DataBuilder _builder;

        private const int ProgressiveMeterId = 0;
        private const int ProgressiveCounterId = 1;

        private const string ProgressBarModeKey = "ProgressBarMode";
        private const string WheelBonusGameType = "HappyPawsWheel";

        /// <summary>
        /// Written only by SaveSecondBalance and read when each message is built.
        /// </summary>
        private double _petCoinsSecondBalance;

        public HappyPawsProgressiveDataBuilder(ISecondCurrencyBalanceService balanceService,
            IEventBusService subscriber, DataBuilder builder)
        {
            _balanceService = balanceService;
            _subscriber = subscriber;
            _builder = builder;
            _subscriptions = new List<IDisposable>();

            _subscriptions.Add(_subscriber.Subscribe<BonusGameData>("BRITEVEX.BonusGame",
                "BonusGameEnded", OnBonusGameFinished));
            _subscriptions.Add(_subscriber.Subscribe<bool>("BRITEVEX.InGameStoreTopic", "BRITEVEX.InGameStoreClosed", OnInGameStoreClosed));
            // Reads the balance at once, so messages built before any event already carry a value.
            SaveSecondBalance();
        }

        public void OnInitialize(StartGameResponseEx startGameResponse) {}

        public IDataMessage Build(SpinResponseEx response, SpinResponseEx prevResponse, IDataMessage resp)
        {
            return CreateProgressiveModelDto(response);
        }

        public void Dispose()
        {
            _subscriptions.DisposeAll();
        }

        private IDataMessage CreateProgressiveModelDto(SpinResponseEx currentResponse)
        {
            // Example with size 100, state 60 and delta 15: the previous progress is 45, 40 is
            // left, and the duration is (60 - 45) * 50 = 750.
            var progressBarSize = currentResponse.Progressive.GetProgressSize(ProgressiveMeterId);
            var progressBarCurrentProgress = currentResponse.Progressive.GetProgressState(ProgressiveMeterId);
            var progressBarPreviousProgress =
                progressBarCurrentProgress - currentResponse.Progressive.GetProgressDelta(ProgressiveMeterId);
            var progressBarLeftProgress = progressBarSize - progressBarCurrentProgress;
            var progressBarDuration = GetProgressDuration(progressBarCurrentProgress, progressBarPreviousProgress);
            var counterCurrentProgress = currentResponse.Progressive.GetProgressState(ProgressiveCounterId);
            var counterPreviousProgress =
                counterCurrentProgress - currentResponse.Progressive.GetProgressDelta(ProgressiveCounterId);
            var counterLeftProgress =
                currentResponse.Progressive.GetProgressSize(ProgressiveCounterId) - counterCurrentProgress;

            var progressionCollectionIconId = GetProgressCollectionIconId(currentResponse);

            // The query is deferred, so Any and First each re-run this filter over
            // FeaturesTrigger.
            var isProgressiveQuestWonTriggerList = currentResponse.FeaturesTrigger.Where(feature =>
                    feature.TriggerType == ServerFeatureType.PROGRESSIVE_FEATURE &&
                    feature.WinType == FeaturesType.PROGRESSIVE);
            
            // Only the first matching trigger counts. A TriggerId of 0 means won and 1 means lose,
            // and both flags are false when no trigger matches.
            var isProgressiveQuestWon = isProgressiveQuestWonTriggerList.Any() &&
                isProgressiveQuestWonTriggerList.First().TriggerId == 0;
            
            var isProgressiveQuestLose = isProgressiveQuestWonTriggerList.Any() &&
                isProgressiveQuestWonTriggerList.First().TriggerId == 1;
            
            return new Message(new Dictionary<string, object>
            {
                {"progressMeter_size", progressBarSize},
                {"progressMeter_now", progressBarCurrentProgress},
                {"progressMeter_previous", progressBarPreviousProgress},
                {"progressMeter_left", progressBarLeftProgress},
                {"progressMeter_duration", progressBarDuration},
                {"progressCounter_previous", counterPreviousProgress},
                {"progressCounter_now", counterCurrentProgress},
                {"progressCounter_left", counterLeftProgress},
                {"progressCollectionIconId", progressionCollectionIconId},
                {"isProgressiveQuestWon", isProgressiveQuestWon},
                {"isProgressiveQuestLose", isProgressiveQuestLose},
                {"petCoinsSecondBalance", _petCoinsSecondBalance}
            });
        }

        /// <summary>
        /// Reads the ProgressBarMode value of the FEATURE_MODE state. First throws
        /// InvalidOperationException when the spin has no such state.
        /// </summary>
        private static int GetProgressCollectionIconId(SpinResponseEx response)
        {
            return response.FeatureStates
                           .First(feature => feature.FeatureType == "FEATURE_MODE")
                           .GetFeatureStateValue(ProgressBarModeKey, Convert.ToInt32);
        }

        /// <summary>
        /// Scales the progress gained by 50, so a spin that adds no progress gets a duration of 0.
        /// </summary>
        private static int GetProgressDuration(int currentProgressValue, int previousProgressValue)
        {
            return (currentProgressValue - previousProgressValue) * 50;
        }

        /// <summary>
        /// Acts only on the wheel bonus game played in Play mode. It awaits the balance refresh
        /// before reading the balance, so the read sees the refreshed value.
        /// </summary>
        private async void OnBonusGameFinished(BonusGameData bonusGameData)
        {
            if (bonusGameData.LaunchMode != BonusLaunchModes.Play || bonusGameData.Type != WheelBonusGameType)
                return;

            await _balanceService.RefreshBalance(BalanceUpdateType.UserAction);
            SaveSecondBalance();
        }
        
        /// <summary>
        /// A closed store without a purchase leaves the cached balance unchanged.
        /// </summary>
        private void OnInGameStoreClosed(bool wasSuccessfulPurchase)
        {
            if (!wasSuccessfulPurchase)
                return;
            
            SaveSecondBalance();
        }

        /// <summary>
        /// Keeps the TierBoost balance in the field for later messages and also saves it into the
        /// DataBuilder under its own key.
        /// </summary>
        private void SaveSecondBalance()
        {
            _petCoinsSecondBalance = _balanceService.GetCurrencyBalance(CurrencyId.TierBoost);
            _builder.Save("petCoinsUpdatedSecondBalance", _petCoinsSecondBalance);
        }
    }
}
