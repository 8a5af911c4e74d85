/*
 * Supplies River reels with an icon scene object whose draw order comes from a composite comparer.
 * BaseIconsComparer over RiverCommon's top-most and priority icon sets is listed first, followed
 * by DrawIconsTogetherComparer.
 */
using BRITEVEX.Machines.Slots.Components;
using ReelsEngine;
using ReelsEngine.ReelsSceneObjects;
using Evtero;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game339
{
    internal class RiverIconRenderObjectComponent : IconRenderObjectComponent
    {
        private readonly Game _game;

        public RiverIconRenderObjectComponent(Game game) :base(game)
        {
            _game = game;
        }

        protected override IconsSceneObject CreateIconSceneObject()
        {
            // A fresh comparer pair is built on every call.
            var drawOrderComparer = new BaseIconsComparer(RiverCommon.TopMostVisibilityIcons, RiverCommon.PriorityVisibilityIcons);

            return new IconsSceneObject(_game)
            {
                IconDrawOrderComparer = new CompositeComparer<IconsInfo>(drawOrderComparer, new DrawIconsTogetherComparer())
            };
        }
    }
}
