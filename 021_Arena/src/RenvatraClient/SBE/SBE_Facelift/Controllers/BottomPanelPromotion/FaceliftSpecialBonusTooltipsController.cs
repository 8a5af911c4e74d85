/*
 * Parent controller for the bottom panel's special-bonus tooltips. Its constructor stores a fresh
 * BottomPanelPromotionsState in PropertyHolder. OnInitialize creates and adds a
 * BonusPromotionController and a BottomPanelPromotionSharingController, and later view context
 * changes are forwarded to both. OnStart records which promotion or feature is active, then
 * listens for the boosters view's BoostMe visual state change. Both that change and a
 * PromotionsUpdatedEvent call ShowTooltips, which delegates to the BonusPromotionController.
 */
using System.Linq;
using Autofac;
using Core.Controllers.Infra.Events;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using BRITEVEX.Arena.Arena.Arena;
using BRITEVEX.Arena.Panels.TopPanelParts.Events;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Promotions.Model;
using SM.Segmentation.API;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Arena.Panels.Promotion.Bottom
{
    public class FaceliftSpecialBonusTooltipsController : ControllerBase
    {
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger(nameof(FaceliftSpecialBonusTooltipsController));

        private readonly GameSession _gameSession;
        private readonly IControllerFactory _controllerFactory;
        private readonly IFeatureProvider _featureProvider;
        private BonusPromotionController _bonusPromotionController;
        private IBottomPanelPromotionsView _bottomPanelPromotionsView;

        private BottomPanelPromotionSharingController _bottomPanelPromotionSharingController;

        public FaceliftSpecialBonusTooltipsController(GameSession gameSession, IControllerFactory controllerFactory, IFeatureProvider featureProvider)
        {
            _gameSession = gameSession;
            _controllerFactory = controllerFactory;
            _featureProvider = featureProvider;
            // The state goes through the logging setter, so it sits in PropertyHolder from
            // construction on and can be read back by type.
            PromotionState = new BottomPanelPromotionsState();
        }

        public ArenaNavigationSource NavigatedFrom
        {
            get { return PropertyHolder.Get<ArenaNavigationSource>(); }
            // Logs the source and stores it in PropertyHolder, from which the getter reads it back
            // by type.
            set
            {
                Log.Info(LogCategory.Application | LogCategory.Feature, $"Navigated from {value}");
                PropertyHolder.Set(value);
            }
        }

        private BottomPanelPromotionsState PromotionState
        {
            get
            {
                return PropertyHolder.Get<BottomPanelPromotionsState>();
            }
            set
            {
                Log.Info(LogCategory.Application | LogCategory.Feature, $"Bottom PromoBonus state is {value.PromoBonus}, PromoBonusFeature is {value.PromoBonusFeature}");
                PropertyHolder.Set(value);
            }
        }

        /// <summary>
        /// Requires OnInitialize to have run first, because _bonusPromotionController stays null
        /// until then.
        /// </summary>
        public void ShowTooltips()
        {
            _bonusPromotionController.ShowTooltips();
        }

        public override bool HasFastInitialization => true;

        protected override void OnInitialize()
        {
            Log.Debug(LogCategory.Application | LogCategory.Init, "BonusPromotionController init");
            // Children are built through the factory and attached with AddController; the fields
            // keep references so view context and tooltip calls can reach them directly.
            _bonusPromotionController = _controllerFactory.CreateEx<BonusPromotionController>().Build();
            AddController(_bonusPromotionController);
            Log.Debug(LogCategory.Application | LogCategory.Init, "BonusPromotionController addded");

            Log.Debug(LogCategory.Application | LogCategory.Init, $"{nameof(BottomPanelPromotionSharingController)} init");
            _bottomPanelPromotionSharingController = _controllerFactory.CreateEx<BottomPanelPromotionSharingController>().Build();
            AddController(_bottomPanelPromotionSharingController);
            Log.Debug(LogCategory.Application | LogCategory.Init, $"{nameof(BottomPanelPromotionSharingController)} added");
        }

        protected override void OnViewContextChanged(SYDENOR.Common.UI.IViewContext viewContext)
        {
            // Forwards the new context to both children, which likewise needs OnInitialize to have
            // created them.
            _bonusPromotionController.SetViewContext(viewContext);
            _bottomPanelPromotionSharingController.SetViewContext(viewContext);
        }

        protected override void OnStart()
        {
            // The view is read once at start and cached, so OnStop unsubscribes through the same
            // cached view it subscribed through.
            _bottomPanelPromotionsView = PropertyHolder.Get<IBottomPanelPromotionsView>();
            SetupSpecialBonus();
            _bottomPanelPromotionsView.BoostersPromotionView.BoostMeVisualStateChanged += BonusControllerOnBoostMeVisualStateChanged;
        }

        protected override void OnStop()
        {
            _bottomPanelPromotionsView.BoostersPromotionView.BoostMeVisualStateChanged -= BonusControllerOnBoostMeVisualStateChanged;
        }

        protected override void OnDispose()
        {
        }

        /// <summary>
        /// Checks Turbo, Bonus and Drink in that fixed order and stops at the first enabled one;
        /// for example, with Bonus and Drink enabled but not Turbo, PromoBonus becomes Bonus. The
        /// PromoBooster segment is checked only when none of the three is enabled, and it sets
        /// PromoBonusFeature instead. If that segment is off too, the state is left unchanged.
        /// </summary>
        private void SetupSpecialBonus()
        {
            if (_gameSession.Promotions.IsEnabled(GamePromotion.Turbo))
            {
                PromotionState.PromoBonus = GamePromotion.Turbo;
                return;
            }

            if (_gameSession.Promotions.IsEnabled(GamePromotion.Bonus))
            {
                PromotionState.PromoBonus = GamePromotion.Bonus;
                return;
            }

            if(_gameSession.Promotions.IsEnabled(GamePromotion.Drink))
            {
                PromotionState.PromoBonus = GamePromotion.Drink;
                return;
            }

            // Если нет ни одной из акций - проверяем промо боостер
            if (_featureProvider.IsSegmentIdEnabled(GameFeature.PromoBooster))
            {
                PromotionState.PromoBonusFeature = GameFeature.PromoBooster;
                return;
            }
        }

        protected override bool HandleEvent(IEvent e)
        {
            // A promotions update refreshes the tooltips and returns false without calling the
            // base handler; every other event goes to the base.
            if (e is PromotionsUpdatedEvent)
            {
                ShowTooltips();
                return false;
            }

            return base.HandleEvent(e);
        }

        private void BonusControllerOnBoostMeVisualStateChanged()
        {
            ShowTooltips();
        }
    }
}
