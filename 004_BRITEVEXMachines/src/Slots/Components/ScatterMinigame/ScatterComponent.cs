/*
 * Drives the scatter free-spin bonus. Subclasses react when the state machine enters the scatter
 * state and call ShowScatter to open the pick popup behind a loading overlay. A valid server
 * response turns the current spin into the start of free spins and resumes spinning. The scatter
 * state is watched from OnStart until OnStop.
 */
using System;
using ReelsEngine.BaseGame.StateMachine.States;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Components.ScatterMinigame.FreeSpins;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Components.ScatterMinigame
{
	internal abstract class ScatterComponent : SlotComponentBase
	{
		protected readonly ScatterMinigameRequestorComponent MinigameRequestorComponent;
		protected readonly IOverlayFactory LoadingOverlayFactory;
        protected readonly MachinesUIFactory UiFactory;
        
		public ScatterComponent(
			ScatterMinigameRequestorComponent minigameRequestorComponent,
			IOverlayFactory loadingOverlayFactory,
            MachinesUIFactory uiFactory)
		{
			MinigameRequestorComponent = minigameRequestorComponent;
			LoadingOverlayFactory = loadingOverlayFactory;
            UiFactory = uiFactory;
		}

		protected override void OnStart()
		{
			StateMachine.Scatter.ParamedEntered += ScatterParamedEntered;
		}

		protected override void OnStop()
		{
			StateMachine.Scatter.ParamedEntered -= ScatterParamedEntered;
		}

		protected virtual async void ShowScatter<T>(SpinResponseEx current)
			where T : ScatterFreeSpinPopup
		{
			SetViewContext(GameViewContext);

			var result = await this.CreateAndShowPopup<ScatterFreeSpinPopupResult>(
				LoadingOverlayFactory,
				() => ShowPopup<T>());

            // Any outcome other than a completed operation carrying a non-null server response
            // sends the player back to the arena instead.
            if(result.IsCompleted && result.Result != null && result.Result.Response != null)
            {
                ProcessResult(current, result);
            }
            else
            {
                DispatchBubblingEvent(BackToArenaEvent.Default);
            }
        }

		protected virtual void ProcessResult(SpinResponseEx currentResponse, OperationResult<ScatterFreeSpinPopupResult> result)
		{
			var bonusResult = result.Result;

			// The spin response is rewritten before StateMachine.Resume, so the resumed flow sees
			// a starting, non-gift free-spin run rather than a pending scatter.
			currentResponse.FreeSpins.Count = bonusResult.Response.TotalFreeSpinCount;
			currentResponse.FreeSpins.IsGift = false;
			currentResponse.FreeSpins.IsBegin = true;
			currentResponse.IsScatter = false;
			currentResponse.FreeSpinsMultiplier = bonusResult.Response.WinFreeSpinsMultiplier;

			StateMachine.Resume();

			// After resuming, the parent is told how many free spins were won, and a spin is
			// started downward.
			Parent.DispatchBubblingEvent(new OnFreeSpinEvent(bonusResult.Response.WinFreeSpinsCount));
			Parent.DispatchDivingEvent(new DoSpinEvent(true));
		}

		protected abstract void ScatterParamedEntered(SpinResponseEx current, SpinResponseEx previous);
		protected abstract AbstractScatterPopupScene CreatePopupScene();

		private Popup<ScatterFreeSpinPopupResult> ShowPopup<T>() where T : ScatterFreeSpinPopup
        {
            // Each popup gets a fresh scene from CreatePopupScene, and this component acts as the
            // requestor for its server call.
            var popup = UiFactory.CreateAndInitialize<T>(ResourceManager);
            return popup
                .WithScene(CreatePopupScene())
				.WithParameters(MinigameRequestorComponent);
        }
	}
}
