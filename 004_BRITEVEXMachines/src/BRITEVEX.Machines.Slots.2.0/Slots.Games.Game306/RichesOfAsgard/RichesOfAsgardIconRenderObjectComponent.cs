/*
 * Sets up icon drawing for this game with a draw-order comparer that orders icons by vertical
 * position, combined with DrawIconsTogetherComparer.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Content;
using ReelsEngine;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game306
{
    internal class RichesOfAsgardIconRenderObjectComponent : IconRenderObjectComponent
    {
        private readonly Game _game;

        public RichesOfAsgardIconRenderObjectComponent(Game game) : base(game)
        {
            _game = game;
        }

        protected override IconsSceneObject CreateIconSceneObject()
        {
            // The Y comparer is passed first to CompositeComparer and DrawIconsTogetherComparer
            // second.
            return new IconsSceneObject(_game, null)
            {
                IconDrawOrderComparer = new CompositeComparer<IconsInfo>(
                    new RichesOfAsgardIconComparer(), new DrawIconsTogetherComparer())
            };
        }
    }

    internal class RichesOfAsgardIconComparer : IComparer<IconsInfo>
    {
        /// <summary>
        /// Ascending by Y: an icon at Y 10 compares before one at Y 40, and equal Y returns 0.
        /// </summary>
        public int Compare(IconsInfo x, IconsInfo y)
        {
            return x.Position.Y.CompareTo(y.Position.Y);
        }
    }
}
