/*
 * Builds BottomPanelItem instances from the bottom-panel view blocks by passing their Enable,
 * Disable and, where the block has one, Show methods as callbacks. The last overload accepts
 * arbitrary callbacks for other controls.
 */
using System;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    public class BottomPanelItemFactory
    {
        internal BottomPanelItem Create(ILinesChangerButtonsBlock item)
        {
            return new BottomPanelItem(item.Enable, item.Disable, item.Show);
        }

        internal BottomPanelItem Create(IBetChangerButtonsBlock item)
        {
            return new BottomPanelItem(item.Enable, item.Disable, item.Show);
        }

        internal BottomPanelItem Create(IMultiplierChangerButtonsBlock item)
        {
            return new BottomPanelItem(item.Enable, item.Disable, item.Show);
        }

        internal BottomPanelItem Create(IPaytableButton item)
        {
            // Paytable, max bet and autospin items get no show callback, so Show on them only
            // re-applies the recorded state.
            return new BottomPanelItem(item.Enable, item.Disable);
        }

        internal BottomPanelItem Create(IMaxBetButton item)
        {
            return new BottomPanelItem(item.Enable, item.Disable);
        }

        internal BottomPanelItem Create(IAutoSpin item)
        {
            return new BottomPanelItem(item.Enable, item.Disable);
        }

        internal BottomPanelItem Create(IDoubleButton item)
        {
            return new BottomPanelItem(item.Enable, item.Disable, item.Show);
        }

        /// <summary>
        /// Accepts arbitrary callbacks. Passing null for enable or disable turns that transition
        /// into a no-op.
        /// </summary>
        internal BottomPanelItem Create(Action enable, Action disable, Action show = null)
        {
            return new BottomPanelItem(enable, disable, show);
        }
    }
}
