/*
 * Replaces the default icon scene object with one whose draw order comes from IconsComparer. The
 * comparer sorts sticky UI wilds after all other icons. Next it places priority icons with a
 * non-negative Y after the rest. Ties at each level are ordered by Y position.
 */
using System.Collections.Generic;
using Evtero;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game314
{
    class BrewfestIconRenderObjectComponent : IconRenderObjectComponent
    {
        private readonly Game _game;

        public BrewfestIconRenderObjectComponent(Game game)
            : base(game)
        {
            _game = game;
        }

        protected override IconsSceneObject CreateIconSceneObject()
        {
            return new IconsSceneObject(_game)
            {
                IconDrawOrderComparer = new IconsComparer()
            };
        }
    }

    class IconsComparer : IComparer<IconsInfo>
    {
        public int Compare(IconsInfo a, IconsInfo b)
        {
            // Two sticky wilds are ordered by Y, and a single sticky wild always sorts after the
            // other icon.
            bool stickyWildA = a.Id == BrewfestConstants.StickyUIWildIconIndex, stickyWildB = b.Id == BrewfestConstants.StickyUIWildIconIndex;
            if (stickyWildA && stickyWildB) return a.Position.Y.CompareTo(b.Position.Y);
            if (stickyWildA) return 1;
            if (stickyWildB) return -1;
            // Priority applies only at Y of 0 or more. For example, icon 13 at Y 50 sorts after
            // icon 5 at Y 100, but icon 13 at Y -20 is ordered by Y alone.
            var isPriorityA = System.Array.BinarySearch(BrewfestConstants.PriorityVisibilityIcons, a.Id) >= 0 && a.Position.Y >= 0;
            var isPriorityB = System.Array.BinarySearch(BrewfestConstants.PriorityVisibilityIcons, b.Id) >= 0 && b.Position.Y >= 0;
            if (isPriorityA == isPriorityB) return a.Position.Y.CompareTo(b.Position.Y);
            return isPriorityA ? 1 : -1;
        }
    }
}
