/*
 * Keeps a free-spin counter display in step with the slot state machine by turning its states and
 * transitions into bubbling UI events. Each hook passes a spin response into UpdateIndicator.
 * While the slot is in free spins, UpdateIndicator sends OnFreeSpinEvent with the response's
 * free-spin count. The end-of-free-spins, bonus and scatter states instead send EndFreeSpinsEvent
 * to hide the counter. The hooks and UpdateIndicator are virtual, so subclasses can filter or
 * replace updates.
 */
using System;
using System.Linq;
using Evtero.Events;
using Evtero.Scene;
using Evtero.States;
using ReelsEngine.BaseGame.StateMachine.States;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using SYDENOR.Common.Controllers.Attributes;
using SYDENOR.Common.Controllers.Infra;
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared.Events;
using Autofac;
using NewMinigameEngine.Helpers;
using SYDENOR.Common.Utils.Attributes;
using Evtero;
using ReelsEngine.BaseGame.StateMachine;

namespace BRITEVEX.Machines.Slots.Components
{
	public class FreeSpinsIndicatorComponent : SlotComponentBase
	{
		protected readonly global::EventBus.IEventBusService EventBusService;

		public FreeSpinsIndicatorComponent()
		{
		}

		/// <summary>
		/// The event bus is assigned only here; the parameterless constructor leaves it null.
		/// </summary>
		public FreeSpinsIndicatorComponent(global::EventBus.IEventBusService eventBus)
		{
			EventBusService = eventBus;
		}

		/// <summary>
		/// Subscriptions are added here and never removed in this class, so the handlers stay
		/// attached as long as the state machine lives.
		/// </summary>
		protected override void OnInitialize()
		{
			StateMachine.BeginFreeSpins.ParamedExited += BeginFreeSpinsOnParamedExited;
			StateMachine.FreeSpinRecovery.ParamedEntered += FreeSpinRecoveryOnParamedEntered;
			StateMachine.GiftSpinRecovery.ParamedEntered += (c, a) => UpdateIndicator(c);
			StateMachine.MakeRequest.ParamedEntering += BeginMakeRequestOnParamedEntering;
			StateMachine.FreeSpin.ParamedEntered += FreeSpinOnParamedEntered;
			StateMachine.GiftSpin.ParamedEntered += UpdateIndicator;

			// Transitions carry no response argument, so the transition's CurrentResponse is read
			// when it fires.
			StateMachine.BonusToFreeSpin.Triggered += a => UpdateIndicator(StateMachine.BonusToFreeSpin.CurrentResponse);
			StateMachine.BonusToGiftSpin.Triggered += a => UpdateIndicator(StateMachine.BonusToGiftSpin.CurrentResponse);
			StateMachine.BonusToBeginGiftSpin.Triggered += a => UpdateIndicator(StateMachine.BonusToGiftSpin.CurrentResponse);

			StateMachine.EndOfFreeSpins.Entered += HideIndicator;
			StateMachine.Bonus.Entering += HideIndicator;
			StateMachine.Scatter.Entering += HideIndicator;
		}

		protected virtual void BeginFreeSpinsOnParamedExited(SpinResponseEx current, SpinResponseEx previous)
		{
			UpdateIndicator(current);
		}

		protected virtual void FreeSpinRecoveryOnParamedEntered(SpinResponseEx current, SpinResponseEx previous)
		{
			UpdateIndicator(current);
		}

		protected virtual void BeginMakeRequestOnParamedEntering(SpinResponseEx current, SpinResponseEx previous)
		{
			UpdateIndicator(current);
		}

		protected virtual void FreeSpinOnParamedEntered(SpinResponseEx current, SpinResponseEx previous)
		{
			// Entering a free spin uses the two-argument overload, which updates only when free
			// spins first appear.
			UpdateIndicator(current, previous);
		}

		protected virtual void HideIndicator()
		{
			DispatchBubblingEvent(new EndFreeSpinsEvent());
		}

		protected virtual void UpdateIndicator(SpinResponseEx response)
		{
			// Outside free spins this sends nothing, so responses from other states leave the
			// display unchanged.
			if (GameEnvironment.SlotState.IsFreespins)
			{
				DispatchBubblingEvent(new OnFreeSpinEvent(response.FreeSpins.Count));
			}
		}

		/// <summary>
		/// Example: a previous count of 0 and a current count of 10 dispatches 10, while 3 then 2
		/// does nothing. A null previous also skips. The call still goes through the virtual
		/// overload, so the free-spins check and any override still apply.
		/// </summary>
		protected void UpdateIndicator(SpinResponseEx current, SpinResponseEx previous)
		{
			if (previous != null && previous.FreeSpins.Count == 0 && current.FreeSpins.Count > 0)
			{
				UpdateIndicator(current);
			}
		}
	}
}
