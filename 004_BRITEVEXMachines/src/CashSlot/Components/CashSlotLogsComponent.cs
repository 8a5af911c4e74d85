/*
 * Writes debug log lines for lifecycle signals of the respin slot: view context locks and unlocks,
 * entries and exits of several state-machine states, general respin start and stop, reel engines
 * stopping, and the raw server response after each request. The contexts are cast in OnInitialize,
 * the handlers attach in OnStart and detach in OnStop, so OnInitialize must run before OnStart.
 * OnStop has to remove exactly what OnStart added. The component only logs and changes no game
 * state.
 */
using Newtonsoft.Json;
using SYDENOR.Common.Logging;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Respin;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.UI;
using XLog;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents
{
    public class CashSlotLogsComponent : SlotComponentBase
    {
        /// <summary>
        /// Cached as MachinesViewContext in OnInitialize because ContextLocked and ContextUnlocked
        /// are subscribed on that type.
        /// </summary>
        private MachinesViewContext _globalViewContext;
        private MachinesViewContext _gameViewContext;

        /// <summary>
        /// Injected reel engine component; only its SlotsStopped event is used here.
        /// </summary>
        private readonly MultiEngineReelEngineComponent _multiEngineReelEngineComponent;

        public CashSlotLogsComponent(MultiEngineReelEngineComponent multiEngineReelEngineComponent)
        {
            _multiEngineReelEngineComponent = multiEngineReelEngineComponent;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // A direct cast rather than `as`, so a context of another type throws
            // InvalidCastException at initialization instead of giving a null reference later in
            // OnStart.
            _globalViewContext = (MachinesViewContext) GlobalViewContext;
            _gameViewContext = (MachinesViewContext) GameViewContext;
        }

        protected override void OnStart()
        {
            base.OnStart();

            _globalViewContext.ContextLocked += GlobalViewContextOnContextLocked;
            _globalViewContext.ContextUnlocked += GlobalViewContextOnContextUnlocked;

            _gameViewContext.ContextLocked += GameViewContextOnContextLocked;
            _gameViewContext.ContextUnlocked += GameViewContextOnContextUnlocked;

            // The cast ties this component to ExtendedRespinGameStateMachine<SpinResponseEx> and
            // throws for any other machine. OnStop repeats the same cast so it detaches from the
            // same states it attached to here.
            var extendedRespinGameStateMachine = ((ExtendedRespinGameStateMachine<SpinResponseEx>) StateMachine);
            extendedRespinGameStateMachine.Stop.Entered += StopOnEntered;
            extendedRespinGameStateMachine.Stop.Exited += StopOnExited;
            extendedRespinGameStateMachine.Idle.Entered += IdleOnEntered;            
            extendedRespinGameStateMachine.EndOfRespins.Entered += EndOfRespinsOnEntered;
            extendedRespinGameStateMachine.EndOfRespins.Exited += EndOfRespinsOnExited;
            extendedRespinGameStateMachine.MakeRequest.Exited += MakeRequestOnExited;

            GameEnvironment.SlotState.StartGeneralRespin += SlotStateOnStartGeneralRespin;
            GameEnvironment.SlotState.StopGeneralRespin += SlotStateOnStopGeneralRespin;

            _multiEngineReelEngineComponent.SlotsStopped += MultiEngineReelEngineComponentOnSlotsStopped;
        }


        protected override void OnStop()
        {
            // Each removal mirrors an addition in OnStart. A handler left attached keeps this
            // component referenced by the publisher and keeps logging after the stop. base.OnStop
            // runs last here, after detaching, while base.OnStart runs first.
            _globalViewContext.ContextLocked -= GlobalViewContextOnContextLocked;
            _globalViewContext.ContextUnlocked -= GlobalViewContextOnContextUnlocked;

            _gameViewContext.ContextLocked -= GameViewContextOnContextLocked;
            _gameViewContext.ContextUnlocked -= GameViewContextOnContextUnlocked;

            var extendedRespinGameStateMachine = ((ExtendedRespinGameStateMachine<SpinResponseEx>)StateMachine);
            extendedRespinGameStateMachine.Stop.Entered -= StopOnEntered;
            extendedRespinGameStateMachine.Stop.Exited -= StopOnExited;
            extendedRespinGameStateMachine.Idle.Entered -= IdleOnEntered;            
            extendedRespinGameStateMachine.EndOfRespins.Entered -= EndOfRespinsOnEntered;
            extendedRespinGameStateMachine.EndOfRespins.Exited -= EndOfRespinsOnExited;
            extendedRespinGameStateMachine.MakeRequest.Exited -= MakeRequestOnExited;

            GameEnvironment.SlotState.StartGeneralRespin -= SlotStateOnStartGeneralRespin;
            GameEnvironment.SlotState.StopGeneralRespin -= SlotStateOnStopGeneralRespin;

            _multiEngineReelEngineComponent.SlotsStopped -= MultiEngineReelEngineComponentOnSlotsStopped;

            base.OnStop();
        }

        private void StopOnEntered()
        {
            Log.Debug(LogCategory.Machine, "CashSlotLogsComponent. Stop.Entered fired");
        }

        private void StopOnExited()
        {
            Log.Debug(LogCategory.Machine, "CashSlotLogsComponent. Stop.Exited fired");
        }

        private void IdleOnEntered()
        {
            Log.Debug(LogCategory.Machine, "CashSlotLogsComponent. Idle.Entered fired");
        }

        private void EndOfRespinsOnEntered() 
        {
            Log.Debug(LogCategory.Machine, "CashSlotLogsComponent. EndOfRespins.Entered fired");
        }

        private void EndOfRespinsOnExited()
        {
            Log.Debug(LogCategory.Machine, "CashSlotLogsComponent. EndOfRespins.Exited fired");
        }

        private void SlotStateOnStartGeneralRespin(SpinResponseEx spinResponseEx)
        {
            Log.Debug(LogCategory.Machine, "CashSlotLogsComponent. StartGeneralRespin fired");            
        }

        private void SlotStateOnStopGeneralRespin(SpinResponseEx spinResponseEx)
        {
            Log.Debug(LogCategory.Machine, "CashSlotLogsComponent. StopGeneralRespin fired");            
        }

        private void GlobalViewContextOnContextUnlocked()
        {
            Log.Debug(LogCategory.Machine, "CashSlotLogsComponent. GlobalViewContext is unlocked");
        }

        private void GlobalViewContextOnContextLocked()
        {
            Log.Debug(LogCategory.Machine, "CashSlotLogsComponent. GlobalViewContext is locked");            
        }

        private void GameViewContextOnContextUnlocked()
        {
            Log.Debug(LogCategory.Machine, "CashSlotLogsComponent. GameViewContext is unlocked");            
        }

        private void GameViewContextOnContextLocked()
        {
            Log.Debug(LogCategory.Machine, "CashSlotLogsComponent. GameViewContext is locked");            
        }
        
        /// <summary>
        /// engineInfo.Index names the engine whose reels stopped. A null engineInfo would throw
        /// here.
        /// </summary>
        private void MultiEngineReelEngineComponentOnSlotsStopped(EngineInfo engineInfo)
        {
            Log.Debug(LogCategory.Machine, $"CashSlotLogsComponent. SlotsStopped fired reel engine id '{engineInfo.Index}'");            
        }

        /// <summary>
        /// Serializes the whole raw response with Newtonsoft's JsonConvert each time MakeRequest
        /// exits, so each log entry grows with the response size. A null CurrentResponse would
        /// throw NullReferenceException here.
        /// </summary>
        private void MakeRequestOnExited()
        {
            Log.Debug(LogCategory.Machine, JsonConvert.SerializeObject(CurrentResponse.RawResponse));
        }

        /// <summary>
        /// One static logger, named after the component and shared by all instances. Static
        /// initialization creates it before any handler can run.
        /// </summary>
        private static readonly Logger Log = LogManager.Default.GetLogger("CashSlotLogsComponent");
    }
}
