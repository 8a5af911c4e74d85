/*
 * Supports sticky icons during free spins by registering two entity systems, built from the
 * acceleration and braking component names, while free spins run, and unregistering them when free
 * spins end. The systems are created once in OnInitialize, and OnStart and OnStop attach and
 * detach the handlers on the slot state's general free-spin events. Each start and each end of
 * free spins also swaps the draw order of the line layer and the icon-animation layer.
 */
using Evtero.Common;
using Evtero.Entities;
using Evtero.Scene;
using ReelsEngine.Components;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.StickyIcons;

namespace BRITEVEX.Machines.Slots.Components
{
    public class StickyWildComponent : SlotComponentBase
    {
        private AbstractSystem _antiAccelerationSystem;
        private AbstractSystem _antiBreakingSystem;

        protected override void OnInitialize()
        {
            _antiAccelerationSystem = StickyIconUtils.CreateSystem(GameEnvironment.ReelEngine.EntitiesEngine, ComponentNames.AccelerationInterpolate);
            _antiBreakingSystem = StickyIconUtils.CreateSystem(GameEnvironment.ReelEngine.EntitiesEngine, ComponentNames.BrakingCalculationInfo);
        }

        protected override void OnStart()
        {
            GameEnvironment.SlotState.StartGeneralFreeSpins += OnStartFreeSpins;
            GameEnvironment.SlotState.StopGeneralFreeSpins += OnEndFreeSpins;
        }

        protected override void OnStop()
        {
            GameEnvironment.SlotState.StartGeneralFreeSpins -= OnStartFreeSpins;
            GameEnvironment.SlotState.StopGeneralFreeSpins -= OnEndFreeSpins;
        }

        protected virtual void OnStartFreeSpins(SpinResponseEx spinResponseEx)
        {
            RegisterWildStickySystems();
        }

        protected virtual void OnEndFreeSpins(SpinResponseEx spinResponseEx)
        {
            // Calling SwapDrawOrder a second time undoes the swap made in
            // RegisterWildStickySystems, because swapping two values twice restores them.
            SwapDrawOrder();

            var engine = _antiAccelerationSystem.Engine; //Wildly dangerous for nested systems (will probably destroy wrong engine)!
            _antiAccelerationSystem.Unregister();
            _antiBreakingSystem.Unregister();

            engine.RemoveAllStickyIconEntities();
        }

        protected virtual void RegisterWildStickySystems()
        {
            SwapDrawOrder();

            _antiAccelerationSystem.Register();
            _antiBreakingSystem.Register();
        }

        private void SwapDrawOrder()
        {
            //Instead of unregister this system, we will swap draw order for sfx objects with wilds icons
            SceneObject linesObject = GameEnvironment.LineRenderObject as SceneObject;
            SceneObject animationsObject = GameEnvironment.AnimIconRenderObject as SceneObject;
            if (linesObject == null || animationsObject == null)
                return;

            // Exchanges the DrawOrder of the parents of both render objects; for example, a lines
            // parent at 5 and an animations parent at 8 become 8 and 5. If either object is not a
            // SceneObject nothing changes, so the swaps at start and end stay balanced.
            int buf = linesObject.SceneParent.DrawOrder;
            linesObject.SceneParent.DrawOrder = animationsObject.SceneParent.DrawOrder;
            animationsObject.SceneParent.DrawOrder = buf;
        }
    }
}
