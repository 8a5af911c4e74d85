/*
 * Builds the bottom panel view and drives it through the controller lifecycle. OnInitialize
 * creates the panel, registers it in PropertyHolder as the promotions and promotion-sharing views,
 * and builds two BottomSideController instances that share it, one on the left and one on the
 * right. OnStart puts the panel on the canvas, initializes the SlotoClub background presenter and
 * attaches both side controllers; OnStop takes the panel off the canvas again. When the panel's
 * placeholder changes state, the change becomes a local fade event plus a diving
 * BottomPanelPlaceHolderStateEvent.
 */
using Autofac;
using Core.Controllers.Infra.Events;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.Arena.Arena.Events;
using BRITEVEX.Arena.Panels.Bottom;
using BRITEVEX.Arena.Panels.Bottom.Scoreboard;
using BRITEVEX.Arena.Panels.Bottom.SlotoClub;
using BRITEVEX.Arena.Panels.Promotion;
using BRITEVEX.Arena.Panels.Promotion.Bottom;
using BRITEVEX.Arena.Panels.UI;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.CommonViews.Items;
using SM.Segmentation.API;
using SM.StaticAssetsLoadingSettings;
using System;

namespace BRITEVEX.Arena.Panels {
    public class FaceliftBottomPanelController : ControllerBase {
        private readonly UIFactory _uiFactory;
        private readonly IControllerFactory _controllerFactory;
        private readonly IFeatureProvider _featureProvider;
        private readonly IInnerCircleAvailableSettings _innerCircleAvailableSettings;
        private readonly SlotoClubBottomPanelBackgroundPresenter.Factory _slotoClubBackgroundPresenterFactory;

        private FaceliftBottomPanel _panel;
        private SlotoClubBottomPanelBackgroundPresenter _slotoClubBackgroundPresenter;
        private BottomSideController _leftSideController;
        private BottomSideController _rightSideController;

        private bool InnerCircleEnabled => _innerCircleAvailableSettings.IsAvailable;

        public FaceliftBottomPanelController(UIFactory uiFactory, IControllerFactory controllerFactory, IFeatureProvider featureProvider,
            IInnerCircleAvailableSettings innerCircleAvailableSettings, SlotoClubBottomPanelBackgroundPresenter.Factory slotoClubBackgroundPresenterFactory) {
            _uiFactory = uiFactory;
            _controllerFactory = controllerFactory;
            _featureProvider = featureProvider;
            _innerCircleAvailableSettings = innerCircleAvailableSettings;
            _slotoClubBackgroundPresenterFactory = slotoClubBackgroundPresenterFactory;
        }

        // INIT
        protected override void OnInitialize() {
            // The two branches differ only in the last argument to Create: 1 when the inner circle
            // settings report available, 0 otherwise. Every later step reads _panel, so it must be
            // created first.
            _panel = InnerCircleEnabled ? _uiFactory.Create<FaceliftBottomPanel, MultiSceneResourceAttribute>(true, 1) : _uiFactory.Create<FaceliftBottomPanel, MultiSceneResourceAttribute>(true, 0);

            // Removed again in OnDispose, so the panel's event no longer holds a delegate to this
            // controller.
            _panel.PlaceholderStateChanged += PanelOnPlaceholderStateChanged;

            // The same panel instance is registered under both interface types.
            PropertyHolder.Set<IBottomPanelPromotionsView>(_panel);
            PropertyHolder.Set<IBottomPanelPromotionSharingView>(_panel);

            InitThemedDecoration();

            // The presenter gets the panel now, but its Initialize call waits until OnStart.
            _slotoClubBackgroundPresenter = _slotoClubBackgroundPresenterFactory(_panel);

            // Both side controllers are built here with the same panel and differ only in
            // Position. They become children only in OnStart, through AddController.
            _leftSideController = _controllerFactory.CreateEx<BottomSideController, BottomSideController.Parameters>(
                new BottomSideController.Parameters(_panel, FaceliftBottomPanel.Position.Left)).Build();



            _rightSideController = _controllerFactory.CreateEx<BottomSideController, BottomSideController.Parameters>(
                new BottomSideController.Parameters(_panel, FaceliftBottomPanel.Position.Right)).Build();
        }

        private void InitThemedDecoration() {
            if (_featureProvider.IsSegmentIdEnabled(GameFeature.XmasThemed)) {
                _panel.ShowChristmasDecorations();
            }
        }

        /// <summary>
        /// The fade events are raised before the diving event is dispatched.
        /// </summary>
        private void PanelOnPlaceholderStateChanged(ScoreboardPlaceholderState previousState, ScoreboardPlaceholderState currentState) {
            DispatchPlaceholderState(currentState);
            DispatchDivingEvent(new BottomPanelPlaceHolderStateEvent(previousState, currentState));
        }

        /// <summary>
        /// Any state other than Shown or Hidden raises neither event.
        /// </summary>
        private void DispatchPlaceholderState(ScoreboardPlaceholderState currentState) {
            switch (currentState) {
                case ScoreboardPlaceholderState.Shown:
                    BottomFadeNeeded();
                    break;
                case ScoreboardPlaceholderState.Hidden:
                    BottomFadeNoLongerNeeded();
                    break;
            }
        }

        protected override void OnViewContextChanged(IViewContext viewContext) {
            _leftSideController.SetViewContext(viewContext);
            _rightSideController.SetViewContext(viewContext);
        }

        protected override void OnStart() {
            Canvas.AddChild(_panel);

            _slotoClubBackgroundPresenter.Initialize();

            AddController(_leftSideController);
            AddController(_rightSideController);
        }

        protected override void OnStop() {
            Canvas.RemoveChild(_panel);
        }

        /// <summary>
        /// The null check covers disposal when OnInitialize never assigned _panel.
        /// </summary>
        protected override void OnDispose() {
            if (_panel != null) {
                _panel.PlaceholderStateChanged -= PanelOnPlaceholderStateChanged;
                _panel.Dispose();
            }
        }

        /// <summary>
        /// The panel collapses only when the placeholder is Shown. Every event, collapsed or not,
        /// still goes on to base handling.
        /// </summary>
        protected override bool HandleEvent(IEvent e) {
            if (e is CloseBottomPanelPlaceholderEvent && _panel.BottomPlaceholderState == ScoreboardPlaceholderState.Shown) {
                _panel.Collapse();
            }

            return base.HandleEvent(e);
        }

        /// <summary>
        /// The empty default handlers let DispatchPlaceholderState invoke these events without a
        /// null check when nobody has subscribed.
        /// </summary>
        public event Action BottomFadeNeeded = () => { };

        public event Action BottomFadeNoLongerNeeded = () => { };

        /// <summary>
        /// Hands out the panel itself through the friend scoreboard interface.
        /// </summary>
        public IFriendScoreboardView FriendScoreboardView => _panel;

        public void SetTouchHook(TouchHook touchHook) => _panel.SetTouchHook(touchHook);
    }
}
