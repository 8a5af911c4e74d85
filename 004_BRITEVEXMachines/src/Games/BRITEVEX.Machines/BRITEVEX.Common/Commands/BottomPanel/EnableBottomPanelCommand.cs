using Core.Events;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.BottomPanel
{
    public class EnableBottomPanelCommand : ICommand
    {
        private readonly EventSource _enableBottomPanel;
        private readonly EventSource _enableCheatArea;

        public EnableBottomPanelCommand(EventSource enableBottomPanel = null,
            EventSource enableCheatArea = null)
        {
            _enableBottomPanel = enableBottomPanel;
            _enableCheatArea = enableCheatArea;
        }

        public void Execute()
        {
            _enableBottomPanel?.Raise();
            _enableCheatArea?.Raise();
        }
    }
}
