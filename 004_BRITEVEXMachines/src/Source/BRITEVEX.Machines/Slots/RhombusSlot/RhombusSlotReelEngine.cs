/*
 * A reel engine for reels of differing heights. After the base systems are created, it swaps in
 * RhombusSlotBrakingSystem. After the base entities are initialised, it shifts every reel entity's
 * position by that system's per-reel offset, so the initial layout and braking use the same
 * offset.
 */
using Evtero;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.ReelsSceneObjects;

namespace BRITEVEX.Machines.Slots.RhombusSlot
{
    class RhombusSlotReelEngine : ReelEngine
    {
        private readonly IGameConfig _gameConfig;

        public RhombusSlotReelEngine(Game game, IReelsIconsObject iconRenderObject, IReelsIconsObject animIconRenderObject, IIconModel iconModel, IReelsConfig config, IIconEnumerator iconEnumerator, IGameConfig gameConfig)
            : base(game, iconRenderObject, animIconRenderObject, iconModel, config, iconEnumerator)
        {
            _gameConfig = gameConfig;
        }

        protected override void CreateSystems()
        {
            base.CreateSystems();
            // This is assigned after base.CreateSystems, so this instance is the one left in
            // brakingSystem. ReplacePositions relies on that when it casts the field back to this
            // type.
            brakingSystem = new RhombusSlotBrakingSystem(EntitiesEngine, InternalConfig, _gameConfig, ReelConfig);
        }

        protected override void InitializeEntities()
        {
            base.InitializeEntities();
            // This runs after the base placement, so the shift applies to positions that already
            // exist.
            ReplacePositions();
        }

        private void ReplacePositions()
        {
            var index = EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.Position);
            RhombusSlotBrakingSystem instance = (RhombusSlotBrakingSystem) brakingSystem;
            for (int i = 0; i < InternalConfig.ReelCount; i++)
            {
                // Gets the entity list for one reel; the reel index i also selects the offset.
                var reelEntities = EntityCache[i];
                foreach (var entity in reelEntities)
                {
                    var position = entity.Get<Vector2D>(index);
                    // For example, an offset of (0, 50) moves an entity at (x, 200) to (x, 150),
                    // and the result is stored under the Position component name.
                    entity.AddComponent(ReelsEngine.Components.ComponentNames.Position, position - instance.CalculateOffset(i));
                }
            }
        }
    }
}
