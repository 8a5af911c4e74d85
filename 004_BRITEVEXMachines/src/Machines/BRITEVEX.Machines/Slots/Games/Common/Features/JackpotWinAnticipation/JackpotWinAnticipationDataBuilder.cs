/*
 * Builds the ordered list of anticipation steps from one server response. On a start-game response
 * it first adds one Restore step per delayed personal jackpot feature state. Then, for each
 * trigger of the delay win type, it may add a Hide step for the next id and always adds a Show
 * step at the triggering icon's position. When the respin has finished, it appends one Remove step
 * per jackpot reported in a PROGRESSIVE_WON trigger. The optional per-game config, read in
 * OnInitialize, supplies a prefix that is removed from won jackpot type strings before parsing.
 */
using Evtero.Json;
using Newtonsoft.Json.Linq;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Interfaces;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PersonalJackpots;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.Features;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.JackpotWinAnticipation
{
    public class JackpotWinAnticipationDataBuilder : FeatureDataBuilderBase
    {
        /// <summary>
        /// When the number of delayed jackpot states equals this count, the restored minor jackpot
        /// gets "anim_end" instead of "cycle".
        /// </summary>
        private readonly int _maxJackpotRestoringItems;
        /// <summary>
        /// Upper bound for Hide steps: a Hide is added for id + 1 only while that value is at most
        /// this id.
        /// </summary>
        private readonly int _minorJackpotId;
        /// <summary>
        /// This id skips the trigger-position lookup and always uses icon position 0.
        /// </summary>
        private readonly int _grandJackpotId;
        private readonly FeaturesType _delayFeatureType;
        private readonly Dictionary<int, PersonalJackpotKeysDto> _config;
        /// <summary>
        /// Stays null when no config is given, and then jackpot type strings are parsed unchanged.
        /// </summary>
        private string _jackpotIdPrefix;

        public JackpotWinAnticipationDataBuilder(int maxJackpotRestoringItems, int minorJackpotId, int grandJackpotId, 
                                                 FeaturesType delayFeatureType, Dictionary<int, PersonalJackpotKeysDto> config)
        {
            _maxJackpotRestoringItems = maxJackpotRestoringItems;
            _minorJackpotId = minorJackpotId;
            _grandJackpotId = grandJackpotId;
            _delayFeatureType = delayFeatureType;
            _config = config;
        }

        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            List<JackpotWinAnticipationInfo> anticipAnimations = new List<JackpotWinAnticipationInfo>();

            // A start-game response is recognized by its runtime type. Only then are feature
            // states turned into Restore steps.
            bool isAdvancedSlotLoading = featureContext.CurrentResponse is StartGameResponseEx;
           
            if (isAdvancedSlotLoading)
            {
                foreach (var featureState in featureContext.CurrentResponse.FeatureStates)
                {
                    if (IsFeatureTypeDelayedJackpot(featureState.FeatureType))
                    {
                        anticipAnimations.Add(GetRestoreJackpotWinAnticipationInfo(featureContext.CurrentResponse, featureState));
                    }
                }
            }

            var featureTrigger = featureContext.CurrentResponse.FeaturesTrigger;

            foreach (var featuresTrigger in featureTrigger)
            {
                if (featuresTrigger.WinType == _delayFeatureType)
                {
                    int jackpotId = GetJackpotId(featuresTrigger);
                    // The Hide step for the next id is listed before this jackpot's Show step.
                    HidePreviousAnimByCondition(anticipAnimations, jackpotId);
                    ReelLinePositionIconInfo iconInfo = GetJackpotAnimationPosition(featureContext.CurrentResponse, jackpotId, featuresTrigger.TriggerId);
                    anticipAnimations.Add(new JackpotWinAnticipationInfo(jackpotId, JackpotAnimationState.Show, iconInfo));
                }
            }
            
            // The same flag decides whether Remove steps are added and is also stored in the DTO.
            var isCoinsGrabFinished = featureContext.CurrentResponse.Respin.IsRespinFinished;
            
            if (isCoinsGrabFinished)
            {
                List<int> wonJackpots = GetWonJackpots(featureTrigger);
                foreach (int wonJackpotId in wonJackpots)
                {
                    anticipAnimations.Add(new JackpotWinAnticipationInfo(wonJackpotId, JackpotAnimationState.Remove));
                }
            }
            return new JackpotWinAnticipationDto(anticipAnimations, isCoinsGrabFinished);
        }

        public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto)
        {
            return (JackpotWinAnticipationDto)featureModelDto;
        }

        protected virtual bool IsFeatureTypeDelayedJackpot(string featureType)
        {
            return featureType == @"DELAYED_PERSONAL_JACKPOT";
        }

        protected virtual List<int> GetWonJackpots(NreFeaturesTrigger[] featureTrigger)
        {
            List<int> result = new List<int>();
            
            for (var index = 0; index < featureTrigger.Length; index++)
            {
                var feature = featureTrigger[index];

                if (FeatureTriggersContainsWonJackpot(feature))
                {
                    string jackpotType = ((NrePersonalJackpotWon)feature.Values[0]).jackpotType;
                    // Replace removes every occurrence of the prefix. For example, prefix "P" with
                    // jackpotType "P2" gives "2", which parses to 2. Text that is not numeric
                    // after this makes Convert.ToInt32 throw.
                    string jackpotId = string.IsNullOrEmpty(_jackpotIdPrefix) ? jackpotType : jackpotType.Replace(_jackpotIdPrefix, string.Empty);
                    result.Add(Convert.ToInt32(jackpotId));
                }
            }
            return result;
        }

        protected virtual void HidePreviousAnimByCondition(List<JackpotWinAnticipationInfo> anticipationAnimations, int jackpotId)
        {
            // For example, with a minor id of 3: jackpot 2 gives next id 3, which is at most 3, so
            // a Hide for 3 is added. Jackpot 3 gives 4, so nothing is added.
            int prevJackpotId = jackpotId + 1;
            if (prevJackpotId <= _minorJackpotId)
            {
                anticipationAnimations.Add(new JackpotWinAnticipationInfo(prevJackpotId,  JackpotAnimationState.Hide));
            }
        }

        protected override void OnInitialize(IFeatureInitializeDataContext featureInitializeContext)
        {
            // Requires a CashSlotFeatureInitializeContext. With a config present, a game id
            // missing from it throws KeyNotFoundException.
            var gameId = ((CashSlotFeatureInitializeContext)featureInitializeContext).GameId;
            if (_config != null)
            {
                _jackpotIdPrefix = _config[gameId].JackpotIdPrefix;
            }
        }

        private bool FeatureTriggersContainsWonJackpot(NreFeaturesTrigger featureTrigger)
        {
            bool isWinTypeCorrect = featureTrigger.WinType == FeaturesType.PROGRESSIVE_WON;
            // Values is checked for null and emptiness before index 0 is read, which makes the
            // cast in GetWonJackpots valid.
            bool isNreJackpotWon = featureTrigger.Values != null && featureTrigger.Values.Length != 0 && featureTrigger.Values[0] is NrePersonalJackpotWon;

            return isWinTypeCorrect && isNreJackpotWon;
        }

        private JackpotWinAnticipationInfo GetRestoreJackpotWinAnticipationInfo(SpinResponseEx startGameResponse, NreFeatureState featureState)
        {
            int jackpotId = GetJackpotIdOnStartGame(featureState);
            ReelLinePositionIconInfo iconInfo = GetJackpotAnimationPositionOnStartGame(startGameResponse, featureState);
            // The count covers all delayed states in the response. For example, with a maximum of
            // 3 and exactly three delayed states, the minor jackpot restores to "anim_end" and
            // every other jackpot to "cycle".
            string animationState = startGameResponse.FeatureStates.Count(f => IsFeatureTypeDelayedJackpot(f.FeatureType)) == _maxJackpotRestoringItems && jackpotId == _minorJackpotId ? "anim_end" : "cycle";

            return new JackpotWinAnticipationInfo(jackpotId, JackpotAnimationState.Restore, iconInfo, animationState);
        }

        protected virtual int GetJackpotId(NreFeaturesTrigger featuresTrigger)
        {
            // Parses the trigger's first value as the jackpot id. First throws if there are no
            // values.
            return Convert.ToInt32(featuresTrigger.Values.First());
        }

        protected virtual ReelLinePositionIconInfo GetJackpotAnimationPosition(SpinResponseEx currentResponse, int jackpotId, int triggerId)
        {
            int position = 0;
            if (jackpotId != _grandJackpotId)
            {
                // Takes the first position of the first combination value among COMBINATION
                // triggers of the delay type with this trigger id. It throws if none match.
                position = currentResponse.FeaturesTrigger.ByWinType(_delayFeatureType).ByTriggerType("COMBINATION").ByTriggerIds(triggerId).GetFeatureTriggerWhereTriggerTypeIsWinType(currentResponse.FeaturesTrigger).GetCombinationValues().First().positions.First();
            }
            // The chosen position is turned into the icon's reel, line and game field information.
            return currentResponse.Icons.ByPositions(position).First();
        }

        private static int GetJackpotIdOnStartGame(NreFeatureState featureState)
        {
            // First throws InvalidOperationException when no value is named "JACKPOT_ID".
            return Convert.ToInt32(featureState.Values.First(f => f.name == "JACKPOT_ID").value);
        }

        private static ReelLinePositionIconInfo GetJackpotAnimationPositionOnStartGame(SpinResponseEx startGameResponse,
                                                                                       NreFeatureState featureState)
        {
            // The "POSITIONS" value is a JSON array string and only its first number is used. For
            // example, "[7,12]" gives 7.
            var position = JsonDeserializer.Deserialize<JArray>(featureState.Values.First(f => f.name == "POSITIONS").value).Select(x => x.Value<int>()).First();
            return startGameResponse.Icons.ByPositions(position).First();
        }
    }
}
