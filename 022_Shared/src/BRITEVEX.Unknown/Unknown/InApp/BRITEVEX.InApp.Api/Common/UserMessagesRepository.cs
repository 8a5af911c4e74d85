/*
 * Keeps the user's in-app messages sorted into one array per placement, such as in-apps, banners
 * and the news feed, and notifies listeners after each update. An update either clears everything
 * or removes the given ids, then adds the new batch by offering it to every placement list
 * together with that list's MessageType. All array reassignments happen under one lock, while the
 * getters read without it. NewsFeed is filtered again on every read, so callers see only media
 * items whose action is not GetUserInfoDetails.
 */
namespace BRITEVEX.InApp.API.Common
{
    using Core.Utils;
    using Model;
    using System;
    using System.Linq;
    using UserMessages;

    public class UserMessagesRepository : IUserMessagesRepository
    {
        public UserMessageModel[] InApps { get; private set; }

        public UserMessageModel[] Banners { get; private set; }

        public UserMessageModel[] BottomBanners { get; private set; }

        public UserMessageModel[] HotTodayInApps { get; private set; }

        public UserMessageModel[] BottomPanelIcon { get; private set; }

        public UserMessageModel[] AlbumBanners { get; private set; }

        /// <summary>
        /// Built fresh on each read from _newsFeed. It keeps image, image-with-bundle and video
        /// content and drops items whose action is GetUserInfoDetails, so every call allocates a
        /// new array.
        /// </summary>
        public UserMessageModel[] NewsFeed
        {
            get
            {
                return _newsFeed.Where(message => (message.ContentType == MessageContentType.Image || message.ContentType == MessageContentType.ImageWithBundle || message.ContentType == MessageContentType.Video) && message.Data.Action != MessageAction.GetUserInfoDetails).ToArray();
            }
        }
        
        public UserMessageModel[] PaymentBanners { get; private set; }

        public UserMessageModel[] ClanLobbyBanners { get; private set; }

        /// <summary>
        /// Starts with a no-op handler, so Invoke in UpdateMessages works even when nobody has
        /// subscribed.
        /// </summary>
        public event Action<IUserMessagesRepository> UserMessagesUpdated = (a) => { };

        /// <summary>
        /// Shared empty lists that callers can pass to UpdateMessages; SetMessages uses
        /// EmptyRemoveList.
        /// </summary>
        public UserMessageModel[] EmptyAddList { get; } = new UserMessageModel[0];

        public long[] EmptyRemoveList { get; } = new long[0];
        
        /// <summary>
        /// Guards every reassignment of the placement arrays in ClearAll, AddMessages and
        /// RemoveMessages, so one batch is applied to all lists before another starts.
        /// </summary>
        private readonly object _lockInAppsObject = new object();

        private UserMessageModel[] _newsFeed;

        /// <summary>
        /// Starts every array as empty, so getters and GetMessagesByType never return null before
        /// the first update.
        /// </summary>
        public UserMessagesRepository()
        {
            ClearAll();
        }
        
        private void ClearAll()
        {
            lock (_lockInAppsObject)
            {
                InApps = Array<UserMessageModel>.Empty;
                Banners = Array<UserMessageModel>.Empty;
                BottomBanners = Array<UserMessageModel>.Empty;
                HotTodayInApps = Array<UserMessageModel>.Empty;
                BottomPanelIcon = Array<UserMessageModel>.Empty;
                AlbumBanners = Array<UserMessageModel>.Empty;
                PaymentBanners = Array<UserMessageModel>.Empty;
                _newsFeed = Array<UserMessageModel>.Empty;
                ClanLobbyBanners = Array<UserMessageModel>.Empty;
            }
        }

        /// <summary>
        /// Replaces the whole set. It clears every array and then adds the given messages; the
        /// remove list is ignored on this path.
        /// </summary>
        public void SetMessages(UserMessageModel[] messages)
        {
            UpdateMessages(messages, EmptyRemoveList, true);
        }

