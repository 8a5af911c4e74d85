/*
 * Per-user gift card counters: whether stats were fetched, and how many cards were sent.
 */
namespace BRITEVEX.Shared.Gifts.Command.Gift
{
    internal interface IGiftCardUserStatsStorage
    {
        bool UserStatsReceived { get; set; }
        int CardsSent { get; set; }
    }
}
