/*
 * Builds the base-game spin animation plans for Moon Huntress. Both auto-spin and manual line
 * animations run the stack animations first and then the inherited line animation, using a builder
 * created in OnInitialize. Reel stops use MoonHuntressSlotStopAction with free-spin mode off, so
 * the full configured icon count applies to anticipation.
 */
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines.Animations;
using Evtero.Actions;

namespace BRITEVEX.Machines.Slots.Games.Game340.Animations
{
    internal class MoonHuntressRegularSpinAnimationComponent : RegularSpinAnimationComponent
    {
        /// <summary>
        /// Held only so it can be passed to the stack animation builder in OnInitialize.
        /// </summary>
        readonly MachinesEventAggregator _aggregator;
        MoonHuntressStackAnimationBuilder _builder;

        public MoonHuntressRegularSpinAnimationComponent(MachinesEventAggregator aggregator)
        {
            this._aggregator = aggregator;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // The builder must exist before any Create method runs, because each of them
            // dereferences it.
            this._builder = new MoonHuntressStackAnimationBuilder(this.GameEnvironment.ReelEngine, this.GameEnvironment.IconModel, this._aggregator);
        }

        protected override AbstractIntervalAction CreateAutoSpinsLineAnimation(BaseActionPlanBuilder apb, SpinResponseEx response, System.Func<ReelsEngine.IReelSoundModel> soundModelFactory)
        {
            // For auto spins, the stack animations play to the end before the inherited line
            // animation starts.
            return new SeriesAction(
                this._builder.BuildStackAnimations(response.ViewReels, response.WinLines),
                base.CreateAutoSpinsLineAnimation(apb, response, soundModelFactory));
        }

        protected override AbstractIntervalAction CreateLineAnimation(BaseActionPlanBuilder apb, SpinResponseEx response, System.Func<ReelsEngine.IReelSoundModel> soundModelFactory)
        {
            // Uses the same series order as auto spins, so manual and auto spins show the stack
            // animations in the same way.
            return new SeriesAction(
                this._builder.BuildStackAnimations(response.ViewReels, response.WinLines),
                base.CreateLineAnimation(apb, response, soundModelFactory));
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponseEx r)
        {
            // false keeps the configured MinIconsForWin unchanged during anticipation checks.
            return new MoonHuntressSlotStopAction(
                this.GameEnvironment.ReelEngine,
                r.ViewReels,
                this.GetRegularSpinConfig(),
                this.GameEnvironment.GameConfig.AnticipationConfig,
                this.GetRegularSoundModel(),
                this.GameEnvironment.AnticipatorActivator,
                this.Params.ScatterIcons,
                this.GameEnvironment.Sounds,
                false);
        }
    }
}
