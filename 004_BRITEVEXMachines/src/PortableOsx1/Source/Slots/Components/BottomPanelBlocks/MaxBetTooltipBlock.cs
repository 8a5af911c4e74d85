/*
 * Shows the max bet tooltip with the current maximum total bet and hides it on the next touch
 * release. The subscription removes itself on its first call. Dispose removes it in case the
 * tooltip was never dismissed.
 */
using System;
using Evtero;
using Evtero.Input;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    public class MaxBetTooltipBlock : IDisposable
    {
        private readonly Game _game;
        private readonly IMaxBetTooltip _tooltip;
        private readonly BetManager _betManager;

        public MaxBetTooltipBlock(Game game, IMaxBetTooltip tooltip, BetManager betManager)
        {
            _game = game;
            _tooltip = tooltip;
            _betManager = betManager;
        }

        public void Show()
        {
            _tooltip.Show(GetTooltipValue());
            // The touch handler is added on each Show and removed on the first touch release.
            _game.Platform.TouchPanel.Up += TouchPanelOnUp;
        }

        protected BetManager BetManager => _betManager;

        /// <summary>
        /// Subclasses can override this to show a value other than MaxTotalBet. They reach the bet
        /// manager through the BetManager property.
        /// </summary>
        protected virtual double GetTooltipValue()
        {
            return _betManager.MaxTotalBet;
        }

        private void TouchPanelOnUp(Touch touch, Touch touch1)
        {
            // The handler unsubscribes itself, so a single touch release hides the tooltip once.
            _game.Platform.TouchPanel.Up -= TouchPanelOnUp;
            _tooltip.Hide();
        }

        public void Dispose()
        {
            // Removes the handler if the tooltip is still waiting for a touch when the owner is
            // disposed.
            _game.Platform.TouchPanel.Up -= TouchPanelOnUp;
        }
    }
}
