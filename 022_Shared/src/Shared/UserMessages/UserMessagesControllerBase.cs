/*
 * Base for controllers that handle user messages and return a result. On initialize it registers a
 * fixed set of message types and a tick handler with the expiration monitor; on dispose it removes
 * both. Each tick is forwarded to the OneSecondElapsed delegate. Updates are serialized through
 * status flags: a request made during a running update is deferred and replayed when that update
 * ends. FinishUpdate runs only after an update that leaves no request pending, and subclasses
 * supply RunUpdate and FinishUpdate.
 */
using System;
using System.Threading.Tasks;
using Core.Utils;
using Evtero.Components;
using Evtero.Threading;
using SYDENOR.Common.Analytics.Attributes;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Utils;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Contracts.AppsFlyer.V2;
using SM.EventBus.V3;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.InApp.API.Events;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.API.UserMessages;
using XLog;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Utils.Attributes;

namespace BRITEVEX.Shared.UserMessages
{
    public abstract class UserMessagesControllerBase<T> : ControllerWithResultBase<T>
    {
        protected readonly RenvatraAnalytics Analytics;

        protected readonly InAppExpirationMonitor InAppExpirationMonitor;
        /// <summary>
        /// Starts as an empty delegate, so ticks can be forwarded before a subclass assigns a
        /// handler.
        /// </summary>
        protected Action OneSecondElapsed = delegate { };
        protected readonly GenericCommandProxy _commandProxy;

        /// <summary>
        /// The same array goes to AddMessagesTypes and RemoveMessagesTypes, so registration and
        /// removal always match.
        /// </summary>
        private readonly MessageType[] _supportedInAppTypes = { MessageType.InApp, MessageType.LobbyBanner, MessageType.HotToday, MessageType.AlbumBanner,  MessageType.NewsFeed};

        private static readonly Logger Log = LogManager.Default.GetLogger("UserMessagesControllerBase");

        private MessagesStatus _currentStatus;

        protected UserMessagesControllerBase(RenvatraAnalytics analytics,
            InAppExpirationMonitor inAppExpirationMonitor, GenericCommandProxy commandProxy)
        {
            Analytics = analytics;
            InAppExpirationMonitor = inAppExpirationMonitor;
            _commandProxy = commandProxy;
            _currentStatus = MessagesStatus.Default;
        }

        public override bool HasFastInitialization => true;

        protected override void OnInitialize()
        {
            InAppExpirationMonitor.OnTimerTick += OnOneSecondElapsed;
            InAppExpirationMonitor.AddMessagesTypes(_supportedInAppTypes);
        }

        protected override void OnStart()
        {

        }

        protected override void OnStop()
        {

        }

        protected override void OnDispose()
        {
            InAppExpirationMonitor.OnTimerTick -= OnOneSecondElapsed;
            InAppExpirationMonitor.RemoveMessagesTypes(_supportedInAppTypes);
        }

        private void OnOneSecondElapsed()
        {
            OneSecondElapsed();
        }

        protected async Task ExecuteMessageAction(UserMessageModel msg)
        {
            await _commandProxy.Execute("InApps", "HandleInAppAction", msg);
        }

        /// <summary>
        /// Example: ActionSource.NewsFeed returns MessageType.InApp, as does any source other than
        /// LobbyBanner and HotToday.
        /// </summary>
        protected static MessageType GetMessageType(ActionSource actionSource)
        {
            switch (actionSource)
            {
                case ActionSource.LobbyBanner:
                    return MessageType.LobbyBanner;
                case ActionSource.HotToday:
                    return MessageType.HotToday;
                case ActionSource.InApp:
                case ActionSource.NewsFeed:
                default:
                    return MessageType.InApp;
            }
        }
        
        protected virtual async Task StartMessagesUpdate()
        {
            Log.Info(LogCategory.Application | LogCategory.Init, "StartMessagesUpdate invoked");
            // While Updating is set, a new request only sets NeedToPostUpdate, so several requests
            // during one update collapse into a single rerun.
            if ((_currentStatus & MessagesStatus.Updating) == MessagesStatus.Updating)
            {
                _currentStatus |= MessagesStatus.NeedToPostUpdate;
                return;
            }

            await UpdateMessages();
        }        
        
        protected GameComponent View => ViewContext.View;

        protected async Task UpdateMessages()
        {
            // Updating is set before the thread switch, so requests arriving during the switch are
            // deferred too.
            _currentStatus |= MessagesStatus.Updating;
            await ViewContext.View.Game.GameThreadEnvironment.Switch();

            if (!IsControllerAlive)
            {
                return;
            }

            await RunUpdate();
            
            if(!IsControllerAlive)
            {
                return;
            }
            
            _currentStatus &= ~MessagesStatus.Updating;
            
            // Example: a request during RunUpdate set NeedToPostUpdate. Here the flag is cleared
            // and StartMessagesUpdate begins a fresh update, and FinishUpdate runs only when that
            // rerun ends.
            if ((_currentStatus & MessagesStatus.NeedToPostUpdate) == MessagesStatus.NeedToPostUpdate)
            {
                _currentStatus &= ~MessagesStatus.NeedToPostUpdate;
                await StartMessagesUpdate();
                return;

            }

            FinishUpdate();
        }

        protected virtual Task RunUpdate()
        {
            return TaskUtils.CompletedTask;
        }

        protected virtual void FinishUpdate() { }
    }
}
