/*
 * Shows the player's own avatar on the identity view and turns connect clicks into an analytics
 * event plus a request to open the player profile. On start, and on each SetupSocialButtonEvent,
 * the avatar URL is fetched for the session user through the "GetShortProfileList" command. A
 * "ProfileSaved" event instead pushes its URL payload straight to the view without a fetch. Both
 * bus subscriptions are kept in one list and disposed together in OnDispose.
 */
using Core.TokenSources.Extensions;
using EventBus;
using EventBus.Extensions;
using EventBus.Extensions.RemoteApi;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Arena.Panels.UI.TopPanelViews;
using BRITEVEX.Contracts.Session;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.PlayerProfile.API;
using BRITEVEX.Profile.API.Events.Params;
using BRITEVEX.Profile.API.Model;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using XLog;
using Evtero.Ext;

namespace BRITEVEX.Arena.Panels.TopPanelParts
{
    public class TopPanelProfileController : ControllerBase
    {
        public override bool HasFastInitialization => true;

        private static readonly Logger Log = LogManager.Default.GetLogger("TopPanelProfileController");

        private readonly IIdentityView _panel;
        private readonly IGameSession _gameSession;
        private readonly GenericCommandProxy _commandProxy;
        private readonly IEventBusService _eventBusService;
        private readonly RenvatraAnalytics _analytics;

        /// <summary>
        /// Created in OnInitialize; OnDispose relies on it being there.
        /// </summary>
        private List<IDisposable> _subscriptionTokens;

        public TopPanelProfileController(IIdentityView panel, IGameSession gameSession,
            GenericCommandProxy commandProxy, IEventBusService eventBusService, RenvatraAnalytics analytics)
        {
            _panel = panel;
            _gameSession = gameSession;
            _commandProxy = commandProxy;
            _eventBusService = eventBusService;
            _analytics = analytics;
        }

        protected override void OnInitialize()
        {
            _panel.ConnectClicked += OnConnectClicked;

            _subscriptionTokens = new List<IDisposable>()
            {
                _eventBusService.Subscribe<string>("BRITEVEX.Profile", "ProfileSaved", ProfileUpdated),
                _eventBusService.SubscribeSimple("BRITEVEX.Arena.Panels.TopPanelParts", "SetupSocialButtonEvent", HandleSetupSocialButtonEvent)
            };
        }

        protected override async void OnStart()
        {
            await ShowUserAvatar();
        }

        protected override void OnStop()
        {

        }

        protected override void OnDispose()
        {
            _subscriptionTokens.DisposeAll();
            _subscriptionTokens.Clear();
        }

        private void OnConnectClicked()
        {
            // Each click logs one event with a freshly generated GUID string.
            _analytics.LogEvent(ES.ProfileAvatarClickedEvent("BUSINESS_MONITORING", Guid.NewGuid().ToString()));
            // Opens the profile on its default page; the avatar view is not changed here.
            _eventBusService.Publish("BRITEVEX.PlayerProfile", "OpenPlayerProfile", PlayerProfilePageType.Default);
        }

        /// <summary>
        /// The payload URL is shown as received, with no fetch.
        /// </summary>
        private void ProfileUpdated(string avatarUrl)
        {
            _panel.ShowUserAvatar(avatarUrl);
        }

        /// <summary>
        /// Aliveness is checked both before the request and after the await, because the controller
        /// can be disposed while the command is pending.
        /// </summary>
        private async Task ShowUserAvatar()
        {
            if (!IsControllerAlive)
                return;


            string avatarUrl = await GetDefaultAvatar();
            if (IsControllerAlive)
                _panel.ShowUserAvatar(avatarUrl);
        }

        /// <summary>
        /// Returns an empty string when the result is null, is not a ShortProfileInfoList (the as
        /// cast gives null), has no profiles, or the call throws BindingException. Other exceptions
        /// pass through.
        /// </summary>
        private async Task<string> GetDefaultAvatar()
        {
            var avatarUrl = string.Empty;
            try
            {
                var result = await _commandProxy.Execute("BRITEVEX.Profile", "GetShortProfileList",
                    new ShortProfileGettingParams(new[] { _gameSession.UserId })) as ShortProfileInfoList;
                if (result?.ShortProfiles != null && !result.ShortProfiles.IsNullOrEmpty())
                    avatarUrl = result.ShortProfiles[0].AvatarUrl;
            }
            catch (BindingException e)
            {
                Log.Error(LogCategory.Application, "Error ocured when retrieving ShortProfileInfoList", e);
            }

            return avatarUrl;
        }

        private void HandleSetupSocialButtonEvent()
        {
            // The returned task is not awaited; the fetch runs on its own and the handler returns
            // at once.
            ShowUserAvatar();
        }
    }
}
