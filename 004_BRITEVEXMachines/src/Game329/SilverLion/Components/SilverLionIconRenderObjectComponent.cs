/*
 * Supplies an icons scene object whose draw order comparer sorts icons by vertical position.
 */
using System.Collections.Generic;
using Evtero;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game329
{
    internal class SilverLionIconRenderObjectComponent : IconRenderObjectComponent
    {
        private readonly Game _game;

        public SilverLionIconRenderObjectComponent(Game game) : base(game)
        {
            _game = game;
        }

        protected override IconsSceneObject CreateIconSceneObject()
        {
            return new IconsSceneObject(_game)
            {
                IconDrawOrderComparer = new SilverLionIconsComparer()
            };
        }

        private class SilverLionIconsComparer : IComparer<IconsInfo>
        {
            public int Compare(IconsInfo a, IconsInfo b)
            {
                // Ascending Y: an icon at Y 10 sorts before one at Y 40, and icons with equal Y
                // compare as 0, leaving their relative order to the sort.
                return a.Position.Y.CompareTo(b.Position.Y);
            }
        }
    }
}
