/*
 * Repository contract for user messages, with one array per message category, lookup by
 * MessageType, and set, update and remove operations. It raises UserMessagesUpdated and passes
 * itself as the argument.
 */
using BRITEVEX.InApp.API.Model;

namespace BRITEVEX.InApp.API.Common
{
    public interface IUserMessagesRepository
    {
        event System.Action<IUserMessagesRepository> UserMessagesUpdated;

        /// <summary>
        /// Typed to match the add and remove parameters of UpdateMessages.
        /// </summary>
        UserMessageModel[] EmptyAddList { get; }

        long[] EmptyRemoveList { get; }

        UserMessageModel[] InApps { get; }

        UserMessageModel[] Banners { get; }

        UserMessageModel[] BottomBanners { get; }

        UserMessageModel[] HotTodayInApps { get; }

        UserMessageModel[] BottomPanelIcon { get; }

        UserMessageModel[] PaymentBanners { get; }

        UserMessageModel[] AlbumBanners { get; }

        UserMessageModel[] NewsFeed { get; }

        UserMessageModel[] ClanLobbyBanners { get; }

        void SetMessages(UserMessageModel[] messages);

        /// <summary>
        /// Messages to remove are given as long values; isNeedToClearAll defaults to false.
        /// </summary>
        void UpdateMessages(UserMessageModel[] messagesToAdd, long[] messagesToRemove, bool isNeedToClearAll = false);

        void RemoveMessages(params long[] messagesToRemove);

        UserMessageModel[] GetMessagesByType(MessageType type);
    }
}
