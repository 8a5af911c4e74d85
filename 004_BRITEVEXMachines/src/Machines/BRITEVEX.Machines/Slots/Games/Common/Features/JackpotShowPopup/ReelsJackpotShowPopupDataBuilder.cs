/*
 * Collects the won jackpot prizes for the popup feature. For each configured id, in configuration
 * order, it asks the current response whether that jackpot was won. For each won id it records the
 * coin amount from the jackpot component captured in OnInitialize. The resulting DTO is used
 * unchanged as the view DTO.
 */
using BRITEVEX.Machines.Networking.Interfaces;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.JackpotShowPopup
{
    public class ReelsJackpotShowPopupDataBuilder : FeatureDataBuilderBase
    {
        private readonly int[] _jackpotIds;
        /// <summary>
        /// Jackpot component from the initialize context. It is null until OnInitialize runs, and
        /// prize lookups depend on it.
        /// </summary>
        private IJackpot _jackpot;

        public ReelsJackpotShowPopupDataBuilder(int[] jackpotIds)
        {
            _jackpotIds = jackpotIds;
        }
    
        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            List<KeyValuePair<int, double>> rez = new List<KeyValuePair<int, double>>();
            // For example, ids {1, 2, 3} with only 3 won give [(3, coins of 3)]. If none is won,
            // the list is empty.
            foreach (int jackpotId in _jackpotIds)
            {
                if (featureContext.CurrentResponse.Jackpot.IsJackpotWon(jackpotId))
                {
                    // Whether a jackpot was won comes from the response, but the prize amount
                    // comes from the jackpot component.
                    rez.Add(new KeyValuePair<int, double>(jackpotId, this._jackpot.GetCurrentWonJackpotPrize(jackpotId).Coins));
                }
            }
            return new ReelsJackpotShowPopupDto(rez);
        }

        public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto)
        {
            return (ReelsJackpotShowPopupDto) featureModelDto;
        }

        protected override void OnInitialize(IFeatureInitializeDataContext featureInitializeContext)
        {
            // The base initialization runs first, then the jackpot component is stored.
            base.OnInitialize(featureInitializeContext);
            this._jackpot = featureInitializeContext.JackpotComponent;
        }
    }
}
