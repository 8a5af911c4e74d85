/*
 * Applies a respins bonus reward to the current spin response. The event bus message
 * "BonusGameRespinsGiven" stores respin reward data. DoReward, called with the matching bonus
 * game, rewrites the response's RESPIN and FEATURE_MODE feature states from that data. It then
 * passes the response's triggers and states to ResponseModifier, dispatches
 * "BonusGameAwardedWithRepinsEventId" and clears the data.
 */
using System;
using EventBus;
using BRITEVEX.Machines.Slots.Components.BonusGame.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Events;
using BRITEVEX.Machines.Networking.Model;
using SM.BonusGame.Common;
using BRITEVEX.GameNRE.Model;
using System.Linq;
using Core.Controllers.Infra.Events;
using Evtero.Ext;
using BonusGame.Api.Model.Dto;


namespace BRITEVEX.Machines.Slots.Components.BonusGame.Rewards
{
    public class BonusGameRespinsRewardComponent : SlotComponentBase, IBonusGameReward
    {
        private readonly IEventBusSubscriber _eventBusSubscriber;

        private IDisposable _subscriptionToken;

        private BonusRespinsRewardDataDto _respinsRewardDataDto;

        public BonusGameRespinsRewardComponent(IEventBusSubscriber eventBusSubscriber)
        {
            _eventBusSubscriber = eventBusSubscriber;
        }

        public void DoReward(BonusGameData bonusGameData)
        {
            if (_respinsRewardDataDto == null || !bonusGameData.Equals(_respinsRewardDataDto.BonusGameData))
            {
                return;
            }

            // Edits the state objects inside CurrentResponse directly, before Modify is called
            // with them.
            ModifyFeatureStates(CurrentResponse.FeatureStates);

            var modifyResponseDto = new ModifyResponseDto
            {
                ModifyFeatureData = new ModifyFeature(CurrentResponse.FeaturesTrigger, CurrentResponse.FeatureStates)
            };

            ResponseModifier.Modify(CurrentResponse, modifyResponseDto);
            
            GameEnvironment.SlotEventDispatcher.Dispatch(new SlotStateBaseEvent("BonusGameAwardedWithRepinsEventId", CurrentResponse, PreviousResponse));

            // Cleared last, so a later call for the same game does nothing until new data arrives.
            _respinsRewardDataDto = null;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            
            _subscriptionToken = _eventBusSubscriber.Subscribe<object>("SM.BonusGame", "BonusGameRespinsGiven", OnBonusGameRespinsGiven);
        }

        protected override void OnDispose()
        {
            _subscriptionToken.DisposeIfNotNull();
            
            base.OnDispose();
        }

        private void OnBonusGameRespinsGiven(object data)
        {
            // This is a hard cast, so a payload of any other type throws here instead of leaving
            // the data null.
            _respinsRewardDataDto = (BonusRespinsRewardDataDto)data;
        }

        private void ModifyFeatureStates(NreFeatureState[] featureStates)
        {
            // Only the first RESPIN state is rewritten; if there is none, this step is skipped.
            var reSpinFeature = featureStates.FirstOrDefault(s => s.FeatureType == "RESPIN");
            if (reSpinFeature != null)
            {
                // All values are replaced: COINS is reset to 0, and the counts and win amounts
                // come from the reward data.
                reSpinFeature.Values = new[]
                {
                    new NreNameValueItem { name = "COINS", value = 0 },
                    new NreNameValueItem { name = "TOTAL", value = _respinsRewardDataDto.Total },
                    new NreNameValueItem { name = "CURRENT", value = _respinsRewardDataDto.Current },
                    new NreNameValueItem { name = "COMBINATIONWINAMOUNT", value = _respinsRewardDataDto.CombinationsWinAmount },
                    new NreNameValueItem { name = "EXTERNAL_GAME_COMBINATIONWINAMOUNT", value = _respinsRewardDataDto.ExternalGameCombinationAmounts }
                };
            }

            // The FEATURE_MODE state is reduced to a single RespinMode value taken from the reward
            // data.
            var respinMode = featureStates.FirstOrDefault(s => s.FeatureType == "FEATURE_MODE");
            if (respinMode != null)
            {
                respinMode.Values = new[]
                {
                    new NreNameValueItem {name = "RespinMode", value = _respinsRewardDataDto.RespinMode}
                };
            }
        }
    }
}
