/*
 * Builds the free-spin animation plans for Moon Huntress. Every gift and regular free-spin win
 * animation is a series that plays the stack animations first and then the line animation. The
 * stack animation builder is created in OnInitialize from the game environment and the event
 * aggregator, and each Create method uses it. Reel stops use MoonHuntressSlotStopAction in
 * free-spin mode, which lowers the anticipation threshold by one icon. Scatter wins play
 * ScatterLineAction with the looping "repeated" animation and the free-spin config and sounds.
 */
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines.Animations;
using Evtero.Actions;

namespace BRITEVEX.Machines.Slots.Games.Game340.Animations
{
    internal class MoonHuntressFreeSpinAnimationComponent : FreespinAnimationWildsComponent
    {
        /// <summary>
        /// Kept only so it can be passed to the stack animation builder.
        /// </summary>
        private readonly MachinesEventAggregator _aggregator;

        /// <summary>
        /// Null until OnInitialize runs; the animation methods below dereference it.
        /// </summary>
        private MoonHuntressStackAnimationBuilder _builder;

        public MoonHuntressFreeSpinAnimationComponent(MachinesEventAggregator aggregator)
        {
            this._aggregator = aggregator;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Built after base.OnInitialize from the environment's reel engine and icon model.
            this._builder = new MoonHuntressStackAnimationBuilder(this.GameEnvironment.ReelEngine, this.GameEnvironment.IconModel, this._aggregator);
        }

        protected override AbstractIntervalAction CreateGiftFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            // The stack animations finish before the no-win line action starts. Gift spins use
            // GiftSpinConfig together with the free-spin win sound and FsSound.
            return new SeriesAction(
                this._builder.BuildStackAnimations(response.ViewReels, response.WinLines),
                new FreeSpinNoWinLineAction(
                    this.GameEnvironment.ReelEngine,
                    response.ViewReels,
                    response.WinLines,
                    this.GameEnvironment.LineModel,
                    this.GameEnvironment.LineRenderObject,
                    this.GameEnvironment.GameConfig.GiftSpinConfig,
                    this.GameEnvironment.FreeSpinSoundModel.GetWinSound(),
                    this.FsSound));
        }

        protected override AbstractIntervalAction CreateFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            // Prepends the stack animations to the inherited free-spin animation, so the base
            // behaviour stays unchanged after them.
            return new SeriesAction(
                this._builder.BuildStackAnimations(response.ViewReels, response.WinLines),
                base.CreateFreeSpinAnimation(apb, response));
        }

        protected override AbstractIntervalAction CreateSlotStopAction(
            SpinResponseEx response,
            ReelsEngine.BaseGame.Config.ISpinConfig spinConfig,
            ReelsEngine.IReelSoundModel soundModel)
        {
            // Uses the regular spin config and sound model instead of the spinConfig and
            // soundModel arguments. The final true enables free-spin mode, so CollectParams needs
            // one icon fewer to keep anticipating.
            return new MoonHuntressSlotStopAction(
                this.GameEnvironment.ReelEngine,
                response.ViewReels,
                this.GetRegularSpinConfig(),
                this.GameEnvironment.GameConfig.AnticipationConfig,
                this.GetRegularSoundModel(),
                this.GameEnvironment.AnticipatorActivator,
                this.Params.ScatterIcons,
                this.GameEnvironment.Sounds,
                true);
        }

        protected override AbstractIntervalAction CreateScatterAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            // The "repeated" key names the looping copy of the scatter's default actions that
            // MoonHuntressIconModel registers.
            return new ScatterLineAction(
                    this.GameEnvironment.ReelEngine,
                    response.ViewReels,
                    response.WinLines,
                    this.GameEnvironment.LineModel,
                    this.GameEnvironment.LineRenderObject,
                    this.GameEnvironment.GameConfig.FreeSpinConfig,
                    animation: "repeated",
                    winLinesSound: this.GameEnvironment.FreeSpinSoundModel.GetWinSound(),
                    spinSound: this.GameEnvironment.FreeSpinSoundModel.GetStartSpinSound(),
                    scatterIcons: this.Params.ScatterIcons);
        }

    }
}
