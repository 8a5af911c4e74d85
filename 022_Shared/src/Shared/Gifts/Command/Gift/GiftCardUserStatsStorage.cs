/*
 * In-memory holder of the gift card counters that GiftCardService reads and updates.
 */
namespace BRITEVEX.Shared.Gifts.Command.Gift
{
    internal class GiftCardUserStatsStorage : IGiftCardUserStatsStorage
    {
        public bool UserStatsReceived { get; set; }
        public int CardsSent { get; set; }
    }
}
