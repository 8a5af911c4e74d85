/*
 * Applies a reel-arrays bonus reward to the current spin response. The event bus message
 * "BonusGameReelsArrayGiven" stores free-spin reward data. When DoReward is later called with the
 * matching bonus game, it applies a single game-fields feature state built from that data through
 * ResponseModifier. It then dispatches "BonusGameAwardedWithRewardEventId" and clears the stored
 * data, so the reward is applied once.
 */
using EventBus;
using Newtonsoft.Json.Linq;
using SM.BonusGame.Common;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.BonusGame.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Events;
using System;
using Core.Controllers.Infra.Events;
using Core.Utils;
using Evtero.Ext;
using BonusGame.Api.Model.Dto;

namespace BRITEVEX.Machines.Slots.Components.BonusGame.Rewards
{
    public class BonusGameReelArraysRewardComponent : SlotComponentBase, IBonusGameReward
    {
        private readonly IEventBusSubscriber _eventBusSubscriber;

        private IDisposable _subscriptionToken;

        private BonusFreeSpinsRewardDataDto _freeSpinsRewardDataDto;

        public BonusGameReelArraysRewardComponent(IEventBusSubscriber eventBusSubscriber)
        {
            _eventBusSubscriber = eventBusSubscriber;
        }

        public void DoReward(BonusGameData bonusGameData)
        {
            // Runs only when data is stored and its BonusGameData equals the one passed in.
            if (_freeSpinsRewardDataDto == null || !bonusGameData.Equals(_freeSpinsRewardDataDto.BonusGameData))
            {
                return;
            }

            SpinResponseEx response = CurrentResponse;

            var modifyResponseDto = new ModifyResponseDto()
            {
                ModifyFeatureData = new ModifyFeature(
                Array<NreFeaturesTrigger>.Empty,
                new[]
                {
                    BuildGameFieldsFeatureState(_freeSpinsRewardDataDto.FreeSpinMode, _freeSpinsRewardDataDto.GameFields)
                })
            };
            
            ResponseModifier.Modify(response, modifyResponseDto);

            GameEnvironment.SlotEventDispatcher.Dispatch(new SlotStateBaseEvent("BonusGameAwardedWithRewardEventId", CurrentResponse, PreviousResponse));

            // Cleared after the dispatch, so a second call for the same game is ignored.
            _freeSpinsRewardDataDto = null;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            
            _subscriptionToken = _eventBusSubscriber.Subscribe<object>("SM.BonusGame", "BonusGameReelsArrayGiven", OnBonusGameReelArraysGiven);
        }

        protected override void OnDispose()
        {
            _subscriptionToken.DisposeIfNotNull();
            
            base.OnDispose();
        }
        
        /// <summary>
        /// Wraps the game field ids as one JSON array under "GAME_FIELDS".
        /// </summary>
        private NreFeatureState BuildGameFieldsFeatureState(int id, int[] gameFields)
        {
            var nreFeatureState = new NreFeatureState
            {
                FeatureId = id,
                FeatureType = "GAME_FIELDS_FEATURE",
                Values = new[]
                {
                    new NreNameValueItem {name = "GAME_FIELDS", value = JArray.FromObject(gameFields)}
                }
            };
            return nreFeatureState;
        }

        private void OnBonusGameReelArraysGiven(object data)
        {
            // The as cast leaves the field null for a payload of any other type, and DoReward then
            // does nothing.
            _freeSpinsRewardDataDto = data as BonusFreeSpinsRewardDataDto;
        }
    }
}
