/*
 * Coins-grab model builder for personal jackpots, where jackpot prizes come from the
 * PERSONAL_JACKPOTS triggers of the current response instead of a jackpot component. Before each
 * base calculation, it turns those triggers into a list of won-jackpot entries. Prize lookups then
 * take entries whose id is the configured prefix plus the jackpot number, removing each one taken,
 * and the progressive check asks whether such an entry is still present. The delayed jackpot sum
 * is always 0. OnInitialize must run first to set the game id and prefix from the CashSlot
 * initialize context and the config.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model.Interface;
using BRITEVEX.Machines.Slots.Components.PersonalJackpots;
using BRITEVEX.Machines.Slots.Components.PersonalJackpots.EventInfoType;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.CoinsGrabFeature;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.Features;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.PersonalJackpots.API;
using ReelsEngine.BaseGame.ReelNetAPI;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.CoinsGrabFeature.PersonalJackpots
{
    public class PersonalJackpotsCoinsGrabFeatureDataBuilder : CoinsGrabFeatureDataBuilder
    {
        /// <summary>
        /// Rebuilt for each response and consumed by CalculateJackpotPrize, so its contents at any
        /// point depend on the order in which the base calls the overrides.
        /// </summary>
        private List<PersonalJackpotShowPopupEventInfo> _jackpotInfos;
        private readonly Dictionary<int, PersonalJackpotKeysDto> _config;
        private int _gameId;
        private string _jackpotIdPrefix;

        public PersonalJackpotsCoinsGrabFeatureDataBuilder(Dictionary<int, int> iconIndexesJackpots,
                                                           Dictionary<int, PersonalJackpotKeysDto> config) : base(iconIndexesJackpots)
        {
            _config = config;
        }

        /// <summary>
        /// The context must be a CashSlotFeatureInitializeContext and the config must hold its game
        /// id, or the cast or the lookup throws. Base OnInitialize is not called, so the jackpot
        /// component is never assigned here; both methods that read it are overridden.
        /// </summary>
        protected override void OnInitialize(IFeatureInitializeDataContext featureInitializeContext)
        {
            _gameId             = ((CashSlotFeatureInitializeContext)featureInitializeContext).GameId;
            _jackpotIdPrefix    = _config[_gameId].JackpotIdPrefix;
        }

        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            // Filled before the base call, because the base's position wins and progressive check
            // call the overrides below, which read it. Position wins run first and consume
            // entries, so if a jackpot-0 icon took the only entry for 0, the grand amount stays 0.
            _jackpotInfos = GetPersonalJackpotWonValueById(featureContext.CurrentResponse.FeaturesTrigger);
            return base.CustomCalculateModelDto(featureContext);
        }

        protected override bool IsProgressiveJustFinished(ISpinResponse response,
                                                          int jackpotId)
        {
            // Ignores the response. Returns true when an unconsumed entry's id equals the prefix
            // followed by the number, e.g. the prefix plus "0" for jackpot 0.
            return _jackpotInfos.Any(j => j.PersonalJackpotId.Equals($"{_jackpotIdPrefix}{jackpotId}"));
        }

        protected override double CalculateJackpotPrize(int jackpotId)
        {
            // Throws InvalidOperationException when no entry matches. Removing the taken entry
            // lets a second icon with the same id take the next matching entry.
            var jackpotInfo = _jackpotInfos.First(j => j.PersonalJackpotId.Equals($"{_jackpotIdPrefix}{jackpotId}"));
            _jackpotInfos.Remove(jackpotInfo);

            return jackpotInfo.WonValue.Value;
        }

        protected override double CalculateJackpotPrize(SpinResponseEx currentResponse,
                                                        params int[] jackpotIds)
        {
            // Because of this override, the delayed jackpot sum in the model is always 0.
            return 0;
        }

        /// <summary>
        /// Same as the base, except that the mapped jackpot id is used as is, without the
        /// first-major adjustment, so each jackpot icon consumes an entry for its own id.
        /// </summary>
        protected override IReadOnlyDictionary<int, ScatterBucksWinInfos> GetPositionWins(IReadOnlyList<ReelLinePositionIconInfo> stickyIconInfos,
                                                                                          SpinResponseEx                         response)
        {
            var scatterbucksWinInfosMap = new Dictionary<int, ScatterBucksWinInfos>();

            foreach (var item in stickyIconInfos)
            {
                var isShowPopup = false;
                var popupIndex  = -1;
                double prizePool;

                if (IconIndexesJackpots.ContainsKey(item.IconId))
                {
                    var jackpotId = IconIndexesJackpots[item.IconId];

                    prizePool   = CalculateJackpotPrize(jackpotId);
                    isShowPopup = true;
                    popupIndex  = jackpotId;
                }
                else
                {
                    var lines = response.WinLines
                                        .Where(line => line.IconsIndexes.Contains(item.Position))
                                        .Select(l => l).ToArray();

                    if (!lines.Any())
                    {
                        continue;
                    }

                    prizePool = lines.First().WinAmount;
                }

                scatterbucksWinInfosMap[item.Position] = CreateScatterBucksWinInfos(prizePool,
                                                                                    isShowPopup,
                                                                                    popupIndex,
                                                                                    item);
            }

            return scatterbucksWinInfosMap;
        }

        /// <summary>
        /// Keeps trigger order. Each qualifying trigger gives one entry holding its jackpot type,
        /// the amount from its goods item with skuId 0, and the game id. First throws when no goods
        /// item has skuId 0.
        /// </summary>
        protected List<PersonalJackpotShowPopupEventInfo> GetPersonalJackpotWonValueById(NreFeaturesTrigger[] featuresTriggers)
        {
            var result = new List<PersonalJackpotShowPopupEventInfo>();
            
            for (var index = 0; index < featuresTriggers.Length; index++)
            {
                var featuresTrigger = featuresTriggers[index];
                if (!FeatureTriggersContainsWonJackpot(featuresTrigger))
                {
                    continue;
                }

                var winJackpot = (NrePersonalJackpotWon)featuresTrigger.Values[0];
                
                var currentJackpotValue = GetPrizeValue(winJackpot.goods.First(item => item.skuId == 0).skuData);
                result.Add(new PersonalJackpotShowPopupEventInfo(winJackpot.jackpotType,
                    currentJackpotValue,
                    _gameId,
                    null));
            }

            return result;
        }

        /// <summary>
        /// Requires win type PERSONAL_JACKPOTS and a first value of type NrePersonalJackpotWon;
        /// this guards the caller's cast against null, empty or differently typed values.
        /// </summary>
        private bool FeatureTriggersContainsWonJackpot(NreFeaturesTrigger featureTrigger)
        {
            var isTriggerTypeFeature      = featureTrigger.WinType == FeaturesType.PERSONAL_JACKPOTS; 
            var isValueNrePersonalJackpot = featureTrigger.Values != null
                                            && featureTrigger.Values.Length != 0
                                            && featureTrigger.Values[0] is NrePersonalJackpotWon;
            
            return isTriggerTypeFeature
                   && isValueNrePersonalJackpot;
        }

        /// <summary>
        /// skuData that is not a string-to-JToken dictionary, or that lacks an amount key, yields
        /// 0. Otherwise the amount token goes through JToken's explicit long conversion, which
        /// throws for tokens that cannot convert.
        /// </summary>
        private PersonalJackpotsType GetPrizeValue(object data)
        {
            var receiverData = data as IDictionary<string, JToken>;

            if (receiverData == null || !receiverData.ContainsKey("amount"))
            {
                return new PersonalJackpotsType(0);
            }

            return new PersonalJackpotsType((long) receiverData["amount"]);
        }
    }
}
