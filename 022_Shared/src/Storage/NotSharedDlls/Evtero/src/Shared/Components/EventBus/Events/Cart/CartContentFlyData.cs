/*
 * Immutable event payload that pairs a reel id and a cart content type with a scene node; the
 * constructor sets all three once.
 */
using Evtero.Scene.V3;

namespace BRITEVEX.Shared.EventBus.Events.Carts
{
    public class CartContentFlyData
    {
        public readonly int ReelId;
        public readonly int CartContentType;
        public readonly AbstractNode Node;

        public CartContentFlyData(int reelId, int cartContentType, AbstractNode node)
        {
            ReelId = reelId;
            CartContentType = cartContentType;
            Node = node;
        }
    }
}
