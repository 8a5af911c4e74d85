using System;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Ext;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents
{
    /// <summary>
    /// Utility class with public static methods, which work with <see cref="MachinesEventAggregator"/> actions
    /// </summary>
    static class BottomPanelUtils
    {
        /// <summary>
        /// Build an animation action, which raise raised MachinesEventAggregator.DisableBottomPanel and
        /// and raise MachinesEventAggregator.DisableCheatArea event while action would be executed.
        /// </summary>
        /// <param name="aggregator">MachinesEventAggregator instance</param>
        /// <returns>Action instance</returns>
        public static AbstractIntervalAction BuildDisableBottomPanelAction(MachinesEventAggregator aggregator)
        {
            return new FuncIntervalAction(() => DisableBottomPanel(aggregator), false);
        }
        
        /// <summary>
        /// Build an animation action, which raise raised MachinesEventAggregator.EnableBottomPanel and
        /// and raise MachinesEventAggregator.EnableChaetArea event while action would be executed.
        /// </summary>
        /// <param name="aggregator">MachinesEventAggregator instance</param>
        /// <returns>Action instance</returns>
        public static AbstractIntervalAction BuildEnableBottomPanelAction(MachinesEventAggregator aggregator)
        {
            return new FuncIntervalAction(() => EnableBottomPanel(aggregator), false);
        }

        public static void DisableBottomPanel(MachinesEventAggregator aggregator)
        {
            aggregator.DisableBottomPanel.Raise();
            aggregator.DisableCheatArea.Raise();
        }

        public static void EnableBottomPanel(MachinesEventAggregator aggregator)
        {
            aggregator.EnableBottomPanel.Raise();
            aggregator.EnableChaetArea.Raise();
        }
    }
}
