/*
 * Builds action plans for sticky wilds during free spins. A cell counts as wild when its icon id
 * equals the single configured wild id. In free spins, each new wild becomes a sticky entity with
 * a looping animation, and a sound and delay follow. On recovery, every visible wild is stuck at
 * once with no sound. When a spin stops, cells already under a sticky entity get a random symbol
 * from their reel strip before the base stop plan runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.Extension.Config;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.StickyIcons;

namespace BRITEVEX.Machines.Slots.Games.Game311
{
    internal class GorillaGemsActionPlanBuilder : RegularWildActionPlanBuilder
    {
        /// <summary>
        /// Shared by every random substitution this builder makes.
        /// </summary>
        private readonly Random _random;
        /// <summary>
        /// Single() throws unless exactly one wild icon is configured.
        /// </summary>
        private readonly int _wildIdx;
        /// <summary>
        /// Length of the wild icon's empty-named action. It is read once here and used as the hold
        /// time after new wilds stick.
        /// </summary>
        private readonly float _wildDuration;

        public GorillaGemsActionPlanBuilder(ReelEngine engine, ILineModel lineModel,
            IReelsLinesObject lineRenderer, FastString animationName, IReelAnimationActivator anticipatorActivator,
            IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<int> wildIcons,
            List<int> scatterIcons, IWildEnumerator wildEnumerator)
            : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator,
                featureActivator, wildIcons, scatterIcons, wildEnumerator)
        {
            _random = new Random();
            _wildIdx = wildIcons.Single();
            _wildDuration = engine.IconModel.Icon(0, _wildIdx).Actions[string.Empty].Duration;
        }

        /// <summary>
        /// Changes viewReels in place, so the caller's grid also sees the substituted symbols.
        /// </summary>
        public override AbstractIntervalAction BuildStopAnticipatedSpinPlan(List<List<int>> viewReels,
            IAnticipationConfig config, ISpinConfig spinConfig, IReelSoundModel sounds)
        {
            // Substitution only happens when the spin config supplies reel strips to draw from.
            if (spinConfig.SpinedReels != null)
            {
                Foreach(viewReels, (reel, line, index) =>
                {
                    // Only wild cells that already have a sticky entity are rewritten. The third
                    // lambda argument is the icon id, not a position.
                    if (_wildIdx == index && engine.GetStickyIconEntity(reel, line, index) != null)
                    {
                        viewReels[reel][line] = GetRandomIcon(spinConfig, reel);
                    }
                });
            }
            // The base plan is built from the already rewritten grid.
            return base.BuildStopAnticipatedSpinPlan(viewReels, config, spinConfig, sounds);
        }

        public AbstractIntervalAction BuildFreeSpinsWildAnimation(IReadOnlyList<List<int>> viewReels)
        {
            var actions = new List<AbstractIntervalAction>();
            Foreach(viewReels, (reel, line, index) =>
            {
                // Cells that are already sticky are skipped, so a wild kept from an earlier spin
                // is neither stuck nor sounded again.
                if (_wildIdx == index && engine.GetStickyIconEntity(reel, line, index) == null)
                {
                    actions.Add(new FuncAction(() => StickOn(reel, line, index)));
                }
            });
            // The sound and delay are added only when at least one wild is new; otherwise the
            // parallel action is empty. The delay makes the group last at least _wildDuration.
            if (actions.Any())
            {
                BaseSoundSceneObject wildSound = engine.IconModel.GetIconSound(_wildIdx);
                actions.Add(ActionPlans.Sounds.Play(wildSound));
                actions.Add(ActionPlans.Delay(_wildDuration));
            }
            return new ParallelAction(actions);
        }

        public AbstractIntervalAction BuildFreeSpinsRecoveryAnimation(IReadOnlyList<List<int>> viewReels)
        {
            // Every wild cell is stuck in one instant action, with no sound, no delay and no check
            // for an existing sticky entity.
            return new FuncAction(() =>
            {
                Foreach(viewReels, (reel, line, index) =>
                {
                    if (_wildIdx == index)
                        StickOn(reel, line, index);
                });
            });
        }

        private int GetRandomIcon(ISpinConfig spinConfig, int reel)
        {
            int[] reelModel = spinConfig.SpinedReels[reel];
            // Next(n) yields 0 to n-1, so each strip position is equally likely. For example, a
            // strip of 20 symbols gives indices 0 to 19.
            var idx = _random.Next(reelModel.Count());
            return reelModel[idx];
        }

        private void StickOn(int reel, int line, int index)
        {
            var icon = engine.CreateStickyIconEntity(reel, line, index);
            // When no entity comes back, no animation is started.
            if (icon != null)
            {
                engine.StartAnimation(icon, "repeated");
            }
        }

        /// <summary>
        /// Walks reel by reel, then row by row, passing the reel, the row and the cell value. Reels
        /// may differ in length because each inner list's own Count is used.
        /// </summary>
        private static void Foreach<T>(IReadOnlyList<List<T>> lists, Action<int, int, T> action)
        {
            for (int reel = 0; reel < lists.Count; reel++)
            {
                for (int line = 0; line < lists[reel].Count; line++)
                {
                    action.Invoke(reel, line, lists[reel][line]);
                }
            }
        }
    }
}
