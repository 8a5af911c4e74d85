/*
 * Turns the current server response into a CashSlotRespinFeatureModelDto, which also serves as the
 * view DTO.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.Respins
{
    internal class CashSlotRespinFeatureDataBuilder : FeatureDataBuilderBase
    {
        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            bool isStart = featureContext.CurrentResponse.Respin.NextSpinWillBeFirstRespin;
            int count = featureContext.CurrentResponse.Respin.RespinLeft;
            var totalRespinAmount = featureContext.CurrentResponse.Respin.TotalRespinAmount;
            // Flags a random emotion sound every third respin used, never on the first one. With a
            // total of 10 and 7 left, 3 % 3 = 0, so it plays; with 8 left, 2 % 3 = 2, so it does
            // not.
            bool isPlayRandomSound = isStart == false && (totalRespinAmount - count) % 3 == 0;

            var indexReelForUpdateCount = GetIndexesReelForUpdateCounter(featureContext);

            return new CashSlotRespinFeatureModelDto(isStart, count, isPlayRandomSound, indexReelForUpdateCount);
        }

        public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto)
        {
            return (IFeatureViewDto) featureModelDto;
        }

        private List<int> GetIndexesReelForUpdateCounter(IResponseFeatureContext featureContext)
        {
            List<int> reels = new List<int>();
            // On game start, or when the spin was not a respin, every sticky icon counts.
            // Otherwise only newly stuck icons count, so the counter updates only on reels that
            // gained coins.
            foreach (var iconInfo in featureContext.CurrentResponse.Spin.IsStartGame || featureContext.CurrentResponse.Respin.WasRespin==false ?
                featureContext.CurrentResponse.StickyIcons.StickyIcons.ToList() :
                featureContext.CurrentResponse.StickyIcons.NewStickyIcons.ToList())
            {
                // Keeps each reel index once, in first-seen order.
                if (reels.IndexOf(iconInfo.ReelIndex) == -1)
                    reels.Add(iconInfo.ReelIndex);
            }

            return reels;
        }
    }
}
