/*
 * Respin DTO extended with the amount shown on the repeat-win welcome popup.
 * RespinRepeatWinAmountFeatureActionSource casts the view DTO to this type, so the feature must
 * produce it.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.Respins;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.RespinRepeatWinAmount
{
    internal class RespinRepeatWinAmountDto : CashSlotRespinFeatureModelDto
    {
        public readonly double RepeatWinAmount;

        public RespinRepeatWinAmountDto(double repeatWinAmount, bool isStart, int respinCount, bool isPlayRandomsound,
            List<int> indexesReelForUpdateCounter) : base(isStart, respinCount, isPlayRandomsound, indexesReelForUpdateCounter)
        {
            RepeatWinAmount = repeatWinAmount;
        }
    }
}
