/*
 * Offer trigger with its type, cooldown length and timestamp, and a value.
 */
namespace BRITEVEX.Shared.API.Model.PersonalOffers
{
    public class Trigger
    {
        public TriggerTypeDto triggerType;
        public long coolDownPeriod;
        public string coolDownTs;
        public int value;
    }
}
