/*
 * Turns clicks on the "RootHolderV3" node into two events: one raised for every click and one
 * raised per tooltip whose bounds contain the point. Initialize installs a touch filter on that
 * node and Dispose removes it. Dispose uses the filter directly, so Initialize must run before
 * Dispose.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Events.Filters;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Components.Tooltips.Contracts;
using BRITEVEX.Machines.Slots.Components.Tooltips.Types;

namespace BRITEVEX.Machines.Slots.Components.Tooltips.Implementations {
    public class TooltipTouchSolver : ITooltipTouchSolver {
        /// <summary>
        /// Both events start with empty handlers, so they can be raised without any subscriber.
        /// </summary>
        public event Action AnywhereClicked = () => { };
        public event Action<string> TooltipClicked = tooltipId => { };

        private readonly IEnumerable<TooltipTouchInfo> _touchInfo;

        private ContainerNode _rootScene;
        private TooltipTouchEventFilter _touchEventFilter;

        public TooltipTouchSolver(IEnumerable<TooltipTouchInfo> touchInfo) {
            _touchInfo = touchInfo;
        }

        public void Initialize(TooltipInitializeContext initializeContext) {
            _rootScene = initializeContext.Canvas.BfSearch<ContainerNode>("RootHolderV3");
            
            _touchEventFilter = new TooltipTouchEventFilter();
            _touchEventFilter.OnClick += OnClick;
            _rootScene.EventFilters.Add(_touchEventFilter);
        }

        public void Dispose() {
            _touchEventFilter.OnClick -= OnClick;
            _rootScene?.EventFilters.Remove(_touchEventFilter);
        }

        private void OnClick(Point point) {
            AnywhereClicked();

            // Tooltips with empty bounds are skipped. When overlapping tooltips all contain the
            // point, each one raises TooltipClicked, in the enumeration order of the touch info.
            foreach (var info in _touchInfo) {
                if (info.Tooltip.Size.Equals(Rectangle.Empty)) continue;
                if (!info.Tooltip.Size.Contains(point)) continue;
                TooltipClicked(info.Tooltip.Id);
            }
        }
    }
}
