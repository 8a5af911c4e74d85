/*
 * Adjusts the scatter handling for Moon Huntress. The anticipation check uses
 * MoonHuntressSlotStopAction in free-spin mode, and the scatter line animation plays the looping
 * "repeated" animation with the regular spin config and sounds.
 */
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines.Animations;
using Evtero.Actions;

namespace BRITEVEX.Machines.Slots.Games.Game340.Animations
{
    internal class MoonHuntressScatterAnimationComponent : ScatterAnimationComponent
    {
        protected override AbstractIntervalAction CheckAnticipationsBehavior(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            // Passing true lowers each MinIconsForWin by one. For example, a value of 3 means
            // anticipation continues while 2 icons are still reachable on the remaining reels.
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

        protected override AbstractIntervalAction BuildScatterLineAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            // Uses the regular spin config with the regular win and start-spin sounds.
            // GetRegularSoundModel is called once for each sound.
            return new ScatterLineAction(
                this.GameEnvironment.ReelEngine,
                response.ViewReels,
                response.WinLines,
                this.GameEnvironment.LineModel,
                this.GameEnvironment.LineRenderObject,
                this.GetRegularSpinConfig(),
                animation: "repeated",
                winLinesSound: this.GetRegularSoundModel().GetWinSound(),
                spinSound: this.GetRegularSoundModel().GetStartSpinSound(),
                scatterIcons: this.Params.ScatterIcons);
        }
    }
}
