/*
 * Remembers which users have already been processed within the current session id.
 */
using System.Collections.Generic;

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts
{
  public class ProcessedFriends
  {
    private readonly List<string> _friendsToSkip = new List<string>();
    private string _currentSessionId;

    public void Add(string user) => _friendsToSkip.Add(user);

    /// <summary>
    /// An id that differs from the stored one, which starts as null, clears every stored user;
    /// repeating the same id keeps them.
    /// </summary>
    public void CheckSessionId(string sessionId)
    {
      if (sessionId == _currentSessionId)
        return;

      _currentSessionId = sessionId;
      _friendsToSkip.Clear();
    }

    public bool IsUserProcessed(string user) => _friendsToSkip.Contains(user);
  }
}
