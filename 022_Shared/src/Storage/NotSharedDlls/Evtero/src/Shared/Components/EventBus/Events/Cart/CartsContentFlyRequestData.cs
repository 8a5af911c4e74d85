/*
 * Immutable request payload carrying a reel id and an InkaId, both fixed at construction and never
 * changed afterwards.
 */
namespace BRITEVEX.Shared.EventBus.Events.Carts
{
    public class CartsContentFlyRequestData
    {
        public readonly int ReelId;
        public readonly int InkaId;


        public CartsContentFlyRequestData(int reelId, int inkaId)
        {
            ReelId = reelId;
            InkaId = inkaId;
        }
    }
}
