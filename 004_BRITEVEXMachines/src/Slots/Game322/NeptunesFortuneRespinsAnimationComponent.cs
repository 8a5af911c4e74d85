/*
 * Supplies the Game322 respins presentation. The builder component wires a
 * NeptunesFortuneRespinsAnimationBuilder from the game environment, and the animation component
 * maps each respins transition to a plan built from it. Recovery, win and counter plans run in
 * sequence, while the first stop into respins runs the intro in parallel with the reel stop.
 * Respin phases use the free-spin config and sound model; the one exception is the intro, which
 * stops the regular model's start sound.
 */
using Evtero;
using Evtero.Actions;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Components;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.RespinsSlot;

namespace BRITEVEX.Machines.Slots.Games.Game322
{
    internal class NeptunesFortuneRespinsAnimationBuilderComponent : RespinsAnimationBuilderComponent
    {
        private readonly MachinesEventAggregator _eventAggregator;

        public NeptunesFortuneRespinsAnimationBuilderComponent(MachinesEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        /// <summary>
        /// Creates a new scene activator and wild activator on each call. The wild activator gets
        /// the reel engine and a fixed table in which keys 2, 3, 13 and 14 map to 16 or 17.
        /// </summary>
        protected override IRespinsAnimationBuilder CreateBuilder()
        {
            BaseActionPlanBuilder actionPlanBuilder = GameEnvironment.GetActionPlanBuilder<BaseActionPlanBuilder>();
            NeptunesFortuneRespinsActivator activator = new NeptunesFortuneRespinsActivator(GameEnvironment.RootScene, GameEnvironment.Sounds);
            NeptunesFortuneRespinsWildActivator wildActivator = new NeptunesFortuneRespinsWildActivator(GameEnvironment.ReelEngine,
                new System.Collections.Generic.Dictionary<int, int>
                {
                    { 2, 16 },
                    { 3, 17 },
                    { 13, 16 },
                    { 14, 17 },
                });
            return new NeptunesFortuneRespinsAnimationBuilder(actionPlanBuilder, activator, wildActivator, _eventAggregator);
        }
    }

    internal class NeptunesFortuneRespinsAnimationComponent : RespinsAnimationComponent
    {
        public NeptunesFortuneRespinsAnimationComponent(NeptunesFortuneRespinsAnimationBuilderComponent animationBuilderComponent)
            : base(animationBuilderComponent)
        {
        }

        /// <summary>
        /// Restores the respins screen and wilds, then shows the respin count from the current
        /// response.
        /// </summary>
        protected override AbstractIntervalAction RespinsRecoveryAnimation(SpinResponseEx current, IRespinsAnimationBuilder builder)
        {
            return new SequenceAction(
                builder.BuildRespinRecoveryAnimation(current.ViewReels, current.RestoredIconsIndexes),
                builder.BuildRespinCounterAnimation(current.RespinCount)
                );
        }

        protected override AbstractIntervalAction RespinsToMakeRequestAnimation(IRespinsAnimationBuilder builder)
        {
            return builder.BuildStartRespinPlan(GameEnvironment.GameConfig.FreeSpinConfig, GameEnvironment.FreeSpinSoundModel, GameEnvironment.GameConfig.AnticipationConfig);
        }

        /// <summary>
        /// Runs the intro and the reel stop together. The intro stops the start sound taken from
        /// the regular spin sound model, while the stop plan uses the free-spin one.
        /// </summary>
        protected override AbstractIntervalAction MakeRequestToStopBeginRespinsAnimation(SpinResponseEx current, IRespinsAnimationBuilder builder)
        {
            return new ParallelAction(
                builder.BuildBeginRespinAnimation(GameEnvironment.GameConfig.FreeSpinConfig, GameEnvironment.RegularSpinSoundModel),
                builder.BuildStopRespinPlan(current.ViewReels, GameEnvironment.ReelEngine, GameEnvironment.GameConfig.AnticipationConfig,
                    GameEnvironment.GameConfig.FreeSpinConfig, GameEnvironment.FreeSpinSoundModel)
                );
        }

        protected override AbstractIntervalAction StopToBeginRespinsAnimation(SpinResponseEx current, IRespinsAnimationBuilder builder)
        {
            return new SequenceAction(
                builder.BuildRespinWinAnimation(current.WinLines, current.ViewReels, GameEnvironment.GameConfig.FreeSpinConfig, GameEnvironment.FreeSpinSoundModel),
                builder.BuildRespinCounterAnimation(current.RespinCount)
                );
        }

        /// <summary>
        /// Only the reels stop here, and the intro is not repeated.
        /// </summary>
        protected override AbstractIntervalAction MakeRequestToStopRespinsAnimation(SpinResponseEx current, IRespinsAnimationBuilder builder)
        {
            return builder.BuildStopRespinPlan(current.ViewReels, GameEnvironment.ReelEngine, GameEnvironment.GameConfig.AnticipationConfig,
                GameEnvironment.GameConfig.FreeSpinConfig, GameEnvironment.FreeSpinSoundModel);
        }

        /// <summary>
        /// Plays the win lines with wilds, then the updated respin count, the same as
        /// StopToBeginRespinsAnimation.
        /// </summary>
        protected override AbstractIntervalAction StopToRespinsAnimation(SpinResponseEx current, IRespinsAnimationBuilder builder)
        {
            return new SequenceAction(
                builder.BuildRespinWinAnimation(current.WinLines, current.ViewReels, GameEnvironment.GameConfig.FreeSpinConfig, GameEnvironment.FreeSpinSoundModel),
                builder.BuildRespinCounterAnimation(current.RespinCount));
        }

        /// <summary>
        /// Resets the respins screen and applies wilds first, then plays line wins only when the
        /// response has free spins.
        /// </summary>
        protected override AbstractIntervalAction StopToEndRespinsAnimation(SpinResponseEx current, IRespinsAnimationBuilder builder)
        {
            return new SequenceAction(
                builder.BuildEndOfRespinAnimation(current.ViewReels),
                builder.BuildLastWinAnimation(current.WinLines, current.ViewReels, current.FreeSpins.Count, GameEnvironment.GameConfig.FreeSpinConfig, GameEnvironment.FreeSpinSoundModel));
        }
    }
}
