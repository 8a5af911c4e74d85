using Core.Events;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.BottomPanel
{
    public class DisableBottomPanelCommand : ICommand
    {
        private readonly EventSource _disableBottomPanel;
        private readonly EventSource _disableCheatArea;

        public DisableBottomPanelCommand(EventSource disableBottomPanel = null,
            EventSource disableCheatArea = null)
        {
            _disableBottomPanel = disableBottomPanel;
            _disableCheatArea = disableCheatArea;
        }

        public void Execute()
        {
            _disableBottomPanel?.Raise();
            _disableCheatArea?.Raise();
        }
    }
}
