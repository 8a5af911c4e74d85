/*
 * Game offer state: remaining time, creation time, transaction limit and count, srPoints and
 * triggers; isForced is an int.
 */
namespace BRITEVEX.Shared.API.Model.PersonalOffers
{
    public class GameOfferResponse
    {
        public long offerId;
        public long timeToFinishInSeconds;
        public long creationTime;
        public int maxTransactionCount;
        public int currentTransactionCount;
        public int isForced;
        public double srPoints;
        public Trigger[] userOfferTriggerTypes;
    }
}
