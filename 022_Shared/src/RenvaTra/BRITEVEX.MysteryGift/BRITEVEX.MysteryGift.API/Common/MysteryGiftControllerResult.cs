namespace BRITEVEX.MysteryGift.API
{
    public enum MysteryGiftControllerResult
    {
        Collected,
        AlreadyCollected,
        Failed,
        Canceled,
        // PlayMysteryGiftBonusCommand names the failure Error; MysteryGiftController completes with Failed: the same result
        Error = Failed,
        // the gifts' UserBonusController (Gifts.Controller) names the collected and already-collected results so
        Success = Collected,
        ErrorAlreadyCollected = AlreadyCollected
    }
}
