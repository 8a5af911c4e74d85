/*
 * Builds the scatter line animation and the stop and anticipation step for a machine with several
 * reel engines, running one action per engine in parallel. Every per-engine argument is taken by
 * the same index i from lists held in the injected components. Engine i is therefore paired with
 * its own view reels, win lines, line model, renderer, game config, slot params and anticipator.
 */
using Evtero.Actions.Interval;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using BRITEVEX.Machines.Slots.Components.Actions.Stop;
using BRITEVEX.Machines.Slots.Components.Actions.Animations;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine.Animations
{
    internal class MultiEngineScatterAnimationComponent : ScatterAnimationComponent
    {
        /// <summary>
        /// These lists are indexed by engine position, so each needs an entry for every engine in
        /// ReelEngineComponent.ReelEngines.
        /// </summary>
        protected readonly MultiEngineReelConfigComponent ConfigComponent;
        protected readonly MultiEngineReelEngineComponent ReelEngineComponent;
        protected readonly MultiEngineAnticipatorActivatorComponentBase AnticipatorActivatorComponent;
        protected readonly MultiEngineLineModelComponent LineModelComponent;
        protected readonly MultiEngineLineRendererComponent LineRendererComponent;
        protected readonly MultiEngineResponseHolderComponent ResponseHolder;

        public MultiEngineScatterAnimationComponent(
            MultiEngineReelConfigComponent configComponent,
            MultiEngineReelEngineComponent reelEngineComponent,
            MultiEngineAnticipatorActivatorComponentBase anticipatorActivatorComponent,
            MultiEngineLineModelComponent lineModelComponent,
            MultiEngineLineRendererComponent lineRendererComponent,
            MultiEngineResponseHolderComponent responseHolder)
        {
            ConfigComponent = configComponent;
            ReelEngineComponent = reelEngineComponent;
            AnticipatorActivatorComponent = anticipatorActivatorComponent;
            LineModelComponent = lineModelComponent;
            LineRendererComponent = lineRendererComponent;
            ResponseHolder = responseHolder;
        }

        /// <summary>
        /// The regular-or-autospin spin config is chosen per engine from the shared slot state and
        /// that engine's game config. The win and start-spin sounds come from the regular sound
        /// model for every engine, and the scatter icons come from that engine's slot params.
        /// </summary>
        protected override AbstractIntervalAction BuildScatterLineAnimation(BaseActionPlanBuilder apb, SpinResponseEx r)
        {
            return MultiEngineUtils.CreateAllEnginesParallelAction(ReelEngineComponent.ReelEngines, i =>
                new ScatterLineAction(
                    ReelEngineComponent.ReelEngines[i],
                    ResponseHolder.SubViewReels[i],
                    ResponseHolder.SubWinLines[i],
                    LineModelComponent.LineModels[i],
                    LineRendererComponent.LineRenderObjects[i],
                    MultiEngineUtils.GetRegularOrAutospinSpinConfig(GameEnvironment.SlotState, ConfigComponent.GameConfigs[i]),
                    "repeated",
                    GetRegularSoundModel().GetWinSound(),
                    GetRegularSoundModel().GetStartSpinSound(),
                    ConfigComponent.SlotsParams[i].ScatterIcons));
        }

        /// <summary>
        /// Each engine's stop action also gets its own anticipation config and its own anticipator
        /// activator, so anticipation is set up engine by engine.
        /// </summary>
        protected override AbstractIntervalAction CheckAnticipationsBehavior(BaseActionPlanBuilder apb, SpinResponseEx r)
        {
            return MultiEngineUtils.CreateAllEnginesParallelAction(ReelEngineComponent.ReelEngines, i =>
                new SlotStopAction(
                    ReelEngineComponent.ReelEngines[i],
                    ResponseHolder.SubViewReels[i],
                    MultiEngineUtils.GetRegularOrAutospinSpinConfig(GameEnvironment.SlotState, ConfigComponent.GameConfigs[i]),
                    ConfigComponent.GameConfigs[i].AnticipationConfig,
                    GetRegularSoundModel(),
                    AnticipatorActivatorComponent.AnticipatorActivators[i]));
        }
    }
}
