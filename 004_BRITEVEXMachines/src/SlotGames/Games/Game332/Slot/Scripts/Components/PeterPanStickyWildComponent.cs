/*
 * Ties two entity systems to the component lifecycle. One system is built over the reel engine's
 * entities engine for the acceleration-interpolation component, and the other for the
 * braking-calculation component. Both are created on initialize, registered on start and
 * unregistered on stop.
 */
using ReelsEngine.Components;
using Evtero;
using Evtero.Entities;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.StickyIcons;

namespace BRITEVEX.Machines.Slots.Games.Game332
{
    class PeterPanStickyWildComponent : SlotComponentBase
    {
        private AbstractSystem _antiAccelerationSystem;
        private AbstractSystem _antiBreakingSystem;

        protected override void OnInitialize()
        {
            _antiAccelerationSystem = StickyIconUtils.CreateSystem(GameEnvironment.ReelEngine.EntitiesEngine,
                ComponentNames.AccelerationInterpolate);
            _antiBreakingSystem = StickyIconUtils.CreateSystem(GameEnvironment.ReelEngine.EntitiesEngine,
                ComponentNames.BrakingCalculationInfo);
        }

        /// <summary>
        /// This depends on OnInitialize having run first, because both fields are null until then.
        /// </summary>
        protected override void OnStart()
        {
            _antiAccelerationSystem.Register();
            _antiBreakingSystem.Register();
        }

        protected override void OnStop()
        {
            _antiAccelerationSystem.Unregister();
            _antiBreakingSystem.Unregister();
        }
    }
}
