/*
 * Sets the icon draw order for the reels. Icons are first compared by which of two fixed ID groups
 * they belong to, and then, through the second comparer, by ascending vertical position. The icon
 * scene object is created with the stored game and a null second argument.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Content;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game316
{
    internal class PrinceEclipseIconRenderObjectComponent : IconRenderObjectComponent
    {
        private readonly Game _game;

        public PrinceEclipseIconRenderObjectComponent(Game game) : base(game)
        {
            _game = game;
        }

        protected override IconsSceneObject CreateIconSceneObject()
        {
            return new IconsSceneObject(_game, null)
            {
                IconDrawOrderComparer = new CompositeComparer<IconsInfo>(
                    new GroupedByBatchIconComparer(new[]
                    {
                        new[] { 8, 9, 11, 12, 13 },
                        new[] { 0, 1, 2, 3, 4, 5, 6, 14, 10, 7 },
                    }),
                    new PrinceEclipseIconComparer()
                ),
            };
        }
    }

    internal class PrinceEclipseIconComparer : IComparer<IconsInfo>
    {
        public int Compare(IconsInfo x, IconsInfo y)
        {
            // Only Y is compared, so icons at the same height compare as equal.
            return x.Position.Y.CompareTo(y.Position.Y);
        }
    }
}
