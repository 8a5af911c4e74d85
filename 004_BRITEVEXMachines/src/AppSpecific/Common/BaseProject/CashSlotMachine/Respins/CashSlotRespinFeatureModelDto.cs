/*
 * Respin state passed from the data builder to the action source, held in readonly fields. It
 * implements both the model and view interfaces, so the builder can return it as the view DTO by a
 * cast.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.Respins
{
    internal class CashSlotRespinFeatureModelDto : IFeatureModelDto, IFeatureViewDto
    {
        public readonly bool IsStart;
        public readonly int RespinCount;
        public readonly bool IsPlayRandomSound;
        /// <summary>
        /// Holds the list reference given to the constructor; the list is not copied.
        /// </summary>
        public readonly List<int> IndexReelForUpdateCounter;

        public CashSlotRespinFeatureModelDto(bool isStart, int respinCount, bool isPlayRandomsound, List<int> indexesReelForUpdateCounter)
        {
            IsStart = isStart;
            RespinCount = respinCount;
            IsPlayRandomSound = isPlayRandomsound;
            IndexReelForUpdateCounter = indexesReelForUpdateCounter;
        }
    }
}
