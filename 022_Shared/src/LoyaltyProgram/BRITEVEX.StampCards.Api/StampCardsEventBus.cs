/*
 * Const topic name and one event name for the stamp-cards event bus.
 */
namespace BRITEVEX.StampCards.Api
{
    public class StampCardsEventBus
    {
        public const string Topic = "SM.StampCards";

        public const string WaitUntilStampsReceivingAnimationShown =
            "WaitUntilStampsReceivingAnimationShown";
    }
}
