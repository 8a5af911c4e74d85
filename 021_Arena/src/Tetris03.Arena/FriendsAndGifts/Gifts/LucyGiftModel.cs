/*
 * Holds one coin gift's state and raises Collected from FireProcess, doing nothing when no handler
 * is subscribed.
 */
using System;

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts
{
  public class LucyGiftModel
  {
    public bool IsCollected;
    public bool IsSpecial;
    public double AmountInCoins;

    public event Action Collected;

    internal void FireProcess ()
    {
      if (Collected != null)
      {
        Collected ();
      }
    }
  }
}
