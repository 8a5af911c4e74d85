/*
 * Static icons get a scene object sorted by TigerIconComparer, so they are ordered the same way as
 * the animated icon component's icons.
 */
using Evtero;
using Evtero.Content;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game288
{
    class TigerIconRenderObjectComponent : IconRenderObjectComponent
    {
        private readonly Game _game;

        public TigerIconRenderObjectComponent(Game game): base(game)
        {
            _game = game;
        }

        protected override IconsSceneObject CreateIconSceneObject()
        {
            var iconsView = new IconsSceneObject(_game, null)
            {
                IconDrawOrderComparer = new TigerIconComparer()
            };
            return iconsView;
        }
    }
}
