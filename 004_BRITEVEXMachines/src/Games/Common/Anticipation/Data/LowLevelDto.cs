/*
 * Carries the low-level anticipation flags for one reel of one game field: whether anticipation
 * applies to the next or remaining reels, whether the icon appeared, and deactivation. Clone
 * copies all seven fields; they are all value types, so the copy is fully independent.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Data
{
    /// <summary>
    /// Объект призванный содержать в себе Low-level данные антиципации
    /// </summary>
    public class LowLevelDto
    {
        public int GameFieldIndex;
        public int ReelIndex;
        public bool IsAnticipationOnRestReel;
        public bool IsAnticipationOnNextReel;
        public bool IsIconAppeare;
        public bool IsIconAppeareOnCurrentReel;
        public bool IsDeactivate;

        public LowLevelDto Clone()
        {
            return new LowLevelDto
            {
                GameFieldIndex = GameFieldIndex,
                ReelIndex = ReelIndex,
                IsAnticipationOnRestReel = IsAnticipationOnRestReel,
                IsAnticipationOnNextReel = IsAnticipationOnNextReel,
                IsIconAppeare = IsIconAppeare,
                IsIconAppeareOnCurrentReel = IsIconAppeareOnCurrentReel,
                IsDeactivate = IsDeactivate
            };
        }
    }
}
