/*
 * Turns slot lifecycle points into tooltip triggers. Each entry into the spin request state
 * dispatches SPIN_EVENT. The init animations event dispatches START_GAME_EVENT only when the
 * current response shows a plain game ahead.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.SlotEventDispatcher;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Tooltips.Implementations.Events;
using BRITEVEX.Machines.Slots.Components.Tooltips.Types;

namespace BRITEVEX.Machines.Slots.Components.Tooltips
{
  public class TooltipEventDispatcherComponent : SlotComponentBase
  {
    protected override void OnStart()
    {
      base.OnStart();
      // Added on start and removed on stop, so spins trigger tooltips only while the component
      // runs.
      this.StateMachine.BeginMakeRequest.ParamedEntering += new global::ReelsEngine.BaseGame.StateMachine.States.StateParamedAction<SpinResponseEx>(this.OnSpin);
    }

    protected override void OnStop()
    {
      this.StateMachine.BeginMakeRequest.ParamedEntering -= new global::ReelsEngine.BaseGame.StateMachine.States.StateParamedAction<SpinResponseEx>(this.OnSpin);
      base.OnStop();
    }

    protected override bool HandleEvent(IEvent e)
    {
      if (e.IsSimpleEvent("AddInitAnimationsEvent"))
      {
        this.OnStartGame(this.CurrentResponse);
      }

      return base.HandleEvent(e);
    }

    private static bool IsMinigame(SpinResponseEx current)
    {
      // Scatter alone is not enough: the scatter type must be one of these three values.
      return current.Scatter && (current.ScatterType == "MINI_GAME" || current.ScatterType == "PAYING" || current.ScatterType == "PAYING_WITHOUT_CHOOSE");
    }

    private void OnStartGame(SpinResponseEx current)
    {
      // For example, a response with Bonus set, or one whose next spin is a respin, dispatches
      // nothing.
      if (current.Spin.NextSpinWillBeRegular && 
          !current.Respin.NextSpinWillBeRespin && 
          !current.Bonus && 
          !IsMinigame(current)) 
      {
        this.GameEnvironment.SlotEventDispatcher.Dispatch(
          new TooltipTriggerEvent("START_GAME_EVENT", new TooltipDto())
        );
      }
    }

    private void OnSpin(SpinResponseEx current, SpinResponseEx previous)
    {
      this.GameEnvironment.SlotEventDispatcher.Dispatch(
        new TooltipTriggerEvent("SPIN_EVENT", new TooltipDto())
      );
    }
  }
}
