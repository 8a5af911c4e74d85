/*
 * Outcomes of a mystery gift operation; the implicit values start at Collected = 0.
 */
namespace BRITEVEX.Shared.MysteryGift
{
    public enum MysteryGiftControllerResult
    {
        Collected,
        AlreadyCollected,
        Failed,
        Canceled
    }
}
