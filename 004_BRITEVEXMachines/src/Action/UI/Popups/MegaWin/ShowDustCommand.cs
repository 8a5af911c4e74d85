/*
 * Command that, when executed, posts the ShowDust event to the state machine of the popup's Dust
 * node, which is looked up once at construction.
 */
using Evtero.Ext;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.UI.Popups.MegaWin
{
    public class ShowDustCommand : ICommand
    {
        private readonly ControlNode _dust;

        public ShowDustCommand(AbstractNode popupScene)
        {
            _dust = popupScene.FindById<ControlNode>(@"Dust");
        }

        public void Execute()
        {
            _dust.PostStateMachineEvent("ShowDust");
        }
    }
}
