/*
 * Current time bonus: its type plus extra and ready flags.
 */
using SYDENOR.Common.Dto;

namespace BRITEVEX.Bonuses.API.Models.TimeBonus
{
    public class CurrentBonusInfoDto : IDto
    {
        public BonusTypeId bonusTypeId;
        public bool extra;
        public bool ready;
    }
}
