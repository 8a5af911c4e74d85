/*
 * Ties the default reel start and stop to the spin request states of the game state machine. When
 * BeginMakeRequest is entered it hands the current and previous spin responses to
 * ProccessStartRequest, and when MakeRequest is exited it hands them to ProccessStopRequest. The
 * handlers are attached in OnStart and detached in OnStop, so reel actions are only built while
 * the component is running.
 */
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.StateMachine.States;
using ReelsEngine.BaseGame.States;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Data.Stop;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Data.Summer;
using Evtero;
using Evtero.Components.Common.ReelActionsModule.ReelActionInfo;
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.DefaultBehavior
{
    /// <summary>Orchestrates ONLY slot's default behavior of starting and stopping the reels.</summary>
    public class ReelsActionDataBuilderComponent : ReelsActionDataBuilderPassiveLogicComponent
    {
        protected override void OnStart()
        {
            base.OnStart();

            GameEnvironment.GameStateMachine.BeginMakeRequest.ParamedEntering     += MakeRequestOnParamedEntering;
            ((ResponseState<SpinResponseEx>)GameEnvironment.GameStateMachine.MakeRequest).ParamedExited += MakeRequestOnParamedExited;
        }

        protected override void OnStop()
        {
            // Handlers are detached before base.OnStop runs, so no spin event can reach the base
            // processing after it has shut down.
            GameEnvironment.GameStateMachine.BeginMakeRequest.ParamedEntering     -= MakeRequestOnParamedEntering;
            ((ResponseState<SpinResponseEx>)GameEnvironment.GameStateMachine.MakeRequest).ParamedExited -= MakeRequestOnParamedExited;

            base.OnStop();
        }

        private void MakeRequestOnParamedEntering(SpinResponseEx current, SpinResponseEx previous)
        {
            ProccessStartRequest(current, previous);
        }

        private void MakeRequestOnParamedExited(SpinResponseEx current, SpinResponseEx previous)
        {
            ProccessStopRequest(current, previous);
        }
    }
}
