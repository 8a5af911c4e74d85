namespace SM.Segmentation.API
{
    // The segments by the names the features' callers give them: IsSegmentIdEnabled(SegmentIdDefines.X). The friend
    // scoreboard's gifting offers the mystery gift only to users of the mystery gift segment.
    public static class SegmentIdDefines
    {
        public const GameFeature GiftMysteryGiftId = GameFeature.MysteryGift;
    }
}
