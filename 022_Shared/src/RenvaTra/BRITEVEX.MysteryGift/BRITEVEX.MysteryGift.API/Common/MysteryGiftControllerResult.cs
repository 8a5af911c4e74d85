namespace BRITEVEX.MysteryGift.API
{
    public enum MysteryGiftControllerResult
    {
        Collected,
        AlreadyCollected,
        Failed,
        Canceled,
        // PlayMysteryGiftBonusCommand names the failure Error; MysteryGiftController completes with Failed: the same result
        Error = Failed
    }
}
