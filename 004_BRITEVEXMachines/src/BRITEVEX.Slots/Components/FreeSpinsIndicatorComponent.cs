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
		protected override void OnInitialize()
		{
			StateMachine.BeginFreeSpins.ParamedExited += (c, a) => UpdateIndicator(c);
			StateMachine.FreeSpinRecovery.ParamedEntered += (c, a) => UpdateIndicator(c);
			StateMachine.GiftSpinRecovery.ParamedEntered += (c, a) => UpdateIndicator(c);
			StateMachine.MakeRequest.ParamedEntering += (c, a) => UpdateIndicator(c);
			StateMachine.FreeSpin.ParamedEntered += UpdateIndicator;
			StateMachine.GiftSpin.ParamedEntered += UpdateIndicator;

			StateMachine.BonusToFreeSpin.Triggered += a => UpdateIndicator(StateMachine.BonusToFreeSpin.CurrentResponse);
			StateMachine.BonusToGiftSpin.Triggered += a => UpdateIndicator(StateMachine.BonusToGiftSpin.CurrentResponse);
			StateMachine.BonusToBeginGiftSpin.Triggered += a => UpdateIndicator(StateMachine.BonusToGiftSpin.CurrentResponse);

			StateMachine.EndOfFreeSpins.Entered += HideIndicator;
			StateMachine.Bonus.Entering += HideIndicator;
			StateMachine.Scatter.Entering += HideIndicator;
		}

		protected virtual void HideIndicator()
		{
			DispatchBubblingEvent(new EndFreeSpinsEvent());
		}

		protected virtual void UpdateIndicator(SpinResponseEx response)
		{
			if (GameEnvironment.SlotState.IsFreespins)
			{
				DispatchBubblingEvent(new OnFreeSpinEvent(response.FreeSpins.Count));
			}
		}

		protected void UpdateIndicator(SpinResponseEx current, SpinResponseEx previous)
		{
			if (previous != null && previous.FreeSpins.Count == 0 && current.FreeSpins.Count > 0)
			{
				UpdateIndicator(current);
			}
		}
	}
}
