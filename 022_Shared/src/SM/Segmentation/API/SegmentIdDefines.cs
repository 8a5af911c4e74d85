/*
 * Maps the mystery gift segment id constant onto GameFeature.MysteryGift.
 */
namespace SM.Segmentation.API
{
    public static class SegmentIdDefines
    {
        public const GameFeature GiftMysteryGiftId = GameFeature.MysteryGift;
    }
}
