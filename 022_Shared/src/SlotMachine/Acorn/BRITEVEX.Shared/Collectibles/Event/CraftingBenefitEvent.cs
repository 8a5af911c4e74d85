/*
 * IEvent carrying a single integer, BenefitProcent, set once by the constructor and read-only
 * afterwards.
 */
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Shared.Collectibles.Event
{
    public class CraftingBenefitEvent: IEvent
    {
        public readonly int BenefitProcent;

        public CraftingBenefitEvent(int benefitProcent)
        {
            BenefitProcent = benefitProcent;
        }
    }
}
