/*
 * Gives the reels an icon scene object that sorts icon drawing by vertical position, using a
 * nested comparer in place of the default order.
 */
using System;
using System.Collections.Generic;
using Evtero;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game331
{
    public class BabylonIconRenderObjectComponent : IconRenderObjectComponent
    {
        private readonly Game _game;

        public BabylonIconRenderObjectComponent(Game game) : base(game)
        {
            _game = game;
        }
        protected override IconsSceneObject CreateIconSceneObject()
        {
            return new IconsSceneObject(_game, null)
                   {
                       IconDrawOrderComparer = new BabylonIconsComparer()
                   };
        }

        class BabylonIconsComparer : IComparer<IconsInfo>
        {
            public int Compare(IconsInfo a, IconsInfo b)
            {
                // Icons are ordered by ascending Y, and equal Y values compare as 0.
                return a.Position.Y.CompareTo(b.Position.Y);
            }
        }
    }
}
