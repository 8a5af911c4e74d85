/*
 * Shows the gift-after-purchase tutorial popup while its stored state is NotShown and the settings
 * say the player's level is high enough. OnStart runs the whole flow in order. It reads the
 * tutorial state from the API, downloads the remote tutorial assets and waits a short delay on the
 * view's frame pulse. It then creates and fades in the popup and records the state as Shown once
 * the popup completes. After each await it checks IsControllerAlive and goes no further if the
 * controller is gone.
 */
using JetBrains.Annotations;
using Core;
using Core.UI;
using Evtero.Scene.V3;
using Core.Utils;
using Evtero;
using Evtero.Ext;
using Evtero.Components;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ViewContext;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using SYDENOR.Common.Utils;
using BRITEVEX.CommonViews;
using BRITEVEX.Shared.API.GiftAfterPurchaseTutorial;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.Shared.Settings;
using BRITEVEX.AutofacExtensions.Controllers;

#pragma warning disable 4014

namespace BRITEVEX.Shared.Payments.Controller
{
    using UIFactory = SYDENOR.Common.View.UIFactory;
    [UsedImplicitly]
    public class PaymentPageGiftAfterPurchaseControllerSm : SYDENOR.Common.Controllers.Infra.UIControllerBase, ICommandFactoryAware
    {
        public PaymentPageGiftAfterPurchaseControllerSm(UIFactory uiFactory,
            IOverlayFactory overlayFactory,
            GiftAfterPurchaseTutorialApi tutorialApi,
            IExecutionStrategies executionStrategies,
            ICommandFactory commandFactory,
            IRemoteAssetsHandler assetsHandler,
            GiftAfterPurchaseSettings giftAfterPurchaseSettings) : base(uiFactory, overlayFactory)
        {
            _tutorialApi = tutorialApi;
            _executionStrategies = executionStrategies;
            CommandFactory = commandFactory;
            _assetsHandler = assetsHandler;
            _giftAfterPurchaseSettings = giftAfterPurchaseSettings;
        }

        public override bool HasFastInitialization => true;

        protected override void OnInitialize()
        {
        }

        protected override void OnDispose()
        {
        }

        protected override async void OnStart()
        {
            if (_giftAfterPurchaseSettings.IsLevelHightEnoughtForTutorial)
            {
                // An AppException while reading the state is swallowed and treated as NotShown, so
                // a failing call still lets the tutorial go ahead.
                GiftAfterPurchaseTutorialState state = await Exec.AsyncBlock(() => _tutorialApi.GetTutorialState())
                .With(func => _executionStrategies.IgnoreException<AppException, GiftAfterPurchaseTutorialState>(func, GiftAfterPurchaseTutorialState.NotShown))
                .Build();

                if (IsControllerAlive && state == GiftAfterPurchaseTutorialState.NotShown)
                {
                    // The asset download is passed StopToken; a false result skips the popup
                    // entirely.
                    bool wasRequested = await _assetsHandler.RequestAndWait("gift_after_purchase_tutorial", StopToken);
                    if (IsControllerAlive && wasRequested)
                    {
                        // TutorialDelay is waited through GameTimer on the view's frame pulse.
                        await GameTimer.Wait(TutorialDelay, ViewContext.View.GetFramePulse());

                        if (!IsControllerAlive)
                        {
                            return;
                        }
                        // The popup is built through TaskUtils.Run and awaited before it is shown.
                        var popup = await TaskUtils.Run( () => UIFactory.CreateAndInitialize<GiftAfterPurchaseTutorialPopup>());

                        // The fade is set to duration 500, FadeTo 1 and coefficient 0.92, on top
                        // of the default showing behaviour.
                        var popupShown = await this.ShowPopup(popup, ViewContext, ShowingBehaviorHelper.ConfigureFade(ShowingBehaviors<AbstractNode>.DefaultShowingBehavior, key =>
                        {
                            key.Duration = 500;
                            key.FadeTo = 1;
                            key.FadeCoefficient = 0.92f;
                        }));
                        
                        // The state is saved as Shown only when the showing task has completed; an
                        // AppException from that update is ignored and the method ends.
                        if (popupShown.IsCompleted)
                        {
                            await Exec.AsyncBlock(() => _tutorialApi.UpdateTutorialState(GiftAfterPurchaseTutorialState.Shown))
                            .With(func => _executionStrategies.IgnoreException<AppException>(func))
                            .Build();
                        }
                    }
                }
            }
        }

        protected override void OnStop()
        {
        }

        /// <summary>
        /// Exposed for ICommandFactoryAware; this class itself never calls it.
        /// </summary>
        public ICommandFactory CommandFactory { get; }

        private const int TutorialDelay = 500;
        private readonly GiftAfterPurchaseTutorialApi _tutorialApi;
        private readonly IExecutionStrategies _executionStrategies;
        private readonly IRemoteAssetsHandler _assetsHandler;
        private readonly GiftAfterPurchaseSettings _giftAfterPurchaseSettings;
    }
}
