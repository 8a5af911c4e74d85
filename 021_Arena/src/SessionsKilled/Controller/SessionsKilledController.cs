/*
 * Reacts to session-killed notifications from the service by comparing the killed id with the
 * current game session id. On a match, while no silent relogin is running, it shows a blocking
 * popup and then publishes a SessionsKilled event carrying the last login type. During a silent
 * relogin, ids are queued in a bounded list instead, and every queued id is rechecked each time
 * the session changes. OnStart subscribes to three sources and OnStop removes the same handlers. A
 * view context change closes any open popup, and the show loop then reopens it in the current
 * context.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.Arena.SessionExpired;
using BRITEVEX.Arena.SessionsKilled.Service;
using EventBus;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Relogin.API.Settings;
using ServerSession = SYDENOR.Common.Model.ServerSession;
using BRITEVEX.Arena.SessionsKilled.View;
using BRITEVEX.CommonViews.Popups;
using BRITEVEX.Shared;
using Evtero.Ext;
using XLog;
using SYDENOR.Common.View.Communication;
using System.Collections.Generic;
using System;
using Core;
using SYDENOR.Common.UI;

namespace BRITEVEX.Arena.SessionsKilled.Controller
{
    using UIFactory = SYDENOR.Common.View.UIFactory;
    public class SessionsKilledController : SYDENOR.Common.Controllers.Infra.UIControllerBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("SessionsKilledController");

        private readonly ISessionsKilledService _sessionsKilledService;
        private readonly IEventBusPublisher _eventBusPublisher;
        private readonly IAppSettings _appSettings;
        private readonly IGameSession _gameSession;
        private readonly ReloginExecutorSettings _reloginExecutorSettings;
        private readonly SessionEventAggregator _eventAggregator;
        private readonly IObservableViewContext _observableViewContext;

        /// <summary>
        /// Holds the popup currently being shown so a view context change can close it; each round
        /// of the show loop replaces it.
        /// </summary>
        private SessionsKilledPopup _popup;
        /// <summary>
        /// The trim check runs before each append, so the list settles at 11 entries: at Count 11
        /// the oldest is removed and the new id is added, which keeps 11.
        /// </summary>
        private const int LimitOfNodes = 10;
        /// <summary>
        /// Killed session ids received during a silent relogin, oldest first, replayed against the
        /// new session in OnSessionChanged and never cleared.
        /// </summary>
        private readonly LinkedList<string> _expiredSessionsId = new LinkedList<string>();

        public SessionsKilledController(
            UIFactory uiFactory,
            IOverlayFactory overlayFactory,
            ISessionsKilledService sessionsKilledService,
            IEventBusPublisher eventBusPublisher,
            IAppSettings appSettings,
            IGameSession gameSession,
            ReloginExecutorSettings reloginExecutorSettings,
            SessionEventAggregator eventAggregator,
            IObservableViewContext observableViewContext)
            : base(uiFactory, overlayFactory)
        {
            _sessionsKilledService = sessionsKilledService;
            _eventBusPublisher = eventBusPublisher;
            _appSettings = appSettings;
            _gameSession = gameSession;
            _reloginExecutorSettings = reloginExecutorSettings;
            _eventAggregator = eventAggregator;
            _observableViewContext = observableViewContext;
        }

        public override bool HasFastInitialization => true;

        protected override void OnInitialize()
        {
        }

        protected override void OnStart()
        {
            _observableViewContext.ViewContextChanged += OnObservableViewContextChanged;
            _sessionsKilledService.SessionsKilledMessageReceived += OnSessionsKilledServiceMessageReceived;

            _eventAggregator.SessionChanged.Subscribe(OnSessionChanged);
        }

        private void OnObservableViewContextChanged()
        {
            if (_popup != null)
            {
                Log.Info("popup will be closed and recreated");
                _popup.CloseWithResult();
            }
        }

        /// <summary>
        /// Defers the id while a silent relogin is running, because the current session id is about
        /// to change; otherwise it checks the id at once.
        /// </summary>
        private async void OnSessionsKilledServiceMessageReceived(string sessionId)
        {
            if (IsControllerAlive && _reloginExecutorSettings.IsSilentReloginInProgress)
            {
                Log.Info("sessionId will be added to expired list, sessionId = " + _gameSession.SessionId);

                if (_expiredSessionsId.Count > LimitOfNodes)
                {
                    _expiredSessionsId.RemoveFirst();
                }

                _expiredSessionsId.AddLast(sessionId);
            }
            else
            {
                await HandleSession(sessionId);
            }
        }

        private async Task HandleSession(string sessionId)
        {
            // Only a killed id equal to the current session counts; ids for other or older
            // sessions are ignored.
            if (IsControllerAlive && !_reloginExecutorSettings.IsSilentReloginInProgress &&
                sessionId == _gameSession.SessionId)
            {
                // Sets the skipped flag and unsubscribes before the popup opens, so further
                // messages cannot start a second popup; OnDispose resets the flag.
                _reloginExecutorSettings.IsSilentReloginSkipped = true;
                _sessionsKilledService.SessionsKilledMessageReceived -= OnSessionsKilledServiceMessageReceived;

                Log.Info($"current expired sessionId = {_gameSession.SessionId}, popup will be shown");

                await ShowPopup();

                // The controller can be stopped while the popup is awaited; in that case the event
                // is not published.
                if (!IsControllerAlive)
                {
                    Log.Info($"IsControllerAlive = {IsControllerAlive}");
                    return;
                }

                // Use Publish instead of Send for assurance that all subscribers has received the event
                _eventBusPublisher.Publish("General", "SessionsKilled", _appSettings.LastLoginType);
            }
        }

        /// <summary>
        /// Rechecks every queued id against the new current session, one after another, each
        /// awaiting its own popup if it matches.
        /// </summary>
        private async void OnSessionChanged(ServerSession serverSession)
        {
            Log.Info("OnSessionChanged sessionId = " + serverSession.SessionId);
            
            foreach (var expiredSessionId in _expiredSessionsId)
            {
                await HandleSession(expiredSessionId);
            }
        }

        /// <summary>
        /// Shows the popup in the observable context when that context can show, else in the
        /// controller's own context, on a child context that is disposed together with the popup
        /// after each round. The loop repeats while the result is cancelled or Result2, which is
        /// also what CloseWithResult produces, so a closed popup is reopened. It ends only on
        /// another result or once the controller is no longer alive.
        /// </summary>
        private async Task ShowPopup()
        {
            OperationResult<GenericPopupResult> result;
            do
            {
                var viewContext =
                _observableViewContext.CanViewContextShow
                    ? _observableViewContext.ViewContext
                    : ViewContext;

                using (var lockedContext = viewContext.CreateChild())
                using (_popup = UIFactory.CreateAndInitialize<SessionsKilledPopup>())
                {
                    result = await lockedContext.Show(_popup, StopToken);
                }

            }
            while ((result.IsCancelled || result.Result == GenericPopupResult.Result2) && IsControllerAlive);

            Log.Info($"Popup IsCancelled or CloseButton = {result.IsCancelled || result.Result == GenericPopupResult.Result2}");
        }

        protected override void OnStop()
        {
            _eventAggregator.SessionChanged.Unsubscribe(OnSessionChanged);
            _sessionsKilledService.SessionsKilledMessageReceived -= OnSessionsKilledServiceMessageReceived;
            _observableViewContext.ViewContextChanged -= OnObservableViewContextChanged;
        }

        protected override void OnDispose()
        {
            // Clears the flag set in HandleSession so that later silent relogins are not treated
            // as skipped.
            _reloginExecutorSettings.IsSilentReloginSkipped = false;
        }
    }
}
