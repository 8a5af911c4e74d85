/*
 * Event bus topic name for personal offers.
 */
namespace BRITEVEX.PersonalOffers.API.Events
{
    public class PersonalOffersEventBusTopics
    {
        public const string PersonalOffers = "PersonalOffers";
    }
}
