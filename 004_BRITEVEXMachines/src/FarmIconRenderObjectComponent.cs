/*
 * Supplies the icon scene object for this game. It is built with the stored Game and given a
 * batch-grouping comparer that sets the order in which icons are drawn.
 */
namespace BRITEVEX.Machines.Slots.Games.Game3
{
    using Evtero;
    using Evtero.Content;

    using BRITEVEX.Machines.Slots.Components;
    using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;

    using ReelsEngine.ReelsSceneObjects;

    public class FarmIconRenderObjectComponent : IconRenderObjectComponent
    {
        private readonly Game _game;

        public FarmIconRenderObjectComponent(Game game)
            : base(game)
        {
            this._game = game;
        }

        protected override IconsSceneObject CreateIconSceneObject()
        {
            var iconsSceneObject = new IconsSceneObject(this._game, null);
            // Two batches: ids 4 and 7 in the first array, and the remaining ten ids from 0 to 11
            // in the second.
            iconsSceneObject.IconDrawOrderComparer = new GroupedByBatchIconComparer(
                new[] 
                {
                    new[] { 4, 7 },
                    new[] { 0, 1, 2, 3, 5, 6, 8, 9, 10, 11 }
                });

            return iconsSceneObject;
        }
    }
}
