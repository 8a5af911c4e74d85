/*
 * Applies a bonus game's free spins prize to the current spin response when the manager runs
 * rewards. The prize arrives through BonusGameFreeSpinsGiven and is held until DoReward receives
 * equal bonus game data. DoReward then rewrites the response in stages: it changes the free spin
 * data through ResponseModifier, the bet through a lookup over all bets, the GAME_FIELDS value of
 * the game fields feature, and the respin feature with an extra external win value. A second
 * modification then carries the feature trigger and states. Finally it dispatches a
 * BonusGameAwardedWithFreeSpinsEventId slot state event with the current and previous responses
 * and clears the pending prize.
 */
using System;
using System.Linq;
using EventBus;
using Evtero.Ext;
using Newtonsoft.Json.Linq;
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.BonusGame.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Events;

using BonusGameData = BonusGame.Api.Model.Dto.BonusGameData;
using BonusFreeSpinsRewardDataDto = SM.BonusGame.Common.BonusFreeSpinsRewardDataDto;
using BonusFreeSpinsRewardDataTypes = SM.BonusGame.Common.BonusFreeSpinsRewardDataTypes;

namespace BRITEVEX.Machines.Slots.Components.BonusGame.Rewards
{
    public class BonusGameFreeSpinsRewardComponent : SlotComponentBase, IBonusGameReward
    {
        private readonly IEventBusSubscriber _eventBusSubscriber;
        private readonly BetManager _betManager;
        private IDisposable _subscriptionToken;
        private BonusFreeSpinsRewardDataDto _freeSpinsRewardDataDto;
        private double TOLERANCE = 0.001;

        public BonusGameFreeSpinsRewardComponent(IEventBusSubscriber eventBusSubscriber, BetManager betManager)
        {
            _eventBusSubscriber = eventBusSubscriber;
            _betManager = betManager;
        }

        public void DoReward(BonusGameData bonusGameData)
        {
            if (_freeSpinsRewardDataDto == null || !bonusGameData.Equals(_freeSpinsRewardDataDto.BonusGameData)) { return; }

            // Adds the prize's initial free spin win to the win already in the response, so 300
            // plus 120 gives 420. Only AddFreeSpins uses this sum; ReplaceFreeSpins takes the
            // prize's own initial amount.
            var incrementedWin = CurrentResponse.InitialFsWinAmount + _freeSpinsRewardDataDto.InitialFsWinAmount;
            ModifyResponseDto modifyResponseDto = CreateModifyResponseDto(incrementedWin, _freeSpinsRewardDataDto.FreeSpinsAmount);
            ResponseModifier.Modify(CurrentResponse, modifyResponseDto);

            SetBetValue(_freeSpinsRewardDataDto.BetValue);

            var nreFeatureState = CurrentResponse.GetFeatureState("GAME_FIELDS_FEATURE");
            // Only the first entry of Values is replaced. This happens only when the prize has
            // game fields and the response has a GAME_FIELDS_FEATURE state, and it expects Values
            // to hold at least one item.
            if(!EnumerableExt.IsNullOrEmpty(_freeSpinsRewardDataDto.GameFields) && nreFeatureState != null) {
                nreFeatureState.Values[0] = new BRITEVEX.GameNRE.Model.NreNameValueItem { name = "GAME_FIELDS", value = new JArray(_freeSpinsRewardDataDto.GameFields) };

            }
            ModifyFeatureStates(CurrentResponse.FeatureStates);
            // This second modification is built from the feature states as already edited above,
            // so it carries both the game fields change and the respin change.
            ModifyResponseDto featureModifyDto = new ModifyResponseDto();
            featureModifyDto.ModifyFeatureData = new ModifyFeature(CurrentResponse.FeaturesTrigger,
                                                       CurrentResponse.FeatureStates);
            ResponseModifier.Modify(CurrentResponse, featureModifyDto);

            GameEnvironment.SlotEventDispatcher.Dispatch(new SlotStateBaseEvent("BonusGameAwardedWithFreeSpinsEventId", CurrentResponse, PreviousResponse,null));
            _freeSpinsRewardDataDto = null;
        }

