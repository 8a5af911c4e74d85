/*
 * Reel engine variant for free-fall reels. It builds the free-fall internal config, unregisters
 * the base braking calculation and registers FreeFallBrakingCalculationSystem in its place.
 * OnEntityAccelerated is moved off the base acceleration system and onto AfterAccelerationSystem.
 * The helper for hiding and moving entities is created only after base.Initialize, so HideEntity
 * and MoveEntityTo require Initialize to have run.
 */
using Evtero;
using Evtero.Entities;
using ReelsEngine;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.FreeFallSlot.Engine.Systems;

namespace BRITEVEX.Machines.Slots.FreeFallSlot.Engine
{
    internal class FreeFallReelsEngine : ReelEngine
    {
        private EntityHelper _entityHelper;
        private AfterAccelerationSystem _afterAccelerationSystem;
        private FreeFallBrakingCalculationSystem _freeFallBrakingCalculationSystem;

        public FreeFallReelsEngine(Game game, IReelsIconsObject iconRenderObject, IReelsIconsObject animIconRenderObject, IIconModel iconModel,
                                   IReelsConfig config, IIconEnumerator iconEnumerator) : base(game, iconRenderObject, animIconRenderObject, iconModel, config, iconEnumerator)
        {
        }

        public void HideEntity(Entity entity)
        {
            _entityHelper.HideEntity(entity);
        }

        public void MoveEntityTo(Entity entity, int toLine, Vector2D velocity)
        {
            // The velocity is converted by CalculateVelocityInFrames before it becomes the
            // entity's max velocity and braking velocity.
            _entityHelper.MoveEntityTo(entity, toLine, CalculateVelocityInFrames(velocity));
        }

        protected override InternalReelsConfig CreateInternalConfig(IReelsConfig config)
        {
            return new FreeFallInternalReelsConfig(config);
        }

        public override void Initialize()
        {
            base.Initialize();
            _entityHelper = new EntityHelper(EntitiesEngine, InternalConfig);
        }

        protected override void CreateSystems()
        {
            base.CreateSystems();
            _afterAccelerationSystem = new AfterAccelerationSystem(base.EntitiesEngine, base.InternalConfig);
            _freeFallBrakingCalculationSystem = new FreeFallBrakingCalculationSystem(base.EntitiesEngine, base.InternalConfig, IconEnumerator);
        }

        protected override void ConfigureSystems()
        {
            base.ConfigureSystems();
            // Detaching the handler from the base acceleration system means OnEntityAccelerated is
            // raised only through AfterAccelerationSystem.
            accelerationSystem.EntityAccelerated -= OnEntityAccelerated;
            _afterAccelerationSystem.EntityAccelerated += OnEntityAccelerated;
            // Both new systems run at the same order, one step after Animation.
            _afterAccelerationSystem.UpdateOrder = (int) EngineSystemsOrder.Animation + 1;
            _freeFallBrakingCalculationSystem.UpdateOrder = (int)EngineSystemsOrder.Animation + 1;
        }

        protected override void RegisterSystems()
        {
            base.RegisterSystems();
            // Unregistering the base braking system leaves braking info to the free-fall system
            // alone.
            brakingCalculationSystem.Unregister();
            _afterAccelerationSystem.Register();
            _freeFallBrakingCalculationSystem.Register();
        }
    }
}
