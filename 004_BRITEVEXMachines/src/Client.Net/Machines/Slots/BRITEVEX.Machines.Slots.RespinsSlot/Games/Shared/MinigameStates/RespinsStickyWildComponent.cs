/*
 * Turns two sticky-icon entity systems on while a respin session runs and off when it ends.
 * OnInitialize builds both from the reel engine's entities engine, one keyed by
 * AccelerationInterpolate and one by BrakingCalculationInfo. OnStart then hooks the respin state
 * machine: entering RespinsRecovery or BeginRespins registers the systems, and entering
 * EndOfRespins unregisters them and removes sticky icon entities. OnInitialize must run before any
 * hooked state fires, because the handlers use the system fields directly.
 */
using Evtero.Entities;
using Evtero.Scene;
using ReelsEngine.Components;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.StickyIcons;

namespace BRITEVEX.Machines.Slots.RespinsSlot
{
    class RespinsStickyWildComponent : SlotComponentBase
    {
        private readonly RespinsGameStateMachineComponent _respinsGameStateMachineComponent;

        private AbstractSystem _antiAccelerationSystem;
        private AbstractSystem _antiBreakingSystem;

        public RespinsStickyWildComponent(RespinsGameStateMachineComponent respinsGameStateMachineComponent)
        {
            _respinsGameStateMachineComponent = respinsGameStateMachineComponent;
        }

        protected override void OnInitialize()
        {
            _antiAccelerationSystem = StickyIconUtils.CreateSystem(GameEnvironment.ReelEngine.EntitiesEngine,
                ComponentNames.AccelerationInterpolate);
            
            _antiBreakingSystem = StickyIconUtils.CreateSystem(GameEnvironment.ReelEngine.EntitiesEngine,
                ComponentNames.BrakingCalculationInfo);
        }

        protected override void OnStart()
        {
            // Recovery and a fresh start share the same handler, so both paths activate the
            // systems in the same way.
            _respinsGameStateMachineComponent.RespinStateMachine.RespinsRecovery.Entering += RegisterStickySystems;
            _respinsGameStateMachineComponent.RespinStateMachine.BeginRespins.Entering += RegisterStickySystems;
            _respinsGameStateMachineComponent.RespinStateMachine.EndOfRespins.Entered += UnregisterStickySystems;
        }

        protected override void OnStop()
        {
            _respinsGameStateMachineComponent.RespinStateMachine.RespinsRecovery.Entering -= RegisterStickySystems;
            _respinsGameStateMachineComponent.RespinStateMachine.BeginRespins.Entering -= RegisterStickySystems;
            _respinsGameStateMachineComponent.RespinStateMachine.EndOfRespins.Entered -= UnregisterStickySystems;
        }

        /// <summary>
        /// The engine is read from the system before Unregister and then passed on to remove the
        /// sticky icon entities.
        /// </summary>
        private void UnregisterStickySystems()
        {
            SwapDrawOrder();

            var engine = _antiAccelerationSystem.Engine;
            _antiAccelerationSystem.Unregister();
            _antiBreakingSystem.Unregister();

            ReelEngineExtension.RemoveAllStickyIconEntities(engine);
        }

        /// <summary>
        /// Register and unregister each swap the draw order, so a balanced pair of calls leaves the
        /// two render parents as they started.
        /// </summary>
        private void RegisterStickySystems()
        {
            SwapDrawOrder();

            _antiAccelerationSystem.Register();
            _antiBreakingSystem.Register();
        }

        /// <summary>
        /// Exchanges the DrawOrder of the two render objects' scene parents, e.g. 5 and 9 become 9
        /// and 5, and a second call restores them. If either object is not a SceneObject, the "as"
        /// casts yield null and nothing changes.
        /// </summary>
        private void SwapDrawOrder()
        {
            var lineRenderObject = GameEnvironment.LineRenderObject as SceneObject;
            var animIconRenderObject = GameEnvironment.AnimIconRenderObject as SceneObject;

            if (lineRenderObject == null || animIconRenderObject == null)
            {
                return;
            }

            var sceneNodeDrawOrder = lineRenderObject.SceneParent.DrawOrder;
            lineRenderObject.SceneParent.DrawOrder = animIconRenderObject.SceneParent.DrawOrder;
            animIconRenderObject.SceneParent.DrawOrder = sceneNodeDrawOrder;
        }
    }
}
