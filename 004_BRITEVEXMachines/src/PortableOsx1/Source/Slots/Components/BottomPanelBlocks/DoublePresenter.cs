/*
 * Handles the double button. The constructor shows the button and subscribes to its click. Each
 * click disables the item, plays the double sound and publishes a Double event on the aggregator.
 * Dispose unsubscribes.
 */
using JetBrains.Annotations;
using System;
using Evtero;
using BRITEVEX.Machines.Networking.Actions;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    internal class DoublePresenter : IBottomPanelButtonsPresenter
    {
        private readonly IDoubleButton _button;
        private readonly BottomPanelSounds _bottomPanelSounds;
        private readonly MachinesEventAggregator _eventAggregator;

        public DoublePresenter([NotNull] BottomPanelItemFactory factory,
            [NotNull] IDoubleButton button,
            [NotNull] BottomPanelSounds bottomPanelSounds,
            [NotNull] MachinesEventAggregator eventAggregator)
        {
            Item = factory.Create(button);
            _button = button;
            _bottomPanelSounds = bottomPanelSounds;
            _eventAggregator = eventAggregator;
            button.Show();
            button.DoubleClick += OnDoubleClick;
        }

        public void Dispose()
        {
            _button.DoubleClick -= OnDoubleClick;
        }

        private void OnDoubleClick()
        {
            // The item is disabled before the event is published. Nothing in this class enables it
            // again.
            Item.Disable();
            _bottomPanelSounds.OnDoubleClick();
            _eventAggregator.Double.OnNext(Unit.Nothing);
        }

        public BottomPanelItem Item { get; private set; }
    }
}
