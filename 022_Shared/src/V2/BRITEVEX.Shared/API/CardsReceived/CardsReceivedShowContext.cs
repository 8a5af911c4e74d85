/*
 * Carries the source string given when received cards are shown, stored unchanged.
 */
namespace BRITEVEX.SlotoCardsV2.API.CardsReceived
{
    public class CardsReceivedShowContext : ICardsReceivedShowContext
    {
        public CardsReceivedShowContext(string source)
        {
            Source = source;
        }

        public string Source { get; }
    }
}