        /// <summary>
        /// Clearing or removal runs before adding, so an id that is both removed and added in one
        /// call ends up present. Each step takes the lock on its own, so a reader can see the state
        /// between the two steps. The event fires once, after both steps and outside the lock.
        /// </summary>
        public void UpdateMessages(UserMessageModel[] messagesToAdd, long[] messagesToRemove, bool isNeedToClearAll = false)
        {
            if (isNeedToClearAll)
            {
                ClearAll();
            }
            else
            {
                RemoveMessages(messagesToRemove);
            }

            AddMessages(messagesToAdd);

            UserMessagesUpdated.Invoke(this);
        }

        /// <summary>
        /// Passes the whole batch to each list's AddMessagesToListByType together with that list's
        /// MessageType.
        /// </summary>
        private void AddMessages(params UserMessageModel[] userMessages)
        {
            lock (_lockInAppsObject)
            {
                InApps = InApps.AddMessagesToListByType(userMessages, MessageType.InApp);
                Banners = Banners.AddMessagesToListByType(userMessages, MessageType.LobbyBanner);
                BottomBanners = BottomBanners.AddMessagesToListByType(userMessages, MessageType.BottomBanner);
                HotTodayInApps = HotTodayInApps.AddMessagesToListByType(userMessages, MessageType.HotToday);
                BottomPanelIcon = BottomPanelIcon.AddMessagesToListByType(userMessages, MessageType.BottomPanelIcon);
                AlbumBanners = AlbumBanners.AddMessagesToListByType(userMessages, MessageType.AlbumBanner);
                PaymentBanners = PaymentBanners.AddMessagesToListByType(userMessages, MessageType.PaymentBanner);
                ClanLobbyBanners = ClanLobbyBanners.AddMessagesToListByType(userMessages, MessageType.ClanLobbyBanner);
                _newsFeed = _newsFeed.AddMessagesToListByType(userMessages, MessageType.NewsFeed);
            }
        }

        /// <summary>
        /// Public, so callers can drop ids directly without raising UserMessagesUpdated. Each id is
        /// stripped from every list, because the repository keeps no record of which list holds it.
        /// </summary>
        public void RemoveMessages(params long[] messagesToRemove)
        {
            lock (_lockInAppsObject)
            {
                InApps = InApps.RemoveMessagesFromList(messagesToRemove);
                Banners = Banners.RemoveMessagesFromList(messagesToRemove);
                BottomBanners = BottomBanners.RemoveMessagesFromList(messagesToRemove);
                HotTodayInApps = HotTodayInApps.RemoveMessagesFromList(messagesToRemove);
                BottomPanelIcon = BottomPanelIcon.RemoveMessagesFromList(messagesToRemove);
                AlbumBanners = AlbumBanners.RemoveMessagesFromList(messagesToRemove);
                PaymentBanners = PaymentBanners.RemoveMessagesFromList(messagesToRemove);
                ClanLobbyBanners = ClanLobbyBanners.RemoveMessagesFromList(messagesToRemove);              
                _newsFeed = _newsFeed.RemoveMessagesFromList(messagesToRemove);
            }
        }
        
        /// <summary>
        /// The NewsFeed case goes through the filtering property, so it returns a filtered copy;
        /// unlisted types get the shared empty array.
        /// </summary>
        public UserMessageModel[] GetMessagesByType(MessageType type)
        {
            switch (type)
            {
                case MessageType.InApp:
                    return InApps;
                case MessageType.LobbyBanner:
                    return Banners;
                case MessageType.BottomBanner:
                    return BottomBanners;
                case MessageType.HotToday:
                    return HotTodayInApps;
                case MessageType.BottomPanelIcon:
                    return BottomPanelIcon;
                case MessageType.AlbumBanner:
                    return AlbumBanners;
                case MessageType.PaymentBanner:
                    return PaymentBanners;
                case MessageType.ClanLobbyBanner:
                    return ClanLobbyBanners;
                case MessageType.NewsFeed:
                    return NewsFeed;
                default:
                    return Array<UserMessageModel>.Empty;
            }
        }
    }
}
