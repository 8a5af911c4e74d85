/*
 * Builds the Wild Pixies anticipator activator and installs it on the game environment during
 * initialization. It reads the anticipation icons from the game config, stores the
 * "anticipators_bg" node found under the root scene as the background container, and creates one
 * custom anticipator per slot column.
 */
using Evtero;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game290
{
    internal class WildPixiesAnticipatorActivatorComponent : AnticipatorActivatorComponent
    {
        protected override void OnInitialize()
        { GameEnvironment.AnticipatorActivator = CreateAnticipatorActivator(GameEnvironment.RootScene); }

        protected override IReelAnimationActivator CreateAnticipatorActivator(Evtero.Scene.SceneObject rootScene)
        {
            var nameConvention = new WildPixiesAnimationNameConvention(GameEnvironment.GameConfig.AnticipationConfig.AnticipationIcons);
            AnticipatorsBgContainer = rootScene.BFSearch<Evtero.Scene.SceneObject>("anticipators_bg");
            return new WildPixiesAnticipatorActivator(AnticipatorsBgContainer, Params.SlotColumns, nameConvention);
        }
    }
}
