/*
 * Disposable source of friend-passing and top-win toast notifications, initialized asynchronously.
 * Its try-get methods return whether a notification was available.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.FriendScoreboard.API.Model.Notification;

namespace BRITEVEX.FriendScoreboard.API.Contracts
{
    public interface IFriendScoreboardNotificationProvider : IDisposable
    {
        Task Initialize();
        bool TryGetFriendPassingNotification(out FriendPassingNotification notification);
        bool TryGetTopWinNotification(out TopWinNotification notification);
    }
}
