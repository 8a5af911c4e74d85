/*
 * Shows queued in-game notifications one at a time, whenever the navigation stack has nothing
 * blocking them. After start, the controller re-checks the repository each time a notification is
 * added or the navigation stack changes. A semaphore with count 1 lets only one check or display
 * run at a time. Each demand's view is created after its remote assets are loaded. The view is
 * added to the canvas, shown until it produces a result, and then removed. Its result is handed
 * back to the demand, and the queue is checked again. Stopping unsubscribes from both events and
 * cancels every pending demand in the repository.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ContentSystem.UI;
using Evtero.Components;
using Evtero.Ext;
using Evtero.Scene.V3.Nodes;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Navigation;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.InGameNotifications.API.Contracts.Repository;
using BRITEVEX.InGameNotifications.API.Contracts.View;
using BRITEVEX.InGameNotifications.API.Model;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using XLog;

namespace BRITEVEX.Shared.InGameNotifications.Controller
{
    public class InGameNotificationController : SYDENOR.Common.Controllers.Infra.UIControllerWithResultBase, ICommandFactoryAware
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("InGameNotificationController");
        private readonly IInGameNotificationsRepositoryConsumer _notificationsRepository;
        private readonly ICommandFactory _commandFactory;
        /// <summary>
        /// With a count of 1, only one CheckNextNotification gets past WaitAsync at a time. The
        /// slot is held until the current notification has finished.
        /// </summary>
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1);
        private readonly INavigationStack _navigationStack;
        private readonly IRemoteAssetsHandler _remoteAssetsHandler;

        public InGameNotificationController(IUIFactory uiFactory, IOverlayFactory overlayFactory,
            IInGameNotificationsRepositoryConsumer notificationsRepository,
            ICommandFactory commandFactory, INavigationStack navigationStack,
            IRemoteAssetsHandler remoteAssetsHandler) : base(uiFactory, overlayFactory)
        {
            _notificationsRepository = notificationsRepository;
            _commandFactory = commandFactory;
            _navigationStack = navigationStack;
            _remoteAssetsHandler = remoteAssetsHandler;
        }

        public override bool HasFastInitialization { get; } = true;

        private bool IsNavigationStackEmpty
        {
            // The top of the stack being an IIgnoredCancellable also counts as empty. The ||
            // short-circuits, so Last() is never called on an empty stack.
            get { return _navigationStack.IsEmpty || _navigationStack.Last() is IIgnoredCancellable; }
        }

        public ICommandFactory CommandFactory
        {
            get { return _commandFactory; }
        }

        protected override void OnInitialize()
        {
        }

        protected override void OnStart()
        {
            // Subscribing before the first check means notifications added afterwards also trigger
            // a check, while the check below picks up any that were already queued.
            _notificationsRepository.NewNotificationAdded += OnNewNotificationAdded;
            _navigationStack.Updated += OnNavigationStackUpdated;
            CheckNextNotification();
        }

        protected override void OnStop()
        {
            _notificationsRepository.NewNotificationAdded -= OnNewNotificationAdded;
            _navigationStack.Updated -= OnNavigationStackUpdated;
            // Pending demands are cancelled once the controller stops, because nothing will show
            // them after that.
            _notificationsRepository.CancelAll();
        }

        protected override void OnDispose()
        {
        }

        private void OnNewNotificationAdded()
        {
            CheckNextNotification();
        }

        private void OnNavigationStackUpdated()
        {
            CheckNextNotification();
        }

        /// <summary>
        /// When the controller is dead or the stack is not "empty", the slot is released here and
        /// the method exits. Otherwise a demand is taken from the repository. The slot is released
        /// here when there is no demand, or by HandleNextNotification after the demand has been
        /// handled.
        /// </summary>
        private async void CheckNextNotification()
        {
            await _semaphore.WaitAsync();
            if (!IsControllerAlive || !IsNavigationStackEmpty)
            {
                _semaphore.Release();
                return;
            }

            var notificationDemand = _notificationsRepository.GetNotification();
            if (notificationDemand != InGameNotificationDemand.Empty)
            {
                await HandleNextNotification(notificationDemand);
            }
            else
            {
                _semaphore.Release();
            }
        }

        private async Task HandleNextNotification(InGameNotificationDemand notificationDemand)
        {
            // This value is what the demand receives when no view was created or when showing
            // failed or was cancelled.
            InGameNotificationResult result = InGameNotificationResult.Nothing;

            try
            {
                var notificationView = await CreateNotificationView(notificationDemand);
                if (notificationView != null)
                {
                    result = await ShowNotification(notificationView);
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception e)
            {
                Log.Error(string.Format("Failed to show notification: {0}", e));
            }

            // The demand always gets a result. The slot is then freed and the queue checked again,
            // so waiting notifications follow one another without needing a new event.
            notificationDemand.SetResult(result);
            _semaphore.Release();
            CheckNextNotification();
        }

        private async Task<IInGameNotificationView> CreateNotificationView(InGameNotificationDemand notificationDemand)
        {
            // Notifications without an AssetTag skip the asset wait and count as loaded.
            bool isAssetsLoaded = true;
            if (!string.IsNullOrEmpty(notificationDemand.Model.AssetTag))
            {
                // The wait is tied to StopToken, so stopping the controller ends it.
                isAssetsLoaded = await _remoteAssetsHandler.WaitWithCancellation(notificationDemand.Model.AssetTag,
                    StopToken);
            }

            // An asset failure and a dead controller are both logged the same way and yield no
            // view.
            if (!isAssetsLoaded || !IsControllerAlive)
            {
                Log.Error(
                    string.Format("Failed to show assets with tag: {0} for notification type :{1}",
                        notificationDemand.Model.AssetTag,
                        notificationDemand.Model.Type));
                return null;
            }

            return await notificationDemand.Model.ViewFactory(UIFactory, StopToken);
        }

        private async Task<InGameNotificationResult> ShowNotification(IInGameNotificationView inGameNotificationView)
        {
            // The node must be on the canvas before Show is awaited.
            Canvas.AddChild(inGameNotificationView.Node);

            var resultTask = inGameNotificationView.Show();
            var result = await resultTask;

            // While the controller is alive, the node is only detached from the canvas. If the
            // controller died during Show, the node is disposed instead.
            if (IsControllerAlive)
            {
                Canvas.RemoveChild(inGameNotificationView.Node, ComponentRemoveMode.Detach);
            }
            else
            {
                inGameNotificationView.Node.DisposeIfNotNull();
            }

            return result;
        }
    }
}
