namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts
{
  /// <summary>
  /// The codes the event stream's bonus collection events carry (UserBonusController, Gifts.Controller): the server's
  /// answer to a collect (its error code), of which these two are no failure.
  /// </summary>
  public static class EventStreamingModel
  {
    public enum BonusCollectionResult
    {
      // the bonus was collected (the server's code 0: the older gifts' UserBonusController treats it as no failure too)
      Success = 0,
      // the bonus was collected already (the older gifts' UserBonusController's AlreadyUsedErrorCode)
      AlreadyCollected = -2
    }
  }
}
