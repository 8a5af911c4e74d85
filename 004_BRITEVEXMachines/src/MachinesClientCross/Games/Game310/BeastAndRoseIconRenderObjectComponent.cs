/*
 * Supplies an icon scene object whose draw order is decided by a CompositeComparer built from
 * BeastAndRoseIconsComparer followed by DrawIconsTogetherComparer.
 */
using Autofac;
using Evtero;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;
using BRITEVEX.Machines.Slots.Entities.GameConfigs;
using ReelsEngine.BaseGame.Components.Interfaces;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.ReelsSceneObjects.Data;
using System.Reactive.Linq;
using BRITEVEX.Machines.Slots.Components.Configs;

namespace BRITEVEX.Machines.Slots.Games.Game310
{
    class BeastAndRoseIconRenderObjectComponent : IconRenderObjectComponent
    {
        private readonly Game _game;

        public BeastAndRoseIconRenderObjectComponent(Game game)
            : base(game)
        {
            // Kept because CreateIconSceneObject needs the game instance to build the
            // IconsSceneObject.
            _game = game;
        }

        protected override IconsSceneObject CreateIconSceneObject()
        {
            return new IconsSceneObject(_game, null)
            {
                IconDrawOrderComparer = new CompositeComparer<IconsInfo>(
                    new BeastAndRoseIconsComparer(),
                    new DrawIconsTogetherComparer())
            };
        }
    }
}
