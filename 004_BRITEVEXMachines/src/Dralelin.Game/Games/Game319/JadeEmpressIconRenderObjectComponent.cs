/*
 * Creates the icon scene object with a draw-order comparer that chains JadeempressIconsComparer
 * first and DrawIconsTogetherComparer second.
 */
using Evtero;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Game319
{
    class JadeEmpressIconRenderObjectComponent : IconRenderObjectComponent
    {
        private readonly Game _game;

        public JadeEmpressIconRenderObjectComponent(Game game) : base(game)
        {
            _game = game;
        }

        protected override IconsSceneObject CreateIconSceneObject()
        {
            return new IconsSceneObject(_game, null)
            {
                IconDrawOrderComparer = new CompositeComparer<IconsInfo>(
                    new JadeempressIconsComparer(),
                    new DrawIconsTogetherComparer()
                    )
            };
        }
    }

    class JadeempressIconsComparer : IComparer<IconsInfo>
    {
        private const int BonusIndex = 1;

        /// <summary>
        /// Icons with id 1 at a Y of zero or more sort after all others, and within each group
        /// icons are ordered by X. For example, an id-1 icon at X 0 sorts after another icon at X
        /// 4.
        /// </summary>
        public int Compare(IconsInfo a, IconsInfo b)
        {
            bool isABonus = a.Id == BonusIndex && a.Position.Y >= 0;
            bool isBBonus = b.Id == BonusIndex && b.Position.Y >= 0;
            if (isABonus == isBBonus)
                return a.Position.X.CompareTo(b.Position.X);
            else if (isABonus)
                return 1;

            return -1;
        }
    }
}
