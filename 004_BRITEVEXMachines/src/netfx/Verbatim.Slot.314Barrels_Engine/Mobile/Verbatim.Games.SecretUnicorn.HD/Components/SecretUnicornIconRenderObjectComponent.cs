/*
 * Creates the reels' icons scene object with a CompositeComparer of SecretUnicornIconsComparer,
 * which places on-screen sticky icons after other icons, and DrawIconsTogetherComparer.
 */
using Evtero;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common.Components;

namespace BRITEVEX.Machines.Slots.Games.Game304
{
    // ReSharper disable once InconsistentNaming
    internal class SecretUnicornIconRenderObjectComponent : IconRenderObjectComponent
    {
        /// <summary>
        /// Kept because CreateIconSceneObject needs the game to build the scene object.
        /// </summary>
        private readonly Game _game;

        public SecretUnicornIconRenderObjectComponent(Game game) : base(game)
        {
            _game = game;
        }

        protected override IconsSceneObject CreateIconSceneObject()
        {
            return new IconsSceneObject(_game, null)
            {
                IconDrawOrderComparer = new CompositeComparer<IconsInfo>(new SecretUnicornIconsComparer(), new DrawIconsTogetherComparer())
            };
        }
    }
}
