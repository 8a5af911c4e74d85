/*
 * Turns two sticky-icon systems on and off for respins and free spins. Both systems are created at
 * initialization on the reel engine's entities engine, one for AccelerationInterpolate and one for
 * BrakingCalculationInfo. They are registered when respins begin or are recovered, or when general
 * free spins start. They are unregistered when respins end or free spins stop, and unregistering
 * also removes all sticky-icon entities. Each register or unregister swaps the draw order of the
 * line layer and the animated-icon layer, so the calls must alternate for the layers to return to
 * their first order.
 */
using Evtero;
using ReelsEngine;
using ReelsEngine.Components;
using Evtero.Entities;
using ReelsEngine.Ext;
using ReelsEngine.NotificationsTimeline.Extensions;
using ReelsEngine.Pulses;
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.StickyIcons;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.RespinsSlot
{
	internal class CompositeStickyWildComponent : SlotComponentBase
	{
		private readonly RespinsGameStateMachineComponent _respinsGameStateMachineComponent;
		private AbstractSystem _antiAccelerationSystem;
		private AbstractSystem _antiBreakingSystem;

        public CompositeStickyWildComponent(RespinsGameStateMachineComponent respinsGameStateMachineComponent)
		{
			_respinsGameStateMachineComponent = respinsGameStateMachineComponent;
		}

		protected override void OnInitialize()
		{
			// Both systems are built once here, so the handlers attached in OnStart only toggle
			// registration and never create systems.
			_antiAccelerationSystem = StickyIconUtils.CreateSystem(GameEnvironment.ReelEngine.EntitiesEngine, ComponentNames.AccelerationInterpolate);
			_antiBreakingSystem = StickyIconUtils.CreateSystem(GameEnvironment.ReelEngine.EntitiesEngine, ComponentNames.BrakingCalculationInfo);
		}

		protected override void OnStart()
		{
            _respinsGameStateMachineComponent.RespinStateMachine.RespinsRecovery.Entering += RegisterStickySystems;
			_respinsGameStateMachineComponent.RespinStateMachine.BeginRespins.Entering += RegisterStickySystems;
			_respinsGameStateMachineComponent.RespinStateMachine.EndOfRespins.Entered += UnregisterStickySystems;

			GameEnvironment.SlotState.StartGeneralFreeSpins += OnStartFreeSpins;
			GameEnvironment.SlotState.StopGeneralFreeSpins += OnEndFreeSpins;
		}

		protected override void OnStop()
		{
			_respinsGameStateMachineComponent.RespinStateMachine.RespinsRecovery.Entering -= RegisterStickySystems;
			_respinsGameStateMachineComponent.RespinStateMachine.BeginRespins.Entering -= RegisterStickySystems;
			_respinsGameStateMachineComponent.RespinStateMachine.EndOfRespins.Entered -= UnregisterStickySystems;

			GameEnvironment.SlotState.StartGeneralFreeSpins -= OnStartFreeSpins;
			GameEnvironment.SlotState.StopGeneralFreeSpins -= OnEndFreeSpins;
		}

		private void OnEndFreeSpins(Networking.Model.SpinResponseEx obj)
		{
			UnregisterStickySystems();
		}

		private void OnStartFreeSpins(Networking.Model.SpinResponseEx obj)
		{
			RegisterStickySystems();
		}

		private void UnregisterStickySystems()
		{
			// Because this is a swap and not a set, an unregister with no register before it
			// leaves the two layers inverted.
			SwapDrawOrder();

			// The cleanup uses the acceleration system's engine, which is the same entities engine
			// both systems were created on. The engine is read before the systems are
			// unregistered.
			var engine = _antiAccelerationSystem.Engine;
			_antiAccelerationSystem.Unregister();
			_antiBreakingSystem.Unregister();
			engine.RemoveAllStickyIconEntities();
		}

		private void RegisterStickySystems()
		{
			SwapDrawOrder();

			_antiAccelerationSystem.Register();
			_antiBreakingSystem.Register();
		}

		private void SwapDrawOrder()
		{
			var animLayer = GameEnvironment.LineRenderObject as SceneObject;
			var iconAnimLayer = GameEnvironment.AnimIconRenderObject as SceneObject;
			// If either render object is not a SceneObject, the swap is skipped and the layers
			// keep their order.
			if (animLayer == null || iconAnimLayer == null)
			{
				return;
			}

			// Example: if the line parent's draw order is 5 and the icon parent's is 7, they
			// become 7 and 5 after one call and 5 and 7 again after the next.
			int drawOrder = animLayer.SceneParent.DrawOrder;
			animLayer.SceneParent.DrawOrder = iconAnimLayer.SceneParent.DrawOrder;
			iconAnimLayer.SceneParent.DrawOrder = drawOrder;
		}
	}
}
