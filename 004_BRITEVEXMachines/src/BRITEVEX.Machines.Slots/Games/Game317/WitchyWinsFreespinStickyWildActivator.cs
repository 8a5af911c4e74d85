/*
 * Builds the timed action that turns StickyIndex cells into sticky entities and then swaps those
 * values out of the visible reels. ActivateWildAnimation scans the view for value 13. For each
 * cell with no sticky entity yet, it queues a staggered StickOnAnimation. It then rewrites the
 * matching values through ReplaceWildIcons. When anything was queued, it adds the witch animation
 * and wraps the whole parallel group in bottom-panel disable and enable events. The reel engine
 * holds the sticky entities, and every lookup and creation here keys them by reel, line and value
 * plus line.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Entities;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene;
using ReelsEngine.BaseGame.Config;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Games.Common.StickyIcons;

namespace BRITEVEX.Machines.Slots.Games.Game317
{
    internal class WitchyWinsFreespinStickyWildActivator
    {
        private const int StickyDelay = 850;
        private const int StickyIndex = 13;
        private const int WildIndex = 2;

        private readonly MachinesEventAggregator _eventAggregator;
        private readonly float _witchDuration;
        private readonly float _iconDuration;

        private readonly ReelsEngine.ReelEngine _engine;
        private readonly SceneObject _witch;

        public WitchyWinsFreespinStickyWildActivator(GameEnvironment gameEnvironment, MachinesEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            _engine = gameEnvironment.ReelEngine;
            _witch = gameEnvironment.RootScene.FindById<SceneObject>("witch");
            _witchDuration = _witch.FindStateDuration("anim");
            // Each stick-on step lasts as long as the action duration of icon StickyIndex on reel
            // 0 in the icon model.
            _iconDuration = gameEnvironment.IconModel.Icon(0, StickyIndex).Actions[string.Empty].Duration;
        }

        public AbstractIntervalAction ActivateWildAnimation(List<List<int>> viewReels, ISpinConfig spinConfig)
        {
            var actions = new List<AbstractIntervalAction>();
            viewReels.Foreach((reel, line, value) =>
            {
                var index = value + line;
                if (StickyIndex != value || _engine.GetStickyIconEntity(reel, line, index) != null)
                {
                    return;
                }

                actions.Add(StickOnAnimation(reel, line, index));
            });

            // Must run after the scan above, because it overwrites every StickyIndex value and the
            // scan would then find nothing.
            ReplaceWildIcons(viewReels, spinConfig);

            // With no new sticky cells the bottom panel is left alone and an empty action is
            // returned.
            if (actions.Any())
            {
                actions.Add(new FuncAction(() =>
                {
                    _witch.StateMachine.PostEvent(new ParamEvent<FastString>("default"));
                    _witch.StateMachine.PostEvent(new ParamEvent<FastString>("anim"));
                }));
                // Holds the parallel group open for the witch animation's full length, so the
                // panel is re-enabled only after both the witch and the slowest stick-on sequence
                // are done.
                actions.Add(new EmptyAction().WithDuration(_witchDuration));

                return new SequenceAction(
                    new FuncAction(() => _eventAggregator.DisableBottomPanel.OnNext(Unit.Nothing)),
                    new ParallelAction(actions),
                    new FuncAction(() => _eventAggregator.EnableBottomPanel.OnNext(Unit.Nothing)));
            }

            return new EmptyAction();
        }

        /// <summary>
        /// Per-cell sequence: wait _iconDuration + 850 × line, then spend _iconDuration creating
        /// and animating the entity, then stop it, for a total of 2 × _iconDuration + 850 × line.
        /// </summary>
        private AbstractIntervalAction StickOnAnimation(int reel, int line, int index)
        {
            var fadeDelayAction = new EmptyAction().WithDuration(_iconDuration + StickyDelay * line);

            var startAnimation = new ParallelAction(new EmptyAction().WithDuration(_iconDuration), new FuncAction(() =>
            {
                // Rechecked when the action runs, so a cell that gained an entity in the meantime
                // is not created twice.
                if (_engine.GetStickyIconEntity(reel, line, index) == null)
                {
                    var entity = _engine.CreateStickyIconEntity(reel, line, index);
                    if (entity != null)
                    {
                        _engine.StartAnimation(entity);
                    }
                }
            }));

            var stopAnimation = new FuncAction(() =>
            {
                var entity = _engine.GetStickyIconEntity(reel, line, index);
                if (entity != null)
                {
                    _engine.StopAnimation(entity);
                }
            });

            return new SequenceAction(fadeDelayAction, startAnimation, stopAnimation);
        }

        public AbstractIntervalAction StickOnStatic(int reel, int line, int index)
        {
            return new FuncAction(() =>
            {
                // The entity appears at once with no animation; the caller passes the raw value
                // and line is added here to form the same key as the animated path.
                _engine.CreateStickyIconEntity(reel, line, index + line);
            });
        }

        private void ReplaceWildIcons(List<List<int>> viewReels, ISpinConfig spinConfig)
        {
            // Without spun reel strips there is nothing to draw a replacement from, so the
            // StickyIndex values stay in the view.
            if (spinConfig.SpinedReels != null)
            {
                viewReels.Foreach((reel, line, index) =>
                {
                    if (StickyIndex != index)
                    {
                        return;
                    }

                    var icon = GetRandomIcon(spinConfig, reel);
                    // A draw that lands on StickyIndex again becomes WildIndex, so no StickyIndex
                    // value is left in the view.
                    viewReels[reel][line] = icon != StickyIndex ? icon : WildIndex;
                });
            }
        }

        private int GetRandomIcon(ISpinConfig spinConfig, int reel)
        {
            var values = spinConfig.SpinedReels[reel];
            // Picks a uniform position on this reel's strip; the strip must be non-empty or the
            // indexing throws.
            var index = new System.Random().Next(values.Count());
            return values[index];
        }
    }
}
