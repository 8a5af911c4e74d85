/*
 * Data-free share payload that only reports the FriendScoreboardTopWinSharing event.
 */
using BRITEVEX.Gifts.API.Sharing;

namespace BRITEVEX.Shared.Gifts.Model.Sharings
{
    public class FriendScoreboardTopWinSharing : SharingBase
    {
        public override SharingEvent Event => SharingEvent.FriendScoreboardTopWinSharing;
    }
}
