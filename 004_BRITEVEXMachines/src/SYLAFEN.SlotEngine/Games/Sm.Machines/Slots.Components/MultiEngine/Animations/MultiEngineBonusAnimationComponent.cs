/*
 * Overrides the bonus-round animations of a multi-engine slot so that each reel engine gets its
 * own stop action and its own bonus-line action. The constructor stores six per-engine holders.
 * Both overrides pass MultiEngineUtils.CreateAllEnginesParallelAction a lambda that takes an
 * engine index i and reads entry i from every holder. Each per-engine list must therefore follow
 * the order of ReelEngineComponent.ReelEngines and have an entry for every engine it indexes. Reel
 * views and win lines for an engine come from ResponseHolder, not from the response argument.
 */
using Evtero.Actions;
using Evtero.Actions.Interval;
using ReelsEngine.BaseGame;
using Evtero.Fsm;
using static ReelsEngine.BaseGame.ActionPlans;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Actions;
using BRITEVEX.Machines.Slots.Components.Actions.Animations;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using BRITEVEX.Machines.Slots.Components.Actions.Stop;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine.Animations
{
    internal class MultiEngineBonusAnimationComponent : BonusAnimationComponent
    {
        protected readonly MultiEngineReelConfigComponent ConfigComponent;
        protected readonly MultiEngineReelEngineComponent ReelEngineComponent;
        protected readonly MultiEngineAnticipatorActivatorComponentBase AnticipatorActivatorComponent;
        protected readonly MultiEngineLineModelComponent LineModelComponent;
        protected readonly MultiEngineLineRendererComponent LineRendererComponent;

        /// <summary>
        /// Supplies SubViewReels and SubWinLines per engine. The builder lambdas read them at index
        /// i, so they must hold the sub-results for the spin being animated.
        /// </summary>
        protected readonly MultiEngineResponseHolderComponent ResponseHolder;


        public MultiEngineBonusAnimationComponent(
            MultiEngineReelConfigComponent configComponent,
            MultiEngineReelEngineComponent reelEngineComponent,
            MultiEngineAnticipatorActivatorComponentBase anticipatorActivatorComponent,
            MultiEngineLineModelComponent lineModelComponent,
            MultiEngineLineRendererComponent lineRendererComponent,
            MultiEngineResponseHolderComponent responseHolder)
        {
            ConfigComponent = configComponent;
            this.ReelEngineComponent = reelEngineComponent;
            this.AnticipatorActivatorComponent = anticipatorActivatorComponent;
            this.LineModelComponent = lineModelComponent;
            this.LineRendererComponent = lineRendererComponent;
            ResponseHolder = responseHolder;
        }
        
        /// <summary>
        /// Builds a SlotStopAction for each engine from its view reels, anticipation config,
        /// anticipator activator and the regular sound model. MultiEngineUtils chooses the spin
        /// config from the current GameEnvironment.SlotState and that engine's game config.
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

        /// <summary>
        /// Builds a BonusLineAction for engine i from its reels, sub-results, line model, render
        /// object and slot-state-dependent spin config. It also passes the bonus icons in
        /// SlotsParams[i] and the regular sound model's win sound.
        /// </summary>
        protected override AbstractIntervalAction CreateBonusAnimation(BaseActionPlanBuilder apb, SpinResponseEx r)
        {
            return MultiEngineUtils.CreateAllEnginesParallelAction(ReelEngineComponent.ReelEngines, i => new BonusLineAction(ReelEngineComponent.ReelEngines[i],
                ResponseHolder.SubViewReels[i],
                ResponseHolder.SubWinLines[i], 
                LineModelComponent.LineModels[i],
                LineRendererComponent.LineRenderObjects[i],
                MultiEngineUtils.GetRegularOrAutospinSpinConfig(GameEnvironment.SlotState, ConfigComponent.GameConfigs[i]),
                "repeated",
                GetRegularSoundModel().GetWinSound(),
                ConfigComponent.SlotsParams[i].BonusIcons));
        }
    }
}
