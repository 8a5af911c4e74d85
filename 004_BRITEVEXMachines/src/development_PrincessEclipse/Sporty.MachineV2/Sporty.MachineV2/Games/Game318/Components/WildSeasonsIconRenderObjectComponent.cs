/*
 * Makes the reel icons use WildSeasonsIconComparer as their draw order, so icons with IDs 21 to 28
 * come after the rest, and each group is ordered by ascending X.
 */
using Evtero;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game313
{
    internal class WildSeasonsIconRenderObjectComponent : IconRenderObjectComponent
    {
        private readonly Game _game;

        public WildSeasonsIconRenderObjectComponent(Game game) : base(game)
        {
            _game = game;
        }

        protected override IconsSceneObject CreateIconSceneObject()
        {
            return new IconsSceneObject(_game, null)
            {
                IconDrawOrderComparer = new WildSeasonsIconComparer()
            };
        }
    }
}
