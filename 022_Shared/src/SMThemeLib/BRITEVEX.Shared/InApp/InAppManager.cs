/*
 * Keeps the user-message repository in step with in-app messages that the server pushes and with
 * session changes. On construction it subscribes asynchronously to the "in.apps" messenger
 * channel. Each push is reduced to the ids the repository already holds and the messages it lacks,
 * then has its assets prepared and configured, and is applied unless the service reports
 * maintenance. Separately, the repository's first UserMessagesUpdated event arms a session-changed
 * subscription, after which every session change refetches in-apps and hands the relogin-relevant
 * types to the repository. Dispose detaches the handler, disposes the messaging subscription and
 * cancels the session subscription.
 */
#region Usings

using System;
using System.Linq;
using System.Threading;
using System.Collections.Generic;
using System.Threading.Tasks;
using Messaging;
using Evtero.Logging;
using Evtero.Tools;
using Evtero.Content;
using SYDENOR.Common.Model;
using SF.Sound;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.API.Model.Dto;
using BRITEVEX.Shared.Common.Log;
using BRITEVEX.Shared.Ext;
using BRITEVEX.Shared.Hud;
using BRITEVEX.Shared.UI.Displayers;
using BRITEVEX.InApp.API.Common;
using BRITEVEX.InApp.API.ControllerTracker;
using BRITEVEX.InApp.API.Interfaces;
using BRITEVEX.InApp.API.UserMessages;
using SM.IoC.Common;
using BRITEVEX.Messaging;
using BRITEVEX.Shared.Animations;
using BRITEVEX.Shared.Api;
using BRITEVEX.Shared.Extensions;
using BRITEVEX.Shared.Maintenance.Common;
using SM.Common.Logic.ConfigVersions;
using BRITEVEX.Shared.Resolution.FontManager;
using BRITEVEX.Shared.Serializer;
using Evtero.Utils.Logging;
using Evtero.Ext;
using BRITEVEX.Shared.Resolution.ImagesManager;
using BRITEVEX.Shared.UI.Displayers.ChatWindow;
using BRITEVEX.Shared.UI.Displayers.DailyShopWindow;
using BRITEVEX.Shared.UI.Displayers.Common;
using BRITEVEX.Shared.UI.LobbyWindows.Albums;
using BRITEVEX.Shared.UI.MessageBox;
using Evtero.Threading;

#endregion

namespace BRITEVEX.Shared.InApp
{
    public class InAppManager : IDisposable
    {
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger(nameof(InAppManager), null);

        /// <summary>
        /// Message for receiving InApps data from server
        /// </summary>
        private const string InAppsUpdatedMessage = "in.apps";

        private readonly IRenvatraMessagingService _messagingService;
        private readonly IUserMessagesRepository _userMessagesRepository;
        private readonly SessionEventAggregator _sessionEventAggregator;
        /// <summary>
        /// Created per instance and only used to end the session-changed subscription; Dispose
        /// cancels it.
        /// </summary>
        private readonly CancellationTokenSource _cts;
        private readonly IInAppApiService _inAppApiService;
        private readonly IInAppModelAssetConfigurator _assetConfigurator;
        private readonly IThreadEnvironment _threadEnvironment;

        /// <summary>
        /// Stays null until the awaited Subscribe call in SubscribeForUserMessages completes, then
        /// holds that single token.
        /// </summary>
        private IDisposable[] _subscriptionTokens;
        
        /// <summary> When silent relogin on the session timeout, need update some types of InApps. </summary>
        private readonly MessageType[] _needUpdateOnRelogin = {
            MessageType.LobbyBanner,
            MessageType.HotToday,
            MessageType.BottomPanelIcon,
            MessageType.AlbumBanner,
            MessageType.NewsFeed,
            MessageType.ClanLobbyBanner
        };

        public InAppManager(IRenvatraMessagingService messagingService, IUserMessagesRepository userMessagesRepository,
            SessionEventAggregator sessionEventAggregator, IInAppApiService inAppApiService, IInAppModelAssetConfigurator assetConfigurator,
            IThreadEnvironment threadEnvironment)
        {
            _messagingService = messagingService;
            _userMessagesRepository = userMessagesRepository;
            _sessionEventAggregator = sessionEventAggregator;
            _inAppApiService = inAppApiService;
            _assetConfigurator = assetConfigurator;
            _threadEnvironment = threadEnvironment;
            _cts = new CancellationTokenSource();
            // The handler removes itself on its first call, so session-change handling starts only
            // after the repository has raised its first update.
            _userMessagesRepository.UserMessagesUpdated += SubscribeForSessionChanged;
            SubscribeForUserMessages();
        }

        /// <summary> Prevent subscription until repository is loaded. </summary>
        private void SubscribeForSessionChanged(IUserMessagesRepository repository)
        {
            _userMessagesRepository.UserMessagesUpdated -= SubscribeForSessionChanged;
            // The session value passed in is ignored; the subscription ends when _cts is cancelled
            // in Dispose.
            _sessionEventAggregator.SessionChanged.SubscribeWithCancellation((s) =>
            {
                OnSessionChanged();
            }, _cts.Token);
        }

