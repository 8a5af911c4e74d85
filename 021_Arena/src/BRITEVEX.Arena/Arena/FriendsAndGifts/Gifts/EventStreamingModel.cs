/*
 * Result codes for collecting a bonus; AlreadyCollected is reported as -2.
 */
namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts
{
  public static class EventStreamingModel
  {
    public enum BonusCollectionResult
    {
      Success = 0,
      AlreadyCollected = -2
    }
  }
}
