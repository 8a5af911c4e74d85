/*
 * On start, installs a custom comparer that decides the order in which icons are drawn, if the
 * icon render object is an `IconsSceneObject`. A Joker ranks after every other icon. The six
 * listed special icons rank after ordinary icons. Ordinary icons are ordered by id. Within the
 * Joker group, and within the special group, ties are broken by vertical position.
 */
namespace BRITEVEX.Machines.Slots.Games.Game320
{
    using System.Collections.Generic;
    using System.Linq;
    using ReelsEngine.ReelsSceneObjects;

    using SYDENOR.Common.Dal.Common.Configs;

    using BRITEVEX.Machines.Slots.Components;

    internal class MagicTrixieIconsDrawOrderComponent : SlotComponentBase
    {


        private class MagicTrixieIconsComparer : IComparer<IconsInfo>
        {
            /// <summary>
            /// Icons in this set rank after ordinary icons but before any Joker.
            /// </summary>
            private readonly int[] _aboveOrdinaryIcons = new int[] { (int)ReelIcons.PurpleBall, (int)ReelIcons.YellowGoldfish, (int)ReelIcons.BlueSwallow, (int)ReelIcons.PinkCup, (int)ReelIcons.MonkeyBusiness, (int)ReelIcons.Star };

            /// <summary>
            /// Returning 1 places `x` after `y`. For example, a Star against an ordinary icon with
            /// a higher id still returns 1, because group membership is checked before ids are
            /// compared.
            /// </summary>
            public int Compare(IconsInfo x, IconsInfo y)
            {
                if ((int)ReelIcons.Joker == x.Id && (int)ReelIcons.Joker == y.Id)
                {
                    return CheckOnPosition(x, y);
                }

                if ((int)ReelIcons.Joker == x.Id)
                {
                    return 1;
                }

                if ((int)ReelIcons.Joker == y.Id)
                {
                    return -1;
                }

                bool containsX = _aboveOrdinaryIcons.Contains(x.Id);
                bool containsY = _aboveOrdinaryIcons.Contains(y.Id);
                if (containsX && containsY)
                {
                    return CheckOnPosition(x, y);
                }

                if (containsX)
                {
                    return 1;
                }

                if (containsY)
                {
                    return -1;
                }


                if (x.Id == y.Id)
                {
                    return 0;
                }

                if (x.Id > y.Id)
                {
                    return 1;
                }

                return -1;
            }

            /// <summary>
            /// The icon with the larger Y ranks later. Equal Y returns 0 whatever the X positions
            /// are.
            /// </summary>
            private static int CheckOnPosition(IconsInfo x, IconsInfo y)
            {
                if (x.Position.Y > y.Position.Y)
                {
                    return 1;
                }

                if (x.Position.Y < y.Position.Y)
                {
                    return -1;
                }

                return 0;
            }
        }

        protected override void OnStart()
        {
            // If the render object is some other type, no comparer is set and the existing
            // ordering stays.
            IconsSceneObject _iconsSceneObject = GameEnvironment.IconRenderObject as IconsSceneObject;
            if (_iconsSceneObject != null)
            {
                _iconsSceneObject.IconDrawOrderComparer = new MagicTrixieIconsComparer();
            }
        }
    }
}
