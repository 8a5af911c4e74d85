/*
 * Creates the icon scene object with a draw-order comparer that puts
 * MoonlightMonstersIconsComparer first in a CompositeComparer, followed by
 * DrawIconsTogetherComparer.
 */
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;
using Evtero;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Game327
{
    internal class MoonlightMonstersIconRenderComponent : IconRenderObjectComponent
    {
        private readonly Game _game;

        public MoonlightMonstersIconRenderComponent(Game game)
            : base(game)
        {
            _game = game;
        }
        protected override IconsSceneObject CreateIconSceneObject()
        {
            return new IconsSceneObject(_game, null)
            {
                IconDrawOrderComparer = new CompositeComparer<IconsInfo>(new MoonlightMonstersIconsComparer(), new DrawIconsTogetherComparer())
            };
        }
    }

    internal class MoonlightMonstersIconsComparer : IComparer<IconsInfo>
    {
        private const int BonusIndex = 1;
        public int Compare(IconsInfo a, IconsInfo b)
        {
            // An icon counts as bonus only with Id 1 and a non-negative Y, so one above the
            // visible area sorts like any other icon.
            var aIsBonus = a.Id == BonusIndex && a.Position.Y >= 0;
            var bIsBonus = b.Id == BonusIndex && b.Position.Y >= 0;

            // Within a group the order is by X; across groups a bonus icon sorts after a non-bonus
            // one, so a bonus at X 0 still follows a normal icon at X 400.
            if (aIsBonus == bIsBonus)
            {
                return a.Position.X.CompareTo(b.Position.X);
            }
            if (aIsBonus)
            {
                return 1;
            }
            return -1;
        }
    }
}