        /// <summary> When session changed cleanup InApps and request banners, to persist logged states. </summary>
        private async void OnSessionChanged()
        {
            Log.Info("Clean InApps and refresh Banners on silent relogin");
            // Fetches the full in-app list anew instead of relying on pushed deltas, because the
            // repository contents may be stale after relogin.
            UserMessageModel[] banners = await _inAppApiService.GetInAppsTask();
            // Keeps only the six types listed in _needUpdateOnRelogin; for example, a fetched
            // LobbyBanner and a message of an unlisted type yield a one-element array.
            UserMessageModel[] reloginBanners = banners.Where(m => _needUpdateOnRelogin.Contains(m.Data.Type)).ToArray();
            Log.Info($"Add {reloginBanners.Length} banners");
            // The repository call goes through MarshalAsync rather than running directly after the
            // await.
            _threadEnvironment.MarshalAsync(() => _userMessagesRepository.SetMessages(reloginBanners));
        }

        private async void SubscribeForUserMessages()
        {
            Log.Info("Subscribe on InApps Messages");
            // Awaiting Subscribe means incoming pushes are routed to OnMessagesReceived only once
            // the messenger completes the subscription.
            IDisposable subscriptionToken = await _messagingService.Messenger.Subscribe<UserMessageAsyncResponse>(InAppsUpdatedMessage, OnMessagesReceived);
            _subscriptionTokens = new[]
            {
                subscriptionToken
            };
        }

        private async Task OnMessagesReceived(Message<UserMessageAsyncResponse> response)
        {
            UserMessageAsyncResponse data = response.Payload;
            // Null or empty removeIds fall back to the repository's shared EmptyRemoveList;
            // otherwise only ids that a tracked collection reports back are kept.
            long[] messagesToRemove = data.removeIds.IsNullOrEmpty() ? _userMessagesRepository.EmptyRemoveList : GetExistingUserMessagesIds(data.removeIds);
            // The same fallback applies to inapps with EmptyAddList; otherwise messages already
            // present in the repository are dropped.
            UserMessageModel[] newMessages = data.inapps.IsNullOrEmpty() ? _userMessagesRepository.EmptyAddList : GetNewUserMessages(data.inapps);
            // Assets are prepared and configured before the maintenance check, so this work
            // happens even when the update is then skipped.
            Dictionary<string, string> assetsMap = await _inAppApiService.PrepareInAppAssets(newMessages);
            _assetConfigurator.Configure(newMessages, assetsMap);
            Log.Info($"InApps Messages data received: New InApps Messages count - {newMessages.Length} Messages to Remove - {messagesToRemove.Length}");
            if (_inAppApiService.IsInMaintenance == false)
            {
                // A removeAll flag alone is enough to reach UpdateMessages, even when both lists
                // are empty.
                if (newMessages.Length > 0 || messagesToRemove.Length > 0 || data.removeAll)
                {
                    _userMessagesRepository.UpdateMessages(newMessages, messagesToRemove, data.removeAll);
                }
                else
                {
                    Log.Info("Skip InApps update due to not relevant data!");
                }
            }
            else
            {
                Log.Info("Skip InApps due to maintenance mode!");
            }
        }

        private UserMessageModel[] GetNewUserMessages(UserMessageModel[] userMessages)
        {
            // Each pass takes the previous pass's output, so a message survives only if none of
            // the seven collections already holds it.
            userMessages = userMessages.FilterDuplicateMessages(_userMessagesRepository.InApps);
            userMessages = userMessages.FilterDuplicateMessages(_userMessagesRepository.Banners);
            userMessages = userMessages.FilterDuplicateMessages(_userMessagesRepository.BottomBanners);
            userMessages = userMessages.FilterDuplicateMessages(_userMessagesRepository.ClanLobbyBanners);
            userMessages = userMessages.FilterDuplicateMessages(_userMessagesRepository.HotTodayInApps);
            userMessages = userMessages.FilterDuplicateMessages(_userMessagesRepository.BottomPanelIcon);
            userMessages = userMessages.FilterDuplicateMessages(_userMessagesRepository.NewsFeed);
            return userMessages;
        }

        private long[] GetExistingUserMessagesIds(long[] ids)
        {
            // Each collection's result is concatenated without deduplication, so an id returned by
            // two collections appears twice in the array.
            long[] removedMessagesIds = _userMessagesRepository.InApps.FilterUnknownMessages(ids)
                .Concat(_userMessagesRepository.Banners.FilterUnknownMessages(ids))
                .Concat(_userMessagesRepository.BottomBanners.FilterUnknownMessages(ids))
                .Concat(_userMessagesRepository.ClanLobbyBanners.FilterUnknownMessages(ids))
                .Concat(_userMessagesRepository.HotTodayInApps.FilterUnknownMessages(ids))
                .Concat(_userMessagesRepository.BottomPanelIcon.FilterUnknownMessages(ids))
                .Concat(_userMessagesRepository.NewsFeed.FilterUnknownMessages(ids))
                .ToArray();
            return removedMessagesIds;
        }

        public void Dispose()
        {
            // Also covers the case where the repository never raised an update, so the handler is
            // still attached.
            _userMessagesRepository.UserMessagesUpdated -= SubscribeForSessionChanged;
            _subscriptionTokens.DisposeAll();
            // Cancelling the token stops the session-changed subscription made in
            // SubscribeForSessionChanged.
            _cts.Cancel();
        }
    }
}
