/*
 * Supplies the icon scene object whose draw order comes from a CompositeComparer built from
 * SecretUnicornIconsComparer and DrawIconsTogetherComparer.
 */
namespace BRITEVEX.Machines.Slots.Games.Game304
{
    using Components;
    using Components.Infra.ReelsEngine;
    using Evtero;
    using Evtero.Content;
    using ReelsEngine.ReelsSceneObjects;

    /// <summary>
    /// AnimIconRenderObject is used for drawing, and working with reels and icons.
    /// </summary>
    internal class SecretUnicornAnimIconRenderObjectComponent : AnimIconRenderObjectComponent
    {
		/// <summary>
		/// Kept so that CreateIconSceneObject can build the scene object from the same game.
		/// </summary>
		private readonly Game _game;

        public SecretUnicornAnimIconRenderObjectComponent(Game game)
            : base(game)
        {
            _game = game;
        }

        protected override IconsSceneObject CreateIconSceneObject()
        {
			// The second constructor argument is passed as null as it stands.
			return new IconsSceneObject(_game, null)
			{
				IconDrawOrderComparer = new CompositeComparer<IconsInfo>(new SecretUnicornIconsComparer(),
					new DrawIconsTogetherComparer())
			};
        }
    }
}
