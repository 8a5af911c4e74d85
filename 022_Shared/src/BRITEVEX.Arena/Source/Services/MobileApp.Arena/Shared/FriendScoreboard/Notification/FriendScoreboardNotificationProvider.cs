/*
 * Keeps the latest friend-passing and top-win messages received from the messaging service and
 * hands each out at most once as a notification. Initialize must be awaited before anything
 * arrives: it subscribes both handlers by message type, and each handler just overwrites the
 * stored payload. The TryGet methods pass that payload to the factory and then clear it, so a
 * later call returns false until a new message comes in. Dispose ends both subscriptions.
 */
using System.Threading.Tasks;
using Evtero.Ext;
using Messaging;
using BRITEVEX.FriendScoreboard.API.Contracts;
using BRITEVEX.FriendScoreboard.API.Model.Notification;
using BRITEVEX.Messaging;

namespace BRITEVEX.Shared.FriendScoreboard.Notification
{
    public class FriendScoreboardNotificationProvider : IFriendScoreboardNotificationProvider
    {
        #region Constants

        /// <summary>
        /// Message type names the two subscriptions are keyed on; they have to match the types the
        /// sender publishes under.
        /// </summary>
        private const string FriendLevelPassingMessageType = "friend_level_update";
        private const string TopWinMessageType = "topwin_update";

        #endregion

        #region Fields

        private readonly IRenvatraMessagingService _messagingService;
        private readonly FriendScoreboardNotificationFactory _notificationFactory;
        private System.IDisposable _friendPassingSubscriptionToken;
        private System.IDisposable _topWinSubscriptionToken; 
        /// <summary>
        /// Only the newest payload of each kind is held, so a second message arriving before a
        /// TryGet call replaces the first, which is then never turned into a notification.
        /// </summary>
        private FriendPassingDto _lastFriendPassingMessage;
        private TopWinDto _lastTopWinMessage;
        
        #endregion

        #region Constructors

        public FriendScoreboardNotificationProvider(
            IRenvatraMessagingService messagingService,
            FriendScoreboardNotificationFactory notificationFactory)
        {
            _messagingService = messagingService;
            _notificationFactory = notificationFactory;
        }

        #endregion

        #region Methods public

        public async Task Initialize()
        {
            // Both subscriptions request ReplayLast mode, and the returned tokens are kept so
            // Dispose can end them later.
            _friendPassingSubscriptionToken = await _messagingService.Messenger.Subscribe<FriendPassingDto>(
                FriendLevelPassingAsyncHandler, FriendLevelPassingMessageType, MessageReplayMode.ReplayLast);

            _topWinSubscriptionToken = await _messagingService.Messenger.Subscribe<TopWinDto>(
                TopWinAsyncHandler, TopWinMessageType, MessageReplayMode.ReplayLast);
        }

        public bool TryGetFriendPassingNotification(out FriendPassingNotification notification)
        {
            var result = _notificationFactory.TryCreateFriendPassingNotification(
                _lastFriendPassingMessage, out notification);
            
            // Cleared whether or not a notification was made, so a failed attempt also discards
            // the message.
            SkipFriendPassingNotification();

            return result;
        }
        
        public bool TryGetTopWinNotification(out TopWinNotification notification)
        {
            var result = _notificationFactory.TryCreateTopWinNotification(
                _lastTopWinMessage, out notification);
            
            SkipTopWinNotification();

            return result;
        }

        public void Dispose()
        {
            // The tokens are still null if Initialize has not completed.
            _friendPassingSubscriptionToken.DisposeIfNotNull();
            _topWinSubscriptionToken.DisposeIfNotNull();
        }

        #endregion

        #region Methods private

        private Task<bool> FriendLevelPassingAsyncHandler(Message<FriendPassingDto> message)
        {
            _lastFriendPassingMessage = message.Payload;
            // Completes at once with true; storing the payload needs no asynchronous work.
            return Task.FromResult(true);
        }
        
        private Task<bool> TopWinAsyncHandler(Message<TopWinDto> message)
        {
            _lastTopWinMessage = message.Payload;
            return Task.FromResult(true);
        }
        
        private void SkipFriendPassingNotification()
        {
            _lastFriendPassingMessage = null;
        }
        
        private void SkipTopWinNotification()
        {
            _lastTopWinMessage = null;
        }

        #endregion
    }
}
