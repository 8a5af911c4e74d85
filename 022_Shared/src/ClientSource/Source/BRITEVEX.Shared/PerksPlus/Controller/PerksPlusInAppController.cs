/*
 * Shows or hides a Perks Plus indication on a view when the controller starts. The choice depends
 * on a segment feature check and a promotion check. While shown, a click on the view pulls in-app
 * user messages for the configured trigger in a child view context. The click handler is detached
 * during that pull and reattached only if the controller is still alive. It is also detached on
 * stop.
 */
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.InApp.API.Interfaces;
using BRITEVEX.InApp.API.Model;
using SM.Segmentation.API;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.PerksPlus.View;
using System;
using BRITEVEX.Promotions.Model;

namespace BRITEVEX.Shared.PerksPlus.Controller
{
    using UIFactory = SYDENOR.Common.View.UIFactory;
    public class PerksPlusInAppController : SYDENOR.Common.Controllers.Infra.UIControllerWithResultBase<double>, ICommandFactoryAware
    {
        private readonly IPerksPlusView _view;
        private readonly GameSession _gameSession;
        private readonly ICommandFactory _commandFactory;
        private readonly IFeatureProvider _featureProvider;
        private readonly InAppEventType _inAppEventType;
        private readonly GamePromotion _gamePromotion;
            
        private readonly GameFeature _gameFeature;
        private readonly string _promotionIndications;

        /// <summary>
        /// All feature, promotion and trigger settings come from Parameters; the injected services
        /// supply session, commands and feature checks.
        /// </summary>
        public PerksPlusInAppController(
            Parameters parameters,
            UIFactory uiFactory,
            IOverlayFactory overlayFactory,
            GameSession gameSession,
            ICommandFactory commandFactory,
            IFeatureProvider featureProvider
        )
            : base(
                uiFactory,
                overlayFactory
            )
        {
            _view = parameters.PerksPlusView;
            _gameSession = gameSession;
            _commandFactory = commandFactory;
            _featureProvider = featureProvider;
            _inAppEventType = parameters.InAppEventType;
            _gamePromotion = parameters.GamePromotion;
            _promotionIndications = parameters.PromotionIndications;
            _gameFeature = parameters.GameFeature;
        }

        public override bool HasFastInitialization { get { return true; } }
        public ICommandFactory CommandFactory { get { return _commandFactory; } }

        protected override void OnInitialize()
        {
            
        }

        protected override void OnStart()
        {
            TogglePerksPlusBanner();
        }

        /// <summary>
        /// Both the segment feature and the promotion with its indications must be enabled. If
        /// either fails, the click handler is detached before the indication is hidden.
        /// </summary>
        private void TogglePerksPlusBanner()
        {
            if (_featureProvider.IsSegmentIdEnabled(_gameFeature) 
                && _gameSession.Promotions.IsEnabled(_gamePromotion, _promotionIndications))
            {
                _view.ShowPerksPlusIndication();
                _view.PerksPlusButtonClicked += ShowPerksPlusInApps;
            }
            else
            {
                _view.PerksPlusButtonClicked -= ShowPerksPlusInApps;
                _view.HidePerksPlusIndication();
            }
        }

        /// <summary>
        /// The handler is removed first, so further clicks do nothing while the pull command runs.
        /// This keeps a second pull from starting before the first finishes.
        /// </summary>
        private async void ShowPerksPlusInApps()
        {
            _view.PerksPlusButtonClicked -= ShowPerksPlusInApps;
            // The null second argument is passed as is. The settings give the opened messages a
            // child of this controller's view context.
            await _commandFactory.Get<IPullUserMessagesForSpecifiedTriggerCommand>().Execute(_inAppEventType, null, new InAppModelSettings { CustomViewContext = ViewContext.CreateChild() });
            // After the await the controller may have been stopped or disposed; reattaching only
            // while alive keeps a dead controller from handling clicks.
            if (IsControllerAlive)
            {
                _view.PerksPlusButtonClicked += ShowPerksPlusInApps;
            }
        }

        /// <summary>
        /// Detaching here pairs with the attach in OnStart and the reattach after a pull, so a
        /// stopped controller no longer reacts to the button.
        /// </summary>
        protected override void OnStop()
        {
            _view.PerksPlusButtonClicked -= ShowPerksPlusInApps;
        }

        protected override void OnDispose()
        {
        }

        /// <summary>
        /// Holds the per-instance view and trigger, feature and promotion settings passed to the
        /// constructor, all fixed once built.
        /// </summary>
        public class Parameters
        {
            public readonly IPerksPlusView PerksPlusView;
            public readonly InAppEventType InAppEventType;
            public readonly GameFeature GameFeature;
            public readonly GamePromotion GamePromotion;
            public readonly string PromotionIndications;

            public Parameters(IPerksPlusView perksPlusView, InAppEventType inAppEventType, GameFeature gameFeature, GamePromotion gamePromotion, string promotionIndications)
            {
                PerksPlusView = perksPlusView;
                InAppEventType = inAppEventType;
                GameFeature = gameFeature;
                GamePromotion = gamePromotion;
                PromotionIndications = promotionIndications;
            }
        }
    }
}
