/*
 * Defines string constants that name one event topic and two events.
 */
namespace BRITEVEX.MysteryGift.API
{
    public class MysteryGiftEvents
    {
        public const string Topic = "MysteryGiftEventsTopic";

        public const string PlayMysteryGiftBonus = "PlayMysteryGiftBonus";

        public const string ShowMysteryGiftCollectLaterPopup = "ShowMysteryGiftCollectLaterPopup";
    }
}