        private void ModifyFeatureStates(BRITEVEX.GameNRE.Model.NreFeatureState[] featureStates)
        {
            // Only the first RESPIN state is changed. It gets the external combination amounts
            // appended as a new last value by copying the old array into one that is one item
            // longer, so 3 values become 4 with the new item at index 3. Without a RESPIN state
            // nothing changes.
            var respin = featureStates.FirstOrDefault(s => s.FeatureType == "RESPIN");
            if(respin != null)
            {
                var nameValue = new BRITEVEX.GameNRE.Model.NreNameValueItem { name = "EXTERNAL_GAME_COMBINATIONWINAMOUNT", value = _freeSpinsRewardDataDto.ExternalGameCombinationAmounts };
                BRITEVEX.GameNRE.Model.NreNameValueItem[] values = respin.Values;
                int count = values.Length;
                int countPlusOne = count + 1;
                var currentValues = new BRITEVEX.GameNRE.Model.NreNameValueItem[countPlusOne];
                for (var i = 0; i < count; i++)
                {
                    currentValues[i] = values[i];
                }
                currentValues[countPlusOne - 1] = nameValue;
                respin.Values = currentValues;
            }
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _subscriptionToken = _eventBusSubscriber.Subscribe<object>("SM.BonusGame",
            "BonusGameFreeSpinsGiven", OnBonusGameFreeSpinsGiven);
        }

        protected override void OnDispose()
        {
            _subscriptionToken.DisposeIfNotNull();
            base.OnDispose();
        }
        private ModifyResponseDto CreateModifyResponseDto(double initialWinAmount, double externalGameWonAmout = 0)
        {
            switch (_freeSpinsRewardDataDto.BonusFsRewardType)
            {
                case BonusFreeSpinsRewardDataTypes.AddFreeSpins:
                    // Adding uses the summed initial win and the response's current free spins
                    // amount, while replacing uses the prize's own free spins amount and initial
                    // win.
                    return new ModifyResponseDto
                    {
                        ModifyFreeSpinData = new ModifyFreeSpin(_freeSpinsRewardDataDto.FreeSpins, _freeSpinsRewardDataDto.FreeSpinMode, initialWinAmount, CurrentResponse.FreeSpinsAmount, externalGameWonAmout)
                    };
                case BonusFreeSpinsRewardDataTypes.ReplaceFreeSpins:
                    return new ModifyResponseDto
                    {
                        ModifyFreeSpinData = new ReplaceFreeSpins(_freeSpinsRewardDataDto.FreeSpins, _freeSpinsRewardDataDto.FreeSpinMode, _freeSpinsRewardDataDto.InitialFsWinAmount, _freeSpinsRewardDataDto.FreeSpinsAmount, externalGameWonAmout)
                    };
                // Any other reward type returns a ModifyResponseDto with no free spin data set.
                default:
                    return new ModifyResponseDto();
            }
        }

        private void SetBetValue(double betValue)
        {
            // A bet value within 0.001 of zero means the prize brings no bet change.
            if (Math.Abs(betValue) < TOLERANCE)
            {
                return;
            }

            BetsFeaturesMode mode = _betManager.BetsFeaturesMode;
            // The mode is switched to All only for the lookup, so bets of every feature are
            // searched, and the saved mode is restored right after. Bets are matched with IsEqual
            // and 0.01.
            _betManager.SetBetsFeaturesMode(BetsFeaturesMode.All);
            Bet bet = _betManager.BetsFeatures.FirstOrDefault(b => b.Value.IsEqual(betValue, 0.01));
            _betManager.SetBetsFeaturesMode(mode);

            // When no bet matches, the bet in the response is left as it was.
            if (bet != null)
            {
                CurrentResponse.Bet.BetValue = bet.Value;
                CurrentResponse.Bet.BetId = bet.Id;
            }
        }

        private void OnBonusGameFreeSpinsGiven(object data)
        {
            // The payload is cast directly, and it stays pending until a matching DoReward clears
            // it.
            _freeSpinsRewardDataDto = (BonusFreeSpinsRewardDataDto) data;
        }
    }
}
