/*
 * Supplies the icon scene object for this game, built with the stored Game and given a
 * GroupedByBatchIconComparer as its draw-order comparer.
 */
namespace BRITEVEX.Machines.Slots.Games.Game284
{
    using BRITEVEX.Machines.Slots.Components;
    using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;

    using ReelsEngine.ReelsSceneObjects;
    using Evtero;
    using Evtero.Content;

    internal class GatorIconRenderObjectComponent : IconRenderObjectComponent
    {
        private readonly Game _game;

        public GatorIconRenderObjectComponent(Game game)
            : base(game)
        {
            this._game = game;
        }

        protected override IconsSceneObject CreateIconSceneObject()
        {
            var iconsSceneObject = new IconsSceneObject(this._game, null);
            // Ids 8 to 11 make the first batch, and the second holds the other seventeen ids from
            // 0 to 20, so every id in that range sits in exactly one group.
            iconsSceneObject.IconDrawOrderComparer = new GroupedByBatchIconComparer(
                new[] 
                {
                    new[] { 8, 9, 10, 11 },
                    new[] { 0, 1, 2, 3, 4, 5, 6, 7, 12, 13, 14, 15, 16, 17, 18, 19, 20 }
                });

            return iconsSceneObject;
        }
    }
}
