/*
 * Supplies the regular and autospin animations of a multi-engine slot, building each one per reel
 * engine through MultiEngineUtils.CreateAllEnginesParallelAction. Index i picks that engine's
 * reels, view reels, win lines, line model, renderer, anticipator and config. OnInitialize adds a
 * wait-for-stop step. Entering MakeRequest creates it, and the ImmediatelyStopToStop transition
 * hands back the action created there. The line, start and stop overrides read sub-results from
 * ResponseHolder. The line, start-spin and stop actions choose regular or autospin configs from
 * GameEnvironment.SlotState; the autospin line action uses each engine's FreeSpinConfig.
 */
using Evtero.Actions;
using Evtero.Actions.Interval;
using ReelsEngine.BaseGame;
using Evtero.Fsm;
using static ReelsEngine.BaseGame.ActionPlans;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Actions;
using BRITEVEX.Machines.Slots.Components.Actions.Animations;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using BRITEVEX.Machines.Slots.Components.Actions.Stop;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine.Animations
{
    internal class MultiEngineRegularSpinAnimationComponent : RegularSpinAnimationComponent
    {
        protected readonly MultiEngineReelConfigComponent ConfigComponent;
        protected readonly MultiEngineReelEngineComponent ReelEngineComponent;
        protected readonly MultiEngineAnticipatorActivatorComponentBase AnticipatorActivatorComponent;
        protected readonly MultiEngineLineModelComponent LineModelComponent;
        protected readonly MultiEngineLineRendererComponent LineRendererComponent;
        protected readonly MultiEngineResponseHolderComponent ResponseHolder;

        public MultiEngineRegularSpinAnimationComponent(
                MultiEngineReelConfigComponent configComponent,
                MultiEngineReelEngineComponent reelEngineComponent,
                MultiEngineAnticipatorActivatorComponentBase anticipatorActivatorComponent,
                MultiEngineLineModelComponent lineModelComponent,
                MultiEngineLineRendererComponent lineRendererComponent,
                MultiEngineResponseHolderComponent responseHolder)
            : base()
        {
            ConfigComponent = configComponent;
            this.ReelEngineComponent = reelEngineComponent;
            this.AnticipatorActivatorComponent = anticipatorActivatorComponent;
            this.LineModelComponent = lineModelComponent;
            this.LineRendererComponent = lineRendererComponent;
            ResponseHolder = responseHolder;
        }
        
        protected override void OnInitialize()
        {
            base.OnInitialize();

            // This variable is shared by the two lambdas below. It stays null until MakeRequest
            // has been entered once, so ImmediatelyStopToStop depends on MakeRequest having run
            // first.
            AbstractIntervalAction waitForStopAction = null;
            StateMachine.MakeRequest.EnterAction = new FuncIntervalAction(() =>
            {
                // Rebuilt on every MakeRequest entry, replacing the previous spin's action with a
                // fresh Spin.WaitForSlotStop for each engine.
                waitForStopAction = MultiEngineUtils.CreateAllEnginesParallelAction(ReelEngineComponent.ReelEngines, i => Spin.WaitForSlotStop(ReelEngineComponent.ReelEngines[i]));
            });
            // The factory reads the captured variable only when invoked, so it returns the action
            // from the latest MakeRequest entry.
            StateMachine.ImmediatelyStopToStop.SetLazyAnimation<ImmediatelyStopToStop<SpinResponseEx>>(() => waitForStopAction);
        }

        /// <summary>
        /// Regular win lines per engine take a slot-state-dependent config and the wild icons from
        /// SlotsParams[i]. The win sound comes from the regular sound model, not from
        /// soundModelFactory.
        /// </summary>
        protected override AbstractIntervalAction CreateLineAnimation(BaseActionPlanBuilder apb, SpinResponseEx r, System.Func<ReelsEngine.IReelSoundModel> soundModelFactory)
        {
            return MultiEngineUtils.CreateAllEnginesParallelAction(ReelEngineComponent.ReelEngines, i => new RegularSpinLineAction(ReelEngineComponent.ReelEngines[i],
                ResponseHolder.SubViewReels[i],
                ResponseHolder.SubWinLines[i],
                LineModelComponent.LineModels[i],
                LineRendererComponent.LineRenderObjects[i],
                MultiEngineUtils.GetRegularOrAutospinSpinConfig(GameEnvironment.SlotState, ConfigComponent.GameConfigs[i]),
                "repeated",
                ConfigComponent.SlotsParams[i].WildIcons,
                GetRegularSoundModel().GetWinSound()));
        }

        /// <summary>
        /// Autospin win lines use each engine's FreeSpinConfig. soundModelFactory is called inside
        /// the lambda, so it runs once for every engine action built.
        /// </summary>
        protected override AbstractIntervalAction CreateAutoSpinsLineAnimation(BaseActionPlanBuilder apb, SpinResponseEx r, System.Func<ReelsEngine.IReelSoundModel> soundModelFactory)
        {
            return MultiEngineUtils.CreateAllEnginesParallelAction(ReelEngineComponent.ReelEngines, i => new AutoSpinLineAction(ReelEngineComponent.ReelEngines[i],
                ResponseHolder.SubWinLines[i],
                LineModelComponent.LineModels[i],
                LineRendererComponent.LineRenderObjects[i],
                ConfigComponent.GameConfigs[i].FreeSpinConfig,
                soundModelFactory().GetWinSound()));
        }

        /// <summary>
        /// Starts every engine with the regular sound model's start-spin sound, that engine's
        /// anticipator and render object, and the slot-state-dependent config.
        /// </summary>
        protected override AbstractIntervalAction CreateStartSpinAction()
        {
            return MultiEngineUtils.CreateAllEnginesParallelAction(ReelEngineComponent.ReelEngines, i => new StartSpinAction(ReelEngineComponent.ReelEngines[i],
                AnticipatorActivatorComponent.AnticipatorActivators[i],
                ConfigComponent.GameConfigs[i].AnticipationConfig,
                LineRendererComponent.LineRenderObjects[i],
                GetRegularSoundModel().GetStartSpinSound(),
                MultiEngineUtils.GetRegularOrAutospinSpinConfig(GameEnvironment.SlotState, ConfigComponent.GameConfigs[i])));
        }

        /// <summary>
        /// Each engine's stop takes its view reels from ResponseHolder, the slot-state-dependent
        /// config, its anticipation config and activator, and the regular sound model.
        /// </summary>
        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponseEx r)
        {
            return MultiEngineUtils.CreateAllEnginesParallelAction(ReelEngineComponent.ReelEngines, i => new SlotStopAction(ReelEngineComponent.ReelEngines[i],
                ResponseHolder.SubViewReels[i],
                MultiEngineUtils.GetRegularOrAutospinSpinConfig(GameEnvironment.SlotState, ConfigComponent.GameConfigs[i]),
                ConfigComponent.GameConfigs[i].AnticipationConfig,
                GetRegularSoundModel(),
                AnticipatorActivatorComponent.AnticipatorActivators[i]));
        }
    }
}
