/*
 * Journey bonus payload naming a journey and step by id, with an image URL.
 */
using BRITEVEX.Bonuses.API.Models;

namespace BRITEVEX.Bonuses.API.Models.JourneyBonus
{
    public class JourneyAdditionalData : BonusInfoBase
    {
        public string imageUrl;
        public long journeyId;
        public long stepId;
    }
}
