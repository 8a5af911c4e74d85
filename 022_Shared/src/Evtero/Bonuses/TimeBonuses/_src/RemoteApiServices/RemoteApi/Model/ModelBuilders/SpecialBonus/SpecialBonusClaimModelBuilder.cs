/*
 * Converts a special bonus claim response into a process-action model holding the claimed bonus
 * id, or returns Empty when there is no DTO or its bonusId is null or empty.
 */
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.TimeBonuses.API.Model;
using BRITEVEX.TimeBonuses.RemoteApi.Contracts;
using BRITEVEX.TimeBonuses.RemoteApi.Dto.SpecialBonus.Claim;

namespace BRITEVEX.TimeBonuses.RemoteApi.ModelBuilders.SpecialBonus
{
    public class SpecialBonusClaimModelBuilder : IProcessActionModelBuilder
    {
        public bool CanBuild(BonusTypeId bonusTypeId)
        {
            return bonusTypeId == BonusTypeId.SpecialBonus;
        }

        public TimeBonusesProcessActionModelBase Build(object dto)
        {
            if (dto == null)
            {
                return TimeBonusesProcessActionModelBase.Empty;
            }

            // This is a direct cast, not a type test, so a non-null DTO of any other type throws
            // InvalidCastException instead of yielding Empty.
            string bonusId = ((ClaimSpecialBonusDto)dto).bonusId;
            if (!string.IsNullOrEmpty(bonusId))
            {
                return new TimeBonusesProcessActionModelBase(bonusId);
            }
            
            return TimeBonusesProcessActionModelBase.Empty;
        }
    }
}
