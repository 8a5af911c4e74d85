/*
 * Wrapper object holding a single TriggerType value.
 */
namespace BRITEVEX.Shared.API.Model.PersonalOffers
{
    public class TriggerTypeDto
    {
        public TriggerType triggerType;
    }
}
