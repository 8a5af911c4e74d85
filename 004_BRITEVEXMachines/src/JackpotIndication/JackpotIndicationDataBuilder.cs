/*
 * Builds the JackpotIndication model for each server response. For each configured jackpot id it
 * records a JackpotStatus holding the previous accumulated prize, the amount to show now, and the
 * current accumulated prize, all in coins. The same object also serves as the view DTO. _jackpot
 * is set in OnInitialize, so initialization must come before CustomCalculateModelDto.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Networking.Interfaces;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.JackpotIndication
{
    public class JackpotIndicationDataBuilder : FeatureDataBuilderBase
    {
        private IJackpot _jackpot;
        private readonly int[] _jackpotIds;

        public JackpotIndicationDataBuilder(int[] jackpotIds)
        {
            _jackpotIds = jackpotIds;
        }

        protected override void OnInitialize(IFeatureInitializeDataContext featureInitializeContext)
        {
            _jackpot = featureInitializeContext.JackpotComponent;
        }

        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            Dictionary<int, JackpotStatus> statuses = new Dictionary<int, JackpotStatus>();
            foreach (var jackpotId in _jackpotIds)
            {
                var previousAccumulativeJackpotPrize = _jackpot.GetPreviousAccumulativeJackpotPrize(jackpotId).Coins;
                // A jackpot won in this response shows its won prize as the middle value,
                // otherwise the current accumulated prize. For example, previous 100, won 500 and
                // accumulated 20 give an Anim Set of 100→500 and a Reset Set of 500→20.
                var currentWonJackpotPrize = featureContext.CurrentResponse.Jackpot.IsJackpotWon(jackpotId)
                    ? _jackpot.GetCurrentWonJackpotPrize(jackpotId).Coins
                    : _jackpot.GetCurrentAccumulativeJackpotPrize(jackpotId).Coins;
                var currentAccumulativeJackpotPrize = _jackpot.GetCurrentAccumulativeJackpotPrize(jackpotId).Coins;

                // Assigning through the indexer lets a duplicated id overwrite its earlier status
                // instead of throwing.
                statuses[jackpotId] = new JackpotStatus(previousAccumulativeJackpotPrize, currentWonJackpotPrize,
                    currentAccumulativeJackpotPrize);
            }

            return new JackpotIndicationModelDto(statuses);
        }

        public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto)
        {
            // Returns the model instance itself as the view DTO; nothing is copied.
            return (JackpotIndicationModelDto) featureModelDto;
        }
    }
}
