/*
 * Four outcomes; Error, Success and ErrorAlreadyCollected alias Failed, Collected and
 * AlreadyCollected.
 */
namespace BRITEVEX.MysteryGift.API
{
    public enum MysteryGiftControllerResult
    {
        Collected,
        AlreadyCollected,
        Failed,
        Canceled,
        Error = Failed,
        Success = Collected,
        ErrorAlreadyCollected = AlreadyCollected
    }
}
