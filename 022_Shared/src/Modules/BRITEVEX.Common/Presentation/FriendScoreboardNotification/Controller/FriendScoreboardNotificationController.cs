/*
 * Owns the friend scoreboard notification scene and the two presenters that share it. Nothing is
 * created until the remote assets tagged "scoreboard_notification" become available. At that point
 * one scene is built, a FriendPassingNotificationController and a TopWinNotificationController are
 * created around that same instance and added as children, and the scene is attached to the canvas
 * through the game context. The notification provider is initialized on start and disposed on
 * stop, while the scene and the asset subscription are released on dispose.
 */
using System;
using Evtero;
using Evtero.Scene.V3.Extensions;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.FriendScoreboard.API.Contracts;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.Shared.FriendScoreboard.Notification.UI;
using SYDENOR.Common.ToastNotifications;

namespace BRITEVEX.Shared.FriendScoreboard.Notification.Controller
{
    public class FriendScoreboardNotificationController : ControllerBase
    {
        private readonly Game _game;
        private readonly UIFactory _uiFactory;
        private readonly IFriendScoreboardNotificationProvider _notificationProvider;
        private readonly ControllerFactory _controllerFactory;
        private readonly IRemoteAssetsTagHandler _assetsTagHandler;

        private FriendScoreboardNotificationScene _notificationScene;

        public FriendScoreboardNotificationController(
            Game game, UIFactory uiFactory,
            IFriendScoreboardNotificationProvider notificationProvider,
            ControllerFactory controllerFactory,
            IRemoteAssetsTagHandler assetsTagHandler)
        {
            _game = game;
            _uiFactory = uiFactory;
            _notificationProvider = notificationProvider;
            _controllerFactory = controllerFactory;
            _assetsTagHandler = assetsTagHandler;
        }

        public override bool HasFastInitialization => true;

        protected override void OnInitialize()
        {
            // The subscription is tied to DisposeToken so it is cancelled along with the
            // controller; OnDispose also unsubscribes explicitly.
            _assetsTagHandler
                .WithTag("scoreboard_notification")
                .SubscribeWithCancellation(OnAssetsBecameAvailable, DisposeToken);
        }

        private void OnAssetsBecameAvailable()
        {
            // Both child controllers receive this one instance, so they drive the same widgets and
            // the same animation activator.
            _notificationScene = _uiFactory.CreateAndInitialize<FriendScoreboardNotificationScene>();

            var friendPassingController = _controllerFactory.CreateEx<FriendPassingNotificationController, FriendScoreboardNotificationScene>(_notificationScene)
                                        .WithContext(ViewContext)
                                        .Build();
            AddController(friendPassingController);

            var topWinNotificationController = _controllerFactory.CreateEx<TopWinNotificationController, FriendScoreboardNotificationScene>(_notificationScene)
                                      .WithContext(ViewContext)
                                      .Build();
            AddController(topWinNotificationController);


            // Add to Scene  
            ContextMarshaller.MarshalAsync(_game, () => Canvas.AddChild(_notificationScene));

        }

        protected override async void OnStart()
        {
            // Initialization is awaited inside an async void override, so OnStart returns to its
            // caller before the provider has finished.
            await _notificationProvider.Initialize();
        }

        protected override void OnStop()
        {
            // Disposal happens on every stop, pairing with the Initialize call made on every
            // start.
            _notificationProvider.Dispose();
        }

        protected override void OnDispose()
        {
            // The scene exists only if the asset callback ran, so a controller disposed before the
            // assets arrived skips canvas removal and scene disposal.
            if (_notificationScene != null)
            {
                Canvas.RemoveChild(_notificationScene);
                _notificationScene.Dispose();
            }
            _assetsTagHandler.WithTag("scoreboard_notification")
                             .Unsubscribe(OnAssetsBecameAvailable);
        }
    }
}
