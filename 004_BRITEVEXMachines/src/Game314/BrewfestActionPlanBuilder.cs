/*
 * Extends the regular wild action plan builder with a sticky wild step for sticky beer free spins.
 * BuildFreeSpinsLineAnimation checks the mode flag and, when it is set, runs
 * BuildStickyWildAnimation before the base free spin line animation. The sticky step scans the
 * visible reels for icon 3 and creates icon 103 sticky entities where none exist yet. It then
 * plays their sound and animation while the bottom panel and cheat area are disabled through the
 * event aggregator. The animation length is read once, in the constructor, from the icon model.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Entities;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.StickyIcons;

namespace BRITEVEX.Machines.Slots.Games.Game314
{
    class BrewfestActionPlanBuilder : RegularWildActionPlanBuilder
    {
        private readonly MachinesEventAggregator _eventAggregator;
        private readonly float _stickyWildDuration;


        public BrewfestActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, FastString animationName, IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator,MachinesEventAggregator eventAggregator)
            : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
        {
            _eventAggregator = eventAggregator;
            // Construction relies on the icon model holding icon 103 with an action under
            // string.Empty. Its duration later sets how long the sequence waits while the sticky
            // wilds animate.
            _stickyWildDuration = engine.IconModel.Icon(0, 103).Actions[string.Empty].Duration;
        }

        /// <summary>
        /// Returns a plain EmptyAction when the spin creates no new sticky wilds, so the caller's
        /// sequence goes straight on to the line animation.
        /// </summary>
        private AbstractIntervalAction BuildStickyWildAnimation(List<List<int>> viewReels)
        {
            var actions = new List<AbstractIntervalAction>();
            var newStickyWilds = new List<Entity>();
            for (var i = 0; i < viewReels.Count; i++)
            {
                var reel = viewReels[i];
                for (var j = 0; j < reel.Count; j++)
                {
                    var iconId = reel[j];
                    // Icon 3 and 103 are the values of BrewfestConstants.StickyServerWildIconIndex
                    // and StickyUIWildIconIndex. A position that already has a sticky entity is
                    // skipped. For example, if reel 1, row 2 shows icon 3 on two spins in a row,
                    // only the first spin creates and animates an entity there.
                    if (iconId == 3 && engine.GetStickyIconEntity(i, j, 103) == null)
                    {
                        newStickyWilds.Add(engine.CreateStickyIconEntity(i, j, 103));
                    }
                }
            }
            if (newStickyWilds.Any())
            {
                // The sound is fetched while the plan is built but is played only when the
                // sequence reaches the next action.
                var sound = engine.IconModel.GetIconSound(103);
                actions.Add(new FuncAction(DisableBottomPanel));
                actions.Add(new FuncAction(() =>
                {
                    sound.Play();
                    foreach (var stickyWildEntity in newStickyWilds)
                    {
                        engine.StartAnimation(stickyWildEntity, string.Empty);
                    }
                }));
                // Holds the sequence for the length of the sticky animation, so the panel stays
                // disabled until the animation has finished.
                actions.Add(new EmptyAction
                {
                    Duration = _stickyWildDuration
                });
                actions.Add(new FuncAction(EnableBottomPanel));
                actions.Add(new FuncAction(() =>
                {
                    // Stops every engine animation, not only the sticky wild ones, before the base
                    // line animation starts.
                    engine.StopAllAnimations();
                }));

                return new SequenceAction(actions);
            }
            return new EmptyAction();
        }

        /// <summary>
        /// In sticky beer mode, the new sticky wilds animate first and the regular free spin line
        /// animation follows in the same sequence. Otherwise the base animation is returned
        /// unchanged.
        /// </summary>
        public AbstractIntervalAction BuildFreeSpinsLineAnimation(bool isStickyBeerFreeSpins, List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            if (isStickyBeerFreeSpins)
            {
                return new SequenceAction(
                    BuildStickyWildAnimation(viewReels),
                    base.BuildFreeSpinsLineAnimation(winLines, viewReels, config, sounds)
                    );
            }
            return base.BuildFreeSpinsLineAnimation(winLines, viewReels, config, sounds);
        }

        /// <summary>
        /// Sends the disable signal for both the bottom panel and the cheat area. EnableBottomPanel
        /// undoes both signals.
        /// </summary>
        private void DisableBottomPanel()
        {
            _eventAggregator.DisableBottomPanel.OnNext(Evtero.Unit.Nothing);
            _eventAggregator.DisableCheatArea.OnNext(Evtero.Unit.Nothing);
        }

        private void EnableBottomPanel()
        {
            _eventAggregator.EnableBottomPanel.OnNext(Evtero.Unit.Nothing);
            _eventAggregator.EnableChaetArea.OnNext(Evtero.Unit.Nothing);
        }
    }
}
