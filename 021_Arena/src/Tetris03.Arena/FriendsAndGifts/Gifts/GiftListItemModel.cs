/*
 * Holds one received gift row's data (the coupon, sender, send and collect states, coin amount)
 * and passes button actions to listeners through the Process event. Avatar URIs are built on
 * demand by the delegate given at construction.
 */
using System;
using Evtero;
using SYDENOR.Common.SocialNetwork;
using BRITEVEX.Shared.API.Model.Gifts;

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts
{
  public class GiftListItemModel
  {
    private readonly UserAvatarUriDelegate _avatarUriFunc;
    public Coupon RawCoupon;
    public string SenderId;
    public string SenderName;
    public FriendGiftSendState SendState;
    public FriendGiftCollectState CollectedState;
    public CouponType CouponType;
    public double CoinsAmount;

    public event Action<GiftButtonRole> Process;

    public GiftListItemModel (UserAvatarUriDelegate avatarUriFunc)
    {
      _avatarUriFunc = avatarUriFunc;
    }

    public string GetAvatarUri (Size size)
    {
      // SenderId is read at call time, so it must be assigned before this runs; the size's width
      // and height go to the delegate as separate arguments.
      return _avatarUriFunc.Invoke (SenderId, size.Width, size.Height);
    }

    internal void FireProcess (GiftButtonRole state)
    {
      if (Process != null)
      {
        Process (state);
      }
    }
  }
}
