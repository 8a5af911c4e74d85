/*
 * Parent controller for the top-panel tooltips. It creates one FaceliftTopPanelTooltips view and
 * two child controllers, piggy and XP, that both draw on that single view. It keeps its own list
 * of the children so it can forward the view context, the sharing flag and hide requests to each
 * of them. The view is created in OnInitialize, added to the canvas on start, removed on stop and
 * disposed only on dispose.
 */
using System.Collections.Generic;
using Evtero.Ext;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Shared.Settings;

namespace BRITEVEX.Arena.Panels.Tooltips
{
    public class TopPanelTooltipsController : ControllerBase
    {
        private readonly IControllerFactory _controllerFactory;
        private readonly UIFactory _uiFactory;
        private readonly PromotionSharingSettings _promotionSharingSettings;
        private FaceliftTopPanelTooltips _tooltipsView;

        /// <summary>
        /// Holds the same child controllers registered through AddController, so calls can be
        /// forwarded to them directly.
        /// </summary>
        private readonly List<TopPanelTooltipsControllerBase> _tooltipControllers = new List<TopPanelTooltipsControllerBase>(3);

        public TopPanelTooltipsController(IControllerFactory controllerFactory, UIFactory uiFactory, PromotionSharingSettings promotionSharingSettings)
        {
            _controllerFactory = controllerFactory;
            _uiFactory = uiFactory;
            _promotionSharingSettings = promotionSharingSettings;
        }

        /// <summary>
        /// Passes a new view context on to every child, because the children run share commands
        /// with their own ViewContext.
        /// </summary>
        protected override void OnViewContextChanged(SYDENOR.Common.UI.IViewContext viewContext)
        {
            foreach (var controller in _tooltipControllers)
            {
                controller.SetViewContext(viewContext);
            }
        }

        protected override void OnInitialize()
        {
            // The view must exist before the children are built, because CreateEx passes it into
            // their constructors as the shared tooltips view.
            _tooltipsView = _uiFactory.CreateAndInitialize<FaceliftTopPanelTooltips>();

            var piggyController = _controllerFactory.CreateEx<TopPanelPiggyTooltipsController>(_tooltipsView).Build();
            _tooltipControllers.Add(piggyController);
            AddController(piggyController);

            var multiplyXpController = _controllerFactory.CreateEx<TopPanelXpIndicationTooltipsController>(_tooltipsView).Build();
            _tooltipControllers.Add(multiplyXpController);
            AddController(multiplyXpController);
        }

        protected override void OnStart()
        {
            Canvas.AddChild(_tooltipsView);

            // The sharing setting is read again on every start, so a change only reaches the
            // children at their next start.
            var shareEnabled = _promotionSharingSettings.SharingEnabled();
            foreach (var controller in _tooltipControllers)
            {
                controller.SharingEnabled = shareEnabled;
            }
        }

        protected override void OnStop()
        {
            // Closes every child's tooltips before the view leaves the canvas, so nothing is still
            // open when the view is added again on the next start.
            HideTooltips();
            Canvas.RemoveChild(_tooltipsView);
        }

        protected override void OnDispose()
        {
            _tooltipsView.DisposeIfNotNull();
        }


        /// <summary>
        /// Works only after OnInitialize has created the view; before that, _tooltipsView is null.
        /// </summary>
        public void SetTouchHook(BRITEVEX.CommonViews.Items.TouchHook touchHook)
        {
            _tooltipsView.SetTouchHook(touchHook);
        }

        public void HideTooltips()
        {
            foreach (var controller in _tooltipControllers)
            {
                controller.HideTooltips();
            }
        }
    }
}
