/*
 * Builds and maintains one side of the bottom panel, which has up to three icon slots. On start it
 * reads the side's icon settings and groups them by slot position 1 to 3, ordered by Priority. For
 * each slot it creates a BottomPanelIconsController and a layout container at index position − 1.
 * Events bubbled up from those children place icon views in the containers or remove them, and the
 * panel side is rebuilt from only the containers that have content. Stopping clears the side and
 * disposes the containers.
 */
using System.Linq;
using Autofac;
using Core.Controllers.Infra.Events;
using Evtero.Ext;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.Arena.Panels.Bottom.Events;
using BRITEVEX.Arena.Panels.Bottom.Factories;
using BRITEVEX.Arena.Panels.Bottom.Icons;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;

namespace BRITEVEX.Arena.Panels.Bottom
{
    public class BottomSideController : ControllerBase
    {
        /// <summary>
        /// Slot count per side; it is also the offset added to right-side slot numbers in
        /// GetIconGlobalPosition.
        /// </summary>
        public const int MaxElementInSide = 3;

        public class Parameters
        {
            public readonly FaceliftBottomPanel Panel;
            public readonly FaceliftBottomPanel.Position Position;

            public Parameters(FaceliftBottomPanel panel, FaceliftBottomPanel.Position position)
            {
                Panel = panel;
                Position = position;
            }
        }

        private readonly FaceliftBottomPanel _panel;
        private readonly FaceliftBottomPanel.Position _side;
        private readonly IUiSettingsProvider _uiSettingsProvider;
        private readonly IControllerFactory _controllerFactory;
        private readonly UIFactory _uiFactory;

        private readonly System.Collections.Generic.List<BottomPanelIconsController> _iconsControllers = 
            new System.Collections.Generic.List<BottomPanelIconsController>();
        /// <summary>
        /// Index i holds the container for slot i + 1, filled in step with _iconsControllers in
        /// OnStart.
        /// </summary>
        private readonly System.Collections.Generic.List<BottomPanelIconLayoutContainer> _containers = 
            new System.Collections.Generic.List<BottomPanelIconLayoutContainer>(MaxElementInSide);

        public BottomSideController(Parameters parameters,
            IUiSettingsProvider uiSettingsProvider,
            IControllerFactory controllerFactory,
            UIFactory uiFactory)
        {
            _panel = parameters.Panel;
            _side = parameters.Position;
            _uiSettingsProvider = uiSettingsProvider;
            _controllerFactory = controllerFactory;
            _uiFactory = uiFactory;
        }

        public override bool HasFastInitialization => true;

        protected override void OnInitialize()
        {
        }

        protected override void OnStart()
        {
            var placeholderSettings = _uiSettingsProvider.GetBottomSettingForPosition(_side);
            // With no settings for this side, no slot controllers or containers are created.
            if (placeholderSettings == null)
                return;
            {
                for (var i = 1; i <= MaxElementInSide; i++)
                {
                    // Each slot gets only the icons whose Position equals i, lowest Priority
                    // first; a slot with no matching icons still gets a controller and a
                    // container.
                    var parameters = new BottomPanelIconsController.Parameters(
                        placeholderSettings.Icons
                            .Where(item => item.Position == i)
                            .OrderBy(item => item.Priority)
                            .ToArray(), i, GetIconGlobalPosition(i));

                    var controller = _controllerFactory.CreateEx<BottomPanelIconsController, BottomPanelIconsController.Parameters>(parameters)
                        .WithContext(ViewContext)
                        .Build();

                    _iconsControllers.Add(controller);

                    // Adding one container per loop pass keeps the container for this slot at
                    // _containers[i - 1], which the event handlers index by position.
                    CreateContainerForFeature();
                    AddController(controller);
                }
            }
        }

        private void CreateContainerForFeature()
        {
            var container = _uiFactory.CreateAndInitialize<BottomPanelIconLayoutContainer>();
            _containers.Add(container);
        }

        protected override bool HandleEvent(IEvent e)
        {
            // Containers are addressed by the slot position carried in the event, 1 to 3.
            if (e is BottomIconAvailableEvent availableEvent)
            {
                SetIconToPanel(availableEvent.IconView, availableEvent.Position);
            }
            else if (e is BottomIconNotAvailableEvent notAvailableEvent)
            {
                // This only empties the container and does not rebuild the layout, so the slot
                // keeps its place.
                ClearPanelIconPosition(notAvailableEvent.Position);
            }
            else if (e is NoActiveIconsInPositionEvent noIconsEvent)
            {
                ClearPanelIconPosition(noIconsEvent.Position);
                // A slot with no candidates left is cleared and the layout rebuilt, which drops
                // the slot from the panel.
                RebuildBottomPanel();
            }
            else
            {
                return base.HandleEvent(e);
            }
            return true;
        }

        /// <summary>
        /// Replaces the side's elements with the non-empty containers in slot order, so empty slots
        /// leave no gap.
        /// </summary>
        private void RebuildBottomPanel()
        {
            _panel.ClearPanel(_side);
            _panel.SetElements(_containers.Where(c => c.HasContent).ToList(), _side);
        }

        private void SetIconToPanel(Evtero.Scene.V3.AbstractNode iconView, int position)
        {
            var container = _containers[position - 1];

            // The layout only changes when an empty container gains content; otherwise the view is
            // swapped in place.
            if (!container.HasContent)
            {
                container.SetContent(iconView);
                RebuildBottomPanel();
            }
            else
            {
                container.SetContent(iconView);
            }
        }

        private void ClearPanelIconPosition(int position)
        {
            _containers[position - 1].RemoveContent();
        }

        protected override void OnViewContextChanged(IViewContext viewContext)
        {
            foreach (var controller in _iconsControllers)
            {
                controller.SetViewContext(viewContext);
            }
        }

        protected override void OnStop()
        {
            // The side is cleared from the panel first, then each container is emptied and
            // disposed.
            _panel.ClearPanel(_side);

            foreach (var container in _containers)
            {
                container.RemoveContent();
                container.DisposeIfNotNull();
            }
        }

        protected override void OnDispose()
        {
        }

        /// <summary>
        /// Left positions stay 1 to 3; right positions shift by MaxElementInSide, so right slot 2
        /// becomes 5.
        /// </summary>
        private int GetIconGlobalPosition(int sidePosition)
        {
            var shiftFactor = _side == FaceliftBottomPanel.Position.Right ? MaxElementInSide : 0;
            return sidePosition + shiftFactor;
        }
    }
}
