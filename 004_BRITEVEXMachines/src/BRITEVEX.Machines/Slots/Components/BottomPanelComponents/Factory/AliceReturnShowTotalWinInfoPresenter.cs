/*
 * Animates the bottom-panel total win and, before each animation, notifies sync listeners with the
 * previous and new values. Outside free spins it shows the win that is passed in. During free
 * spins, excluding gift free spins, it ignores that value and shows the current response's
 * FreeSpinsAmount plus InitialFsWinAmount. The StartFreeSpins subscription made in the constructor
 * is removed in OnDispose. Two constructor flags change the behaviour: one resets the display to
 * zero when free spins start, and the other stops zero resets from clearing the total during free
 * spins.
 */
using Evtero;
using ReelsEngine.BaseGame.StateMachine;
using BRITEVEX.EventBusExtensions.Params.SlotSyncEvents;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    public class AliceReturnShowTotalWinInfoPresenter : ShowTotalWinInfoPresenter
    {
	    private readonly GameStateMachine<SpinResponseEx> _stateMachine;
	    private readonly SlotStateProvider _slotState;
					private readonly IReelStateProvider _reelStateProvider;
					/// <summary>
					/// When true, the start of free spins triggers a reset to zero through
					/// ReelStateProviderOnStartSpins.
					/// </summary>
					private readonly bool _isAmountFs;
					/// <summary>
					/// When true, a zero value that arrives during free spins is dropped, so the
					/// running free-spin total stays on screen.
					/// </summary>
					private readonly bool _isNotResetOnRetriger;

		public AliceReturnShowTotalWinInfoPresenter(ITotalWinInfoBlock infoBlock, IReelStateProvider reelStateProvider,
			IFramePulse framePulse, BetManager betManager, GameStateMachine<SpinResponseEx> stateMachine,
			SlotStateProvider slotState, bool isAmountFs = false, bool isNotResetOnRetriger = false)
			: base(infoBlock, reelStateProvider, framePulse, betManager)
		{
		    _stateMachine = stateMachine;
		    _slotState = slotState;
						_reelStateProvider = reelStateProvider;
						_reelStateProvider.StartFreeSpins += ReelStateProviderOnStartSpins;
						_isAmountFs = isAmountFs;
						_isNotResetOnRetriger = isNotResetOnRetriger;
						}

				/// <summary>
				/// Any value below 0.01 counts as zero. During free spins the value matters only
				/// for that check. For example, SetTotalWin(5) with FreeSpinsAmount 120 and
				/// InitialFsWinAmount 30 shows 150.
				/// </summary>
				public override void SetTotalWin(double value)
				{
						// This runs before the zero branch, so a suppressed reset neither notifies
						// listeners nor moves the animator.
						if (_isNotResetOnRetriger && IsFreeSpins() && value < 0.01)
						{
								return;
						}
						if (value < 0.01)
						{
								SlotSyncNotificationStatement.Execute(new TotalWinUpdatingInfo(ProgressAnimator.LastValue, value));
								// Zero is applied with a second argument of 0, while nonzero
								// amounts use 500.
								ProgressAnimator.Animate(0.0, 0.0f);
								return;
						}
						var amount = IsFreeSpins() ? _stateMachine.MakeRequest.CurrentResponse.FreeSpinsAmount + _stateMachine.MakeRequest.CurrentResponse.InitialFsWinAmount : value;
						SlotSyncNotificationStatement.Execute(new TotalWinUpdatingInfo(ProgressAnimator.LastValue, amount));
						ProgressAnimator.Animate(amount, 500f);
				}

				/// <summary>
				/// Outside free spins, the running animation is disposed and the display is reset
				/// at the start of each spin. During free spins the display is updated only when
				/// the current response is a StartGameResponseEx; otherwise the shown total is left
				/// alone.
				/// </summary>
				protected override void OnSpinRequest()
				{
						if (!IsFreeSpins())
						{
								ProgressAnimator.Dispose();
								SetTotalWin(0);
								return;
						}
						var startGameResponse = _stateMachine.MakeRequest.CurrentResponse as StartGameResponseEx;
						if (startGameResponse != null)
						SetTotalWin(startGameResponse.FreeSpinsAmount + startGameResponse.InitialFsWinAmount);
				}

				/// <summary>
				/// Gift free spins count as normal spins here, so they show the value passed in and
				/// reset on each spin.
				/// </summary>
				protected bool IsFreeSpins()
        {
            return _slotState.IsFreespins && !_slotState.IsGiftFreeSpins;
        }

				/// <summary>
				/// Only wins above 0.01 are pushed, so a losing spin leaves the display as it is.
				/// </summary>
				protected override void OnEndSpins()
				{
						if (SpinResponse != null && SpinResponse.WinAmount > 0.01)
				    {
								SetTotalWin(SpinResponse.WinAmount);
						}
				}

				/// <summary>
				/// Handles StartFreeSpins. It does nothing unless the amount flag was set. Its zero
				/// reset is itself dropped when the no-reset-on-retrigger flag is also set and free
				/// spins are already active.
				/// </summary>
				private void ReelStateProviderOnStartSpins()
				{
						if (!_isAmountFs)
						{
								return;
						}
						SetTotalWin(0.0);
				}

				/// <summary>
				/// Unsubscribes before the base teardown so that a late StartFreeSpins cannot reach
				/// a disposed animator.
				/// </summary>
				protected override void OnDispose()
        {
						_reelStateProvider.StartFreeSpins -= ReelStateProviderOnStartSpins;
						base.OnDispose();
				}
    }
}
