/*
 * Turns Tinkerbell wild icons in a spin result into sticky wild animations and later removes them.
 * When the spin has win lines, each wild cell gets a sticky entity that plays after a popup intro,
 * then loops the repeated animation. The wild ids in the view reels are also swapped for random
 * low icons. StopWildAnimation hides and unregisters those sticky entities before the next spin.
 * Both methods return actions that the state machine runs; neither method animates directly.
 */
using Evtero.Actions;
using Evtero.Entities;
using Evtero.Ext;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Games.Common.StickyIcons;
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;

namespace BRITEVEX.Machines.Slots.Games.Game332
{
    class PeterPanTinkerbellWildsAnimationActivator
    {
        const string PlayState = "play";
        const string HideState = "hide";
        /// <summary>
        /// Durations passed to WithDuration: the per-icon play time, the wait for hide before
        /// unregistering, and how early the icons start relative to the end of the popup.
        /// </summary>
        const float IconDuration = 2000f;
        const float HideDuration = 1600f;
        const float TimeOffset = 500f;
        const int TinkerbellWildIconId = 18;

        readonly MachinesEventAggregator _eventAggregator;
        readonly ReelEngine _engine;
        readonly SceneObject _wildPopup;
        readonly Random _random = new Random();
        readonly float _showPopupDuration;

        public PeterPanTinkerbellWildsAnimationActivator(GameEnvironment gameEnvironment, MachinesEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            _engine = gameEnvironment.ReelEngine;
            _wildPopup = gameEnvironment.RootScene.FindById<SceneObject>("random_wild_popup");
            // Icons start before the popup's play state ends. For example, a play state of 3000
            // waits 2500 before the wild animations begin.
            _showPopupDuration = _wildPopup.FindStateDuration(PlayState) - TimeOffset;
        }

        public AbstractIntervalAction ActivateWildAnimation(List<List<int>> viewReels, List<Line> winLines)
        {
            // With no win lines, wild ids are still replaced in the reel data, but no sticky
            // entities or popup appear.
            if (winLines.Count == 0)
            {
                ReplaceWildIcons(viewReels);
                return new EmptyAction();
            }

            var actions = new List<AbstractIntervalAction>();
            // Only actions are collected here. Each sticky entity is created when its FuncAction
            // runs, not while the plan is built.
            viewReels.Foreach((reel, line, value) =>
            {
                if (TinkerbellWildIconId == value)
                {
                    actions.Add(new SequenceAction(
                        new FuncAction(() => _engine.StartAnimation(_engine.CreateStickyIconEntity(reel, line, value), PlayState)),
                        new EmptyAction().WithDuration(IconDuration)));
                }
            });
            if (actions.Any())
            {
                // The caller's reel lists are changed in place at build time, so later consumers
                // of the same lists see low icons where wilds were.
                ReplaceWildIcons(viewReels);
                return
                new SequenceAction(
                    new FuncAction(() => _eventAggregator.DisableBottomPanel.OnNext(Unit.Nothing)),
                    new FuncAction(() => _wildPopup.PostStateMachineEvent(PlayState)),
                    new EmptyAction().WithDuration(_showPopupDuration),
                    new ParallelAction(actions),
                    new FuncAction(() =>
                    {
                        // All wild icons play in parallel, so this runs about IconDuration after
                        // they start. It also loops every sticky entity and unlocks the bottom
                        // panel that was locked at the start of the sequence.
                        var wilds = _engine.EntitiesEngine.GetStickyEntities();
                        foreach (var wild in wilds.Array)
                        {
                            _engine.StartAnimation(wild, "repeated");
                        }
                        _eventAggregator.EnableBottomPanel.OnNext(Unit.Nothing);
                    }));
            }

            return new EmptyAction();
        }

        public AbstractIntervalAction StopWildAnimation()
        {
            // The entity list is captured when the plan is built, so only wilds that exist at that
            // moment are hidden and unregistered.
            var entities = _engine.EntitiesEngine.GetStickyEntities();
            if (entities.Array.Length > 0)
            {
                return new SeriesAction(
                     new FuncAction(() => _engine.StopAllAnimations()),
                     new FuncAction(() =>
                     {
                         foreach (Entity entity in entities.Array)
                         {
                             _engine.StartAnimation(entity, HideState);
                         }
                     }),
                     new EmptyAction().WithDuration(HideDuration),
                     new FuncAction(() =>
                     {
                         foreach (Entity entity in entities.Array)
                         {
                             entity.Unregister();
                         }
                     }));
            }

            return new EmptyAction();
        }

        void ReplaceWildIcons(List<List<int>> viewReels)
        {
            for (var r = 0; r < viewReels.Count; r++)
            {
                var reel = viewReels[r];
                for (var l = 0; l < reel.Count; l++)
                {
                    var value = reel[l];
                    if (TinkerbellWildIconId == value)
                    {
                        reel[l] = GetRandomIcon();
                    }
                }
            }
        }

        int GetRandomIcon()
        {
            // Picks uniformly from LowIcons; LowIcons must be non-empty, or indexing fails.
            return PeterPanConstants.LowIcons[_random.Next(PeterPanConstants.LowIcons.Length)];
        }
    }
}
