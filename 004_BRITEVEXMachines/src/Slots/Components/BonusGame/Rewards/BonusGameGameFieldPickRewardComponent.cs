/*
 * Applies a field-pick bonus reward to the current spin response. The event bus message
 * "BonusGameGameFieldPickGiven" stores the reward data. DoReward is later called with a bonus game
 * and first checks that the data belongs to that game. It then rebuilds each picked progressive
 * feature state, adds one golden-icons state per pick, applies the result through ResponseModifier
 * and dispatches "BonusGameAwardedWithRewardEventId". The stored data is cleared afterwards, so
 * each message rewards at most once.
 */
using System.Collections.Generic;
using System;
using BRITEVEX.Machines.Slots.Components.BonusGame.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Events;
using BRITEVEX.GameNRE.Model;
using SM.BonusGame.Common;
using BRITEVEX.Machines.Networking.Model;
using EventBus;
using Core.Controllers.Infra.Events;
using Evtero.Ext;
using Core.Utils;
using Newtonsoft.Json;
using Linq.Extras;
using Newtonsoft.Json.Linq;
using BonusGame.Api.Model.Dto;


namespace BRITEVEX.Machines.Slots.Components.BonusGame.Rewards
{
    public class BonusGameGameFieldPickRewardComponent : SlotComponentBase, IBonusGameReward
    {
        private readonly IEventBusSubscriber _eventBusSubscriber;

        private IDisposable _subscriptionToken;

        /// <summary>
        /// Holds the last received pick data until DoReward consumes it; a newer message replaces
        /// it.
        /// </summary>
        private BonusGameFieldPickRewardDataDto _gameFieldPickRewardDataDto;

        public BonusGameGameFieldPickRewardComponent(IEventBusSubscriber eventBusSubscriber)
        {
            _eventBusSubscriber = eventBusSubscriber;
        }

        public void DoReward(BonusGameData bonusGameData)
        {
            // Reward data for a different bonus game, or no data at all, leaves the response
            // untouched.
            if (_gameFieldPickRewardDataDto == null || !bonusGameData.Equals(_gameFieldPickRewardDataDto.BonusGameData))
            {
                return;
            }

            var newFeatureStates = new List<NreFeatureState>();
            
            // Copied into a list because the response array has a fixed size and golden-icons
            // states are appended below.
            newFeatureStates.AddRange(CurrentResponse.FeatureStates);

            foreach (var bg in _gameFieldPickRewardDataDto.BonusGameFieldPickInfos)
            {
                ReplaceProgressiveFeatureState(bg, newFeatureStates);

                newFeatureStates.Add(BuildGoldenIconsFeatureState(bg.Id, bg.GoldenIcons));
            }

            var modifyResponseDto = new ModifyResponseDto
            {
                ModifyFeatureData = new ModifyFeature(Array<NreFeaturesTrigger>.Empty, newFeatureStates.ToArray())
            };

            ResponseModifier.Modify(CurrentResponse, modifyResponseDto);

            GameEnvironment.SlotEventDispatcher.Dispatch(new SlotStateBaseEvent("BonusGameAwardedWithRewardEventId", CurrentResponse, PreviousResponse));

            // Cleared only after the modify and the dispatch, so a repeated DoReward for the same
            // game does nothing.
            _gameFieldPickRewardDataDto = null;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            
            _subscriptionToken = _eventBusSubscriber.Subscribe<object>("SM.BonusGame", "BonusGameGameFieldPickGiven", OnBonusGameGameFieldPickGiven);
        }

        protected override void OnDispose()
        {
            _subscriptionToken.DisposeIfNotNull();
            
            base.OnDispose();
        }

        private void ReplaceProgressiveFeatureState(BonusGameFieldPickInfo bonusGameFieldPickInfo, IList<NreFeatureState> featureStates)
        {            
            var index = featureStates.IndexOf(x => x.FeatureType == "PROGRESSIVE_FEATURE" && x.FeatureId == bonusGameFieldPickInfo.Id);
            
            // The new state goes in at the same index, so the other states keep their order.
            featureStates[index] = BuildProgressiveFeatureState(bonusGameFieldPickInfo.Id, bonusGameFieldPickInfo.Spins);
        }
        
        private void OnBonusGameGameFieldPickGiven(object gameFieldPickRewardDataDto)
        {
            // This is a hard cast, so a payload of any other type throws InvalidCastException
            // here.
            _gameFieldPickRewardDataDto = (BonusGameFieldPickRewardDataDto) gameFieldPickRewardDataDto;
        }
        
        private NreFeatureState BuildProgressiveFeatureState(int id, int spins)
        {
            // Restarts the progressive feature: progress 0 out of a size equal to the awarded
            // spins, marked active now and next, with an empty prize pool.
            var nreFeatureState = new NreFeatureState
            {
                FeatureId = id,
                FeatureType = "PROGRESSIVE_FEATURE",
                Values = new[]
                {
                    new NreNameValueItem { name = "PROGRESS", value = 0 },
                    new NreNameValueItem { name = "PROGRESS_SIZE", value = spins },
                    new NreNameValueItem { name = "IS_ACTIVE", value = true },
                    new NreNameValueItem { name = "NEXT_ACTIVE", value = true },
                    new NreNameValueItem { name = "PRIZE_POOL", value = 0D }
                }
            };
            return nreFeatureState;
        }
        
        private NreFeatureState BuildGoldenIconsFeatureState(int id, int[] goldenIcons)
        {
            // The icon ids are stored as one JSON array under "ICONS".
            var nreFeatureState = new NreFeatureState
            {
                FeatureId = id,
                FeatureType = "GOLDEN_ICONS",
                Values = new[]
                {
                    new NreNameValueItem { name = "ICONS", value = JArray.FromObject(goldenIcons) }
                }
            };
            return nreFeatureState;
        }
    }
}
