/*
 * Keeps the cash slot reel engine behaviour but switches engines through a different scene layout:
 * the target state is named "gamefield_{id}" and is looked up under the control node whose id is
 * "reels". Respin handling, engine creation and event dispatch are all inherited unchanged from
 * the base class.
 */
using Evtero;
using BRITEVEX.Machines.Slots.Components.FakeReels;
using BRITEVEX.Machines.Slots.Components.IconReel;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using ICommand = BRITEVEX.Machines.Slots.Games.Common.Commands.Base.ICommand;
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.MultiReelTypes
{
    internal class CashSlotReelEngineSwitcherComponent : CashSlotReelEngineComponent
    {
        public CashSlotReelEngineSwitcherComponent(Game game, MultiEngineReelConfigComponent configComponent,
                                                    IMultiEngineIconEnumerator iconEnumeratorComponent,
                                                    MultiEngineIconRenderObjectComponent iconRenderObjectComponent,
                                                    MultiEngineAnimIconRenderObjectComponent animIconRenderObjectComponent,
                                                    IconModelComponent iconModelComponent) :
                                                            base(game, configComponent, iconEnumeratorComponent,
                                                                iconRenderObjectComponent, animIconRenderObjectComponent,
                                                                iconModelComponent)
        {
        }

        protected override void SwitchEngines(int id)
        {
            // For example, id 2 gives the state name "gamefield_2".
            string engineStateName = $"gamefield_{id}";
            // The node is looked up by the fixed id "reels" and passed straight to the command,
            // without the base class's state machine check.
            var containerScene = GameEnvironment.RootScene.FindById<ControlNode>("reels");
            ICommand changeReelEngineCommand = new ChangeActiveEngineCommand(ReelEngines, id, containerScene, engineStateName);
            changeReelEngineCommand.Execute();
        }
    }
}
