/*
 * Sets the icon draw order through a custom comparer. WildBoneIconId icons sort after all others
 * and are ordered among themselves by Y. Next come bonus icons with Y of 0 or more. All remaining
 * icons sort by Y.
 */
using System.Collections.Generic;
using Evtero;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game337
{
    public class DogShowIconRenderObjectComponent : IconRenderObjectComponent
    {
        private readonly Game _game;

        public DogShowIconRenderObjectComponent(Game game) : base(game)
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

        internal class IconsComparer : IComparer<IconsInfo>
        {
            /// <summary>
            /// For example, a wild bone icon compared with a bonus icon at Y = 10 returns 1, so the
            /// wild bone sorts later. A bonus icon at Y = -5 is ordered by Y like any ordinary
            /// icon.
            /// </summary>
            public int Compare(IconsInfo a, IconsInfo b)
            {
                bool aIsWildRenal = DogShowConstants.WildBoneIconId == a.Id;
                bool bIsWildRenal = DogShowConstants.WildBoneIconId == b.Id;

                if (aIsWildRenal)
                {
                    if (bIsWildRenal)
                    {
                        return a.Position.Y.CompareTo(b.Position.Y);
                    }

                    return 1;

                }

                if (bIsWildRenal)
                {
                    return -1;
                }

                bool aIsScatterLayerBonus = (DogShowConstants.BonusIconId == a.Id) && a.Position.Y >= 0;
                bool bIsScatterLayerBonus = (DogShowConstants.BonusIconId == b.Id) && b.Position.Y >= 0;

                if (aIsScatterLayerBonus != bIsScatterLayerBonus)
                {
                    return aIsScatterLayerBonus ? 1 : -1;
                }

                return a.Position.Y.CompareTo(b.Position.Y);
            }
        }
    }
}
