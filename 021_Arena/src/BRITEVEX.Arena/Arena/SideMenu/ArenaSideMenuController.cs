/*
 * Runs the side menu across the controller lifecycle. OnStart builds the view, a fade container on
 * the same game and a presenter, and adds both nodes to the canvas only when the presenter reports
 * itself valid. OnStop unsubscribes and deinitializes the presenter, then removes and disposes
 * both nodes. Menu item clicks from the presenter are forwarded to the feature icon event
 * aggregator.
 */
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.Arena.Arena.Features.Events;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.CommonViews.Items;

namespace BRITEVEX.Arena.Arena.SideMenu
{
    public class ArenaSideMenuController : ControllerBase
    {
        private readonly UIFactory _uiFactory;
        private readonly SideMenuPresenter.Factory _presenterFactory;
        private readonly FeatureIconEventAggregator _featureIconEventAggregator;

        private SideMenuView _view;
        private ContainerNode _fadeContainer;
        private SideMenuPresenter _presenter;
        private TouchHook _touchHook;

        public ArenaSideMenuController(UIFactory uiFactory, SideMenuPresenter.Factory presenterFactory,
            FeatureIconEventAggregator featureIconEventAggregator)
        {
            _uiFactory = uiFactory;
            _presenterFactory = presenterFactory;
            _featureIconEventAggregator = featureIconEventAggregator;
        }

        /// <summary>
        /// The hook can arrive before or after OnStart: it is stored for the next presenter and
        /// also handed to one that is already running.
        /// </summary>
        public void SetTouchHook(TouchHook touchHook)
        {
            _touchHook = touchHook;
            _presenter?.SetTouchHook(touchHook);
        }

        protected override void OnInitialize()
        {
        }

        protected override void OnStart()
        {
            _view = _uiFactory.CreateAndInitialize<SideMenuView>();
            _fadeContainer = new ContainerNode(_view.Game);
            // The presenter receives whatever hook was set so far, which may be null if
            // SetTouchHook has not been called yet.
            var presenter = _presenterFactory(_view, _fadeContainer, _touchHook);
            // An invalid presenter leaves the view, the fade container and _presenter null, so
            // OnStop skips both blocks and nothing is added to the canvas.
            if (!presenter.IsValid())
            {
                _view.Dispose();
                _view = null;
                _fadeContainer.Dispose();
                _fadeContainer = null;
                return;
            }

            _presenter = presenter;
            _presenter.MenuItemClicked += OnMenuItemClicked;
            _presenter.Initialize();

            // The fade container is added before the view, so the view follows it in the canvas's
            // child order.
            Canvas.AddChild(_fadeContainer);
            Canvas.AddChild(_view);
        }

        protected override void OnStop()
        {
            // The handler is removed before Deinitialize so a click raised during teardown no
            // longer reaches the aggregator.
            if (_presenter != null)
            {
                _presenter.MenuItemClicked -= OnMenuItemClicked;
                _presenter.Deinitialize();
                _presenter = null;
            }

            // _view and _fadeContainer are set and cleared together, so checking _view alone
            // covers both.
            if (_view != null)
            {
                Canvas.RemoveChild(_view);
                Canvas.RemoveChild(_fadeContainer);
                _view.Dispose();
                _fadeContainer.Dispose();
                _view = null;
                _fadeContainer = null;
            }
        }

        protected override void OnDispose()
        {
        }

        private void OnMenuItemClicked(FeatureIcon feature)
        {
            _featureIconEventAggregator.FeatureIconClicked.Raise(feature);
        }
    }
}
