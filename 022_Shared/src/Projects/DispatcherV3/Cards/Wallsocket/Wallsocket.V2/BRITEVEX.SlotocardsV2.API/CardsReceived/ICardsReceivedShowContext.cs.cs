/*
 * Carries the source of a cards-received display as a string.
 */
namespace BRITEVEX.SlotoCardsV2.API.CardsReceived
{
    public interface ICardsReceivedShowContext
    {
        string Source { get; }
    }
}
