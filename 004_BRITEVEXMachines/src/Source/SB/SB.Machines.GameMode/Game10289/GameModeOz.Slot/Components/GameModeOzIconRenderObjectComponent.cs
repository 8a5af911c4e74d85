/*
 * Icon render component for game 10289. It gives the icon scene object a draw-order comparer that
 * combines an X comparison and a Y comparison, in that order.
 */
using Evtero;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.GameMode.Games.Game10289.Slot
{
    class GameModeOzIconRenderObjectComponent : IconRenderObjectComponent
    {
        public GameModeOzIconRenderObjectComponent(Game game) : base(game)
        {
        }

        protected override IconsSceneObject CreateIconSceneObject()
        {
            return new IconsSceneObject(Game)
                {
                    IconDrawOrderComparer = new CompositeComparer<global::ReelsEngine.IconsInfo>(new SimpleIconComparer(SimpleIconComparer.CompareIconsX), new SimpleIconComparer(SimpleIconComparer.CompareIconsY))
                };
        }
    }
}
