/*
 * Sets how icons are layered on the reels by giving the icon scene object a custom draw-order
 * comparer. IconsComparer sorts icon id 18 after every other icon. Next come icons listed in
 * PeterPanConstants.PriorityVisibilityIcons with a non-negative Y. Icons in the same group are
 * ordered by ascending Y.
 */
using OpenTK;

using Evtero;
using Evtero.Content;
using Evtero.Scene;

using ReelsEngine;
using ReelsEngine.ReelsSceneObjects;

using BRITEVEX.Machines.Slots.Components;

using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Game332
{
    class PeterPanIconRenderObjectComponent : IconRenderObjectComponent
    {
        /// <summary>
        /// Kept so CreateIconSceneObject can hand the game to the scene object it builds.
        /// </summary>
        private readonly Game _game;

        public PeterPanIconRenderObjectComponent(Game game)
            : base(game)
        {
            _game = game;
        }

        protected override IconsSceneObject CreateIconSceneObject()
        {
            // The comparer instance is attached here, so every draw-order sort of this scene
            // object goes through IconsComparer.
            return new IconsSceneObject(_game, null)
            {
                IconDrawOrderComparer = new IconsComparer()
            };
        }
    }

    class IconsComparer : IComparer<IconsInfo>
    {
        public int Compare(IconsInfo a, IconsInfo b)
        {
            // Id 18 is tested before the priority list, so it outranks priority icons: a = 18 and
            // b = a priority icon at Y 2 gives 1, placing a after b.
            bool aFreeSpins = a.Id == 18;
            bool bFreeSpins = b.Id == 18;

            if (aFreeSpins)
            {
                if (bFreeSpins)
                {
                    return a.Position.Y.CompareTo(b.Position.Y);
                }
            }

            if (aFreeSpins)
            {
                if (!bFreeSpins)
                    return 1;
            }

            if (bFreeSpins)
            {
                if (!aFreeSpins)
                    return -1;
            }

            // BinarySearch only finds ids reliably if PriorityVisibilityIcons is sorted ascending.
            // An icon with negative Y is not treated as priority even when its id is listed.
            bool aPriority = System.Array.BinarySearch(PeterPanConstants.PriorityVisibilityIcons, a.Id) >= 0 && a.Position.Y >= 0;
            bool bPriority = System.Array.BinarySearch(PeterPanConstants.PriorityVisibilityIcons, b.Id) >= 0 && b.Position.Y >= 0;

            // Two non-priority icons at Y 1 and Y 3 give -1, so the lower Y sorts first.
            if (aPriority == bPriority)
            {
                return a.Position.Y.CompareTo(b.Position.Y);
            }

            if (aPriority)
            {
                return 1;
            }

            return -1;
        }
    }
}
