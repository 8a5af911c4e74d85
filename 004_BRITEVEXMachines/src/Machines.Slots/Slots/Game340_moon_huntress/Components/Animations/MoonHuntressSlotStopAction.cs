/*
 * Builds the reel-stop sequence for Moon Huntress. First comes a stop-sound action, then for each
 * reel in order its stop action followed by its anticipator-disable action. After that the
 * sequence waits for every reel and then stops or fades the acceleration and start-spin sounds.
 * CollectParams chooses each reel's stop delay and anticipation flags from the counters that Build
 * resets. Reels must therefore be collected in ascending order within a single Build. Each reel
 * stop also carries a scatter flag, which is set when that reel's column holds icon 1 or 16.
 */
namespace BRITEVEX.Machines.Slots.Games.Game340.Animations
{
    using System.Collections.Generic;
    using System.Linq;

    using Evtero.Actions;
    using Evtero.Scene;

    using ReelsEngine;
    using ReelsEngine.BaseGame.Config;

    using BRITEVEX.Machines.Slots.Components.Actions.Stop;
    using BRITEVEX.Machines.Slots.Components.Actions.Sounds;

    internal class MoonHuntressSlotStopAction : BonusBlinkSlotStopAction
    {
        /// <summary>
        /// Kept for the scatter check in CreateReelStopAction.
        /// </summary>
        private readonly List<List<int>> _viewReels;

        private readonly SceneObject _soundsScene;

        private readonly bool _isFreespins;

        internal MoonHuntressSlotStopAction(
            ReelEngine engine,
            List<List<int>> viewReels,
            ISpinConfig spinConfig,
            IAnticipationConfig anticipationConfig,
            IReelSoundModel sounds,
            IReelAnimationActivator anticipatorActivators,
            IEnumerable<int> bonusIcons,
            SceneObject soundsScene,
            bool isFreespins)
            : base(engine, viewReels, spinConfig, anticipationConfig, sounds, anticipatorActivators, bonusIcons)
        {
            _viewReels = viewReels;
            _soundsScene = soundsScene;
            _isFreespins = isFreespins;
        }

        protected override AbstractIntervalAction Build()
        {
            // Both arrays hold one entry per anticipation icon and are reset on every Build.
            // AllAttempts then counts how many anticipated reels have been passed so far.
            IsLocked = new bool[AnticipationConfig.AnticipationIcons.Length];
            AllAttempts = new int[AnticipationConfig.AnticipationIcons.Length];

            var actions = new List<AbstractIntervalAction>
            {
                new ReelStopSoundAction(Engine, Sounds.GetStopReelSounds())
            };

            // Each reel adds its stop action and then the action that disables its anticipator.
            for (int reel = 0; reel < Engine.ReelConfig.ReelCount; reel++)
            {
                var p = CollectParams(reel);
                actions.Add(CreateReelStopAction(reel, p));
                actions.Add(p.DisableAnticipatorAction);
            }

            // The sounds are stopped only after every reel has come to rest.
            actions.Add(new WaitForSlotStop(this.Engine));
            actions.Add(new StopSoundAction(Sounds.GetReelAccelerationSound()));
            actions.Add(new FadeStopSoundAction(Sounds.GetStartSpinSound()));

            return new SeriesAction(actions);
        }

        protected override ReelStopParams CollectParams(int reel)
        {
            AbstractIntervalAction fn = new EmptyAction();
            // With anticipation off, every reel gets the plain stop delay, no acceleration flags
            // and an empty follow-up action.
            if (!SpinConfig.UseAnticipation)
            {
                return new ReelStopParams(SpinConfig.SpinStopDelay, fn);
            }

            var successAttempts = CalculateSuccessAttempts(reel);
            // The flag only accumulates with |=, so once one reel starts the anticipation delay,
            // all later reels keep the longer delay.
            UseAnticipationDelay |= DelayStarted(successAttempts);

            var delay = UseAnticipationDelay
                            ? AnticipationConfig.ContinueDurationAnticipating
                            : SpinConfig.SpinStopDelay;

            bool addAnticipation = false;
            bool addAccelaration = false;
            var actions = new List<AbstractIntervalAction>();
            for (int i = 0; i < AnticipationConfig.AnticipationIcons.Length; i++)
            {
                // Free spins need one icon fewer. For example, a configured value of 3 becomes 2.
                int minIconsForWin = AnticipationConfig.MinIconsForWin[i] - (this._isFreespins ? 1 : 0);
                var isReelAnticipated = AnticipationConfig.AnticipationReels[i].Contains(reel);
                if (isReelAnticipated)
                {
                    AllAttempts[i]++;
                }

                // A reel counts as a success if its visible column holds the icon anywhere.
                var isSuccess = ViewReels[reel].Contains(AnticipationConfig.AnticipationIcons[i]);
                if (isSuccess)
                {
                    successAttempts[i]++;
                }

                // Anticipation continues if this reel is anticipated, at least one icon has been
                // seen, and the anticipated reels still left can supply the icons that are
                // missing. Example: with 5 anticipated reels, 2 passed, 1 success and a minimum of
                // 3, there are 3 reels left and 2 icons needed, so it continues. With 4 passed, 1
                // reel is left for 2 needed icons, so it stops.
                bool continueAnticipate = isReelAnticipated &&
                                          successAttempts[i] > 0 &&
                                          !(AnticipationConfig.AnticipationReels[i].Length - AllAttempts[i] < minIconsForWin - successAttempts[i]);
                addAccelaration = continueAnticipate;
                addAnticipation = continueAnticipate;
                // Stopping at the first qualifying icon means the flags are true only if some icon
                // qualifies. Otherwise they hold the result of the last icon, which is false.
                if (addAnticipation)
                {
                    break;
                }
            }

            if (actions.Count > 0)
            {
                actions.Insert(0, new WaitForReelStop(Engine, reel));
                fn = new SeriesAction(actions);
            }

            return new ReelStopParams(delay, addAnticipation, addAccelaration, fn);
        }

        /// <summary>
        /// The reel's stop action runs first and its blink action runs after it in series.
        /// </summary>
        protected override AbstractIntervalAction CreateReelStopAction(int reel, ReelStopParams parameters) => new SeriesAction(
            this.CreateReelStopActionInternal(
                reel,
                parameters,
                this._viewReels[reel].Any(i => i == 1 || i == 16)),
            this.GelReelBlinkAction(reel, parameters));

        /// <summary>
        /// The acceleration flag is passed to this reel's stop action as
        /// AddAccelerationFromNextReel.
        /// </summary>
        private AbstractIntervalAction CreateReelStopActionInternal(int reel, ReelStopParams parameters, bool isScatter) => new MoonHuntressReelStopAction(
            Engine,
            reel,
            ViewReels[reel],
            parameters.Delay,
            AnticipationConfig,
            parameters.AddAccelerationFromNextReel,
            Sounds,
            AnticipatorActivators,
            _soundsScene,
            isScatter);
    }
}
