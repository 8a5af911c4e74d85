/*
 * Looks up tooltips by id for show, hide and state queries, and translates touch-solver clicks
 * into hides. Initialize must run first: it gives every tooltip and the touch solver the shared
 * context, then subscribes to the solver's click events. Dispose releases the tooltips, then the
 * subscriptions, then the solver.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Components.Tooltips.Contracts;
using BRITEVEX.Machines.Slots.Components.Tooltips.Types;

namespace BRITEVEX.Machines.Slots.Components.Tooltips.Implementations
{
    public class TooltipManager : ITooltipManager
    {
        private readonly ITooltipTouchSolver _tooltipTouchSolver;
        private readonly IEnumerable<ITooltip> _tooltips;

        public TooltipManager(ITooltipTouchSolver tooltipTouchSolver, IEnumerable<ITooltip> tooltips)
        {
            _tooltipTouchSolver = tooltipTouchSolver;
            _tooltips = tooltips;
        }

        public void Initialize(TooltipInitializeContext initializeContext)
        {
            InitializeTooltips(initializeContext);

            _tooltipTouchSolver.Initialize(initializeContext);
            _tooltipTouchSolver.AnywhereClicked += OnAnywhereClicked;
            _tooltipTouchSolver.TooltipClicked += OnTooltipClicked;
        }

        /// <summary>
        /// Show, Hide and GetState throw for an unknown id.
        /// </summary>
        public void Show(string id, ITooltipDto payload)
        {
            GetTooltipById(id).Show(payload);
        }

        public void Hide(string id)
        {
            GetTooltipById(id).Hide();
        }

        /// <summary>
        /// Hides every tooltip, whatever its close behaviour.
        /// </summary>
        public void HideAll()
        {
            foreach (var tooltip in _tooltips)
            {
                tooltip.Hide();
            }
        }

        public TooltipState GetState(string id)
        {
            return GetTooltipById(id).State;
        }

        public void Dispose()
        {
            foreach (var tooltip in _tooltips)
            {
                tooltip.Dispose();
            }

            _tooltipTouchSolver.AnywhereClicked -= OnAnywhereClicked;
            _tooltipTouchSolver.TooltipClicked -= OnTooltipClicked;
            _tooltipTouchSolver.Dispose();
        }

        private void OnAnywhereClicked()
        {
            // A click anywhere closes only tooltips configured with the Anywhere close behaviour.
            foreach (var tooltip in _tooltips)
            {
                if (tooltip.Configuration.CloseBehaviourType != TooltipCloseBehaviourType.Anywhere)
                {
                    continue;
                }

                tooltip.Hide();
            }
        }

        private void OnTooltipClicked(string id)
        {
            GetTooltipById(id).Hide();
        }

        private void InitializeTooltips(TooltipInitializeContext initializeContext)
        {
            foreach (var tooltip in _tooltips)
            {
                tooltip.Initialize(initializeContext);
            }
        }

        private ITooltip GetTooltipById(string id)
        {
            // Linear search; if ids repeat, the first tooltip with the id wins. An unknown id
            // throws InvalidOperationException.
            foreach (var tooltip in _tooltips)
            {
                if (tooltip.Id == id)
                {
                    return tooltip;
                }
            }

            throw new InvalidOperationException($"There is not tooltip with Id `{id}`");
        }
    }
}
