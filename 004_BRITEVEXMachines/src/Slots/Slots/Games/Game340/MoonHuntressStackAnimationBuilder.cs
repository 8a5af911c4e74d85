/*
 * Builds the reel animation that merges each vertical run of three or more icon-3 cells touching a
 * win line into one stacked entity. It also shows a start popup and a welcome sound when the slot
 * first reaches idle. BuildStackAnimations gets the runs from GetHuntressTopIcons, which rewrites
 * each run in viewReels to icon 20 as a side effect, and pairs an "expand" animation with a merge
 * callback for each run. The returned series disables the bottom panel and cheat area, plays all
 * expansions, waits one expand duration, merges the entities, then stops animations and re-enables
 * both. MoonHuntressStartSlotComponent hooks the init-to-idle transition once and plays the
 * welcome sound at most once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero.Actions;
using Evtero.Entities;
using Index = Evtero.Entities.Index;
using ReelsEngine;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Components;
using BRITEVEX.Shared;

namespace BRITEVEX.Machines.Slots.Games.Game340
{
    internal class MoonHuntressStackAnimationBuilder
    {
        private readonly ReelEngine _engine;
        private readonly MachinesEventAggregator _aggregator;
        private readonly Index _drawableIndex;
        private readonly float _duration;

        public MoonHuntressStackAnimationBuilder(
            ReelEngine engine,
            IIconModel iconModel,
            MachinesEventAggregator aggregator)
        {
            _engine = engine;
            _aggregator = aggregator;
            _drawableIndex = _engine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            // The wait between the expand animations and the merge callbacks is the duration of
            // icon 3's "expand" action, read once at construction.
            _duration = iconModel.Icon(0, 3, true).Actions["expand"].Duration;
        }

        public AbstractIntervalAction BuildStackAnimations(
            List<List<int>> viewReels,
            List<Line> winLines)
        {
            var animations = new List<AbstractIntervalAction>();
            var callbacks = new List<AbstractIntervalAction>();

            // Enumerating here runs the scan at once, so viewReels is already rewritten when this
            // method returns, before any returned action runs.
            foreach (var icon in GetHuntressTopIcons(viewReels, winLines))
            {
                var topEntity = _engine.GetStopedEntity(icon.Item1, icon.Item2);

                animations.Add(new FuncAction(() => _engine.StartAnimation(topEntity, "expand")));

                callbacks.Add(new FuncAction(
                    () =>
                    {
                        // Runs after the expand wait: the top entity takes drawable index 20, the
                        // two below get -1, and all three cache cells point at the top entity, so
                        // later lookups of any of those rows reach the one expanded entity. Only
                        // the top row and the two below it are touched, even when the run is
                        // longer than three.
                        topEntity.Set(_drawableIndex, 20);
                        var secondEntity = _engine.GetStopedEntity(icon.Item1, icon.Item2 + 1);
                        secondEntity.Set(_drawableIndex, -1);
                        var thirdEntity = _engine.GetStopedEntity(icon.Item1, icon.Item2 + 2);
                        thirdEntity.Set(_drawableIndex, -1);

                        for (var i = 0; i < 3; i++)
                            _engine.EntityCache[icon.Item1, icon.Item2 + i] = topEntity;
                    }));
            }

            // With no qualifying run an empty action is returned, so the panels are never
            // disabled.
            if (animations.Count == 0)
                return new EmptyAction();

            // The callbacks must come after the wait so the swap happens once the expansion has
            // played, and the last step re-enables what the first one disabled.
            return new SeriesAction(
                new FuncAction(
                    () =>
                    {
                        _aggregator.DisableBottomPanel.OnNext(Evtero.Unit.Nothing);
                        _aggregator.DisableCheatArea.OnNext(Evtero.Unit.Nothing);
                    }),
                new ParallelAction(animations),
                new EmptyAction().WithDuration(_duration),
                new ParallelAction(callbacks),
                new FuncAction(
                    () =>
                    {
                        _engine.StopAllAnimations();
                        _aggregator.EnableBottomPanel.OnNext(Evtero.Unit.Nothing);
                        _aggregator.EnableChaetArea.OnNext(Evtero.Unit.Nothing);
                    }));
        }

        private IEnumerable<Tuple<int, int>> GetHuntressTopIcons(List<List<int>> viewReels, List<Line> winLines)
        {
            for (var reelNumber = 0; reelNumber < viewReels.Count; reelNumber++)
            {
                var reel = viewReels[reelNumber];

                var huntressIndex = -1;
                var totalHuntress = 0;
                var hasHuntressWin = false;

                // Scans the reel top to bottom for the first run of consecutive icon-3 cells at
                // least three long. A shorter run is dropped at the next other icon, and a long
                // enough run stops the scan. For example, reel [5,3,3,3,7] reaches index 4 with
                // start 1 and count 3, so cells 1 to 3 become 20 and (reel, 1) is yielded.
                for (var lineNumber = 0; lineNumber < reel.Count; lineNumber++)
                {
                    var icon = reel[lineNumber];
                    if (icon == 3)
                    {
                        // Set once any icon 3 seen so far on this reel lies on a win line.
                        hasHuntressWin = hasHuntressWin || IsOnWinLine(reelNumber, lineNumber, winLines);

                        totalHuntress++;

                        if (huntressIndex == -1)
                        {
                            huntressIndex = lineNumber;
                        }

                        continue;
                    }

                    if (totalHuntress >= 3)
                    {
                        break;
                    }

                    huntressIndex = -1;
                    totalHuntress = 0;
                }

                // The check sits after the loop, so a run that reaches the bottom edge of the reel
                // also counts.
                if (totalHuntress < 3 || !hasHuntressWin)
                {
                    continue;
                }

                var last = huntressIndex + totalHuntress;

                for (var i = huntressIndex; i < last; i++)
                {
                    reel[i] = 20;
                }

                yield return Tuple.Create(reelNumber, huntressIndex);
            }
        }

        private bool IsOnWinLine(int reel, int line, IEnumerable<Line> winLines)
        {
            // Win line icon indexes are row-major across reels: with 5 reels, row 2 of reel 1 is
            // 2*5+1 = 11.
            var iconIndex = line * _engine.ReelConfig.ReelCount + reel;
            return winLines.Any(l => l.IconsIndexes.Contains(iconIndex));
        }
    }

    internal class MoonHuntressStartSlotComponent : Components.SlotComponentBase
    {
        private readonly Shared.Common.Views.Overlays.IOverlayFactory _loadingOverlayFactory;
        private readonly UI.MachinesUIFactory _uiFactory;

        private Evtero.Scene.BaseSoundSceneObject _welcomeSound;
        private bool _oncePlayed;

        public MoonHuntressStartSlotComponent(
            Shared.Common.Views.Overlays.IOverlayFactory loadingOverlayFactory,
            UI.MachinesUIFactory uiFactory)
        {
            _loadingOverlayFactory = loadingOverlayFactory;
            _uiFactory = uiFactory;
        }

        protected override void OnInitialize()
        {
            SetViewContext(GameViewContext);

            // The handler removes itself, so the popup is shown only on the first transition from
            // init to idle.
            StateMachine.InitToIdle.Finished += OnSlotStart;

            // The first sound object under the "welcome_sound" scene object is ticked by the
            // tickable root only until it finishes playing, then removed again.
            _welcomeSound = GameEnvironment.RootScene.FindById<Evtero.Scene.SceneObject>("welcome_sound")
                                           .FindByType<Evtero.Scene.BaseSoundSceneObject>()[0];
            GameEnvironment.TickableObject.AddChild(_welcomeSound);
            _welcomeSound.Player.PlayingFinished += () => GameEnvironment.TickableObject.RemoveChild(_welcomeSound);
        }

        private async void OnSlotStart()
        {
            StateMachine.InitToIdle.Finished -= OnSlotStart;

            // The welcome sound waits until the popup task completes.
            await this.CreateAndShowPopup(_loadingOverlayFactory, () => _uiFactory.CreateAndInitialize<UI.Popups.StartSlotPopup>(ResourceManager));

            PlayWelcomeSound();
        }

        private void PlayWelcomeSound()
        {
            // _oncePlayed keeps the welcome sound from playing twice for this component instance.
            if (!_oncePlayed)
            {
                _welcomeSound.Player.Play();
                _oncePlayed = true;
            }
        }
    }
}
