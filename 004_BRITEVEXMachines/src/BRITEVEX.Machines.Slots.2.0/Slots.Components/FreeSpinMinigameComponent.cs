/*
 * Builds the animation that plays after a spin when free-spin icons land. For each visible icon
 * whose id is a key of _freeSpinIconsWithWinValues, the icon's own animation and sound run
 * alongside a number object. That object shows the won count, flies to a placeholder beside the
 * free-spin indicator, and then raises AddFreeSpinEvent with the count. OnInitialize looks up the
 * scene objects, sounds and state durations that the fly animation reuses, so it must run before
 * GetFreeSpinWinAction. Subclasses fill the icon-to-count map and name the icon animation, and the
 * per-icon animations play one after another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using ReelsEngine;
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;
using Game = Evtero.Game;

namespace BRITEVEX.Machines.Slots.Components
{
    internal class FreeSpinMinigameComponent : SlotComponentBase
    {
        /// <summary>
        /// Maps a reel icon id to the number of free spins it awards; subclasses fill it, and an
        /// empty map makes GetFreeSpinWinAction return an empty action.
        /// </summary>
        protected readonly Dictionary<int, int> _freeSpinIconsWithWinValues = new Dictionary<int, int>();

        private SceneObject _freeSpinsPlaceholder;
        private SceneObject _freeSpinsNumberObject;
        private TextSceneObject _freeSpinsNumberText;
        private Vector2D _freeSpinsNumberOffset;
        /// <summary>
        /// Evaluated when the first fly animation is built and fixed after that: X comes from the
        /// placeholder, and Y is the free-spin indicator's world position converted into reel-scene
        /// local space.
        /// </summary>
        private Lazy<Vector2D> _movePlaceholder;

        private BaseSoundSceneObject _freeSpinsWin;
        private BaseSoundSceneObject _freeSpinsFlying;
        /// <summary>
        /// OnInitialize replaces _moveDuration only when a "duration" state exists, and always sets
        /// _flyAnimationDuration from the "fly" state.
        /// </summary>
        protected float _moveDuration;
        protected float _flyAnimationDuration;

        /// <summary>
        /// Name of the reel animation started and stopped on each matching icon; subclasses
        /// override the empty default.
        /// </summary>
        protected virtual string IconAnimationName
        {
            get { return string.Empty; }
        }

        protected override void OnInitialize()
        {
            _freeSpinsPlaceholder =
                GameEnvironment.RootScene.FindById<SceneObject>(FastString.Make("fs_placeholder"));
            _freeSpinsNumberObject =
                GameEnvironment.RootScene.FindById<SceneObject>(FastString.Make("fs_numbers_object"));

            _freeSpinsNumberText = _freeSpinsNumberObject.FindById<TextSceneObject>("fs_numbers_text");

            // The move duration comes from the enter action of the number object's "duration"
            // state; without that state the field keeps the value it already had.
            var showState = _freeSpinsNumberObject.StateMachine.FindStateById<Evtero.States.State>("duration");

            if (showState != null)
            {
                _moveDuration = showState.EnterAction.Duration;
            }

            _flyAnimationDuration = _freeSpinsNumberObject.FindStateDuration(FastString.Make("fly"));

            var parallaxReelsHolder = GameEnvironment.RootScene.FindById<SceneObject>("icons_holder");
            var iconSize = parallaxReelsHolder.FindById<SceneObject>("slot_end").Model.Size;

            _freeSpinsWin = GetSound("freespins_arriving");
            _freeSpinsFlying = GetSound("freespins_flying");

            _movePlaceholder = new Lazy<Vector2D>(() => new Vector2D(_freeSpinsPlaceholder.Model.Position.X,
                                            Scenes.ReelScene.TransformWorldToLocal(
                                                GameEnvironment.FreeSpinIndicator.SceneObject.Model.WorldPosition).Y));

            // Offset added to each icon's position to place the number object; it adds the icon
            // height to the holder's world X and the icon width to its world Y.
            _freeSpinsNumberOffset = new Vector2D(parallaxReelsHolder.Model.WorldPosition.X + iconSize.Height,
                                            parallaxReelsHolder.Model.WorldPosition.Y + iconSize.Width);

            base.OnInitialize();
        }

        /// <summary>
        /// Breadth-first search under the sounds root; the sound is the first child of the matched
        /// object, and null is returned when no object has that id.
        /// </summary>
        private BaseSoundSceneObject GetSound(string soundName)
        {
            var sound = GameEnvironment.Sounds.BFSearch<SceneObject>(FastString.Make(soundName));

            return sound == null ? null : sound.GetFirstChild<BaseSoundSceneObject>();
        }

        /// <summary>
        /// Walks the view reels by reel index i and row j, so the engine's stopped entity at (i, j)
        /// is the icon shown there. Each match yields one parallel action; for example, an icon
        /// mapped to 3 pairs its own animation with a fly animation that shows 3.
        /// </summary>
        private IEnumerable<AbstractIntervalAction> MakeFreeSpinWinIconsAnimation(ReelEngine engine,
            SpinResponseEx current)
        {
            var actions = new List<AbstractIntervalAction>();

            var viewReels = current.ViewReels;
            for (int i = 0; i < viewReels.Count; i++)
            {
                for (int j = 0; j < viewReels[i].Count; j++)
                {
                    var icon = viewReels[i][j];

                    if (_freeSpinIconsWithWinValues.ContainsKey(icon))
                    {
                        var stoppedEntity = engine.GetStopedEntity(i, j);

                        var position = stoppedEntity.Get<Vector2D>(engine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.Position));
                        // ToList enumerates both iterators at once, so the code in GetFlyAnimation
                        // before its first yield runs now, while the action is built, not when it
                        // plays.
                        var animations = new ParallelAction(new SequenceAction(GetIconAnimation(engine, stoppedEntity).ToList()),
                                    new SequenceAction(GetFlyAnimation(position, _freeSpinIconsWithWinValues[icon]).ToList()));

                        actions.Add(animations);
                    }
                }
            }

            return actions;
        }

        /// <summary>
        /// Starts the icon's named animation, plays the sound for its drawable index, waits the
        /// duration given by GetFreeSpinIconAnimationDuration, then stops the animation.
        /// </summary>
        private IEnumerable<AbstractIntervalAction> GetIconAnimation(ReelEngine engine, Evtero.Entities.Entity entity)
        {
            yield return new FuncAction(() => engine.StartAnimation(entity,
                FastString.Make(IconAnimationName)), true);

            yield return ReelsEngine.BaseGame.ActionPlans.Sounds.Play(GetIconSound(engine, entity));

            yield return new EmptyAction().WithDuration(GetFreeSpinIconAnimationDuration(string.Empty));

            yield return new FuncAction(() => engine.StopAnimation(entity, FastString.Make(IconAnimationName)), true);
        }

        /// <summary>
        /// Reads an action duration from the icon model of the first key the map enumerates, so
        /// every free-spin icon shares that icon's timing; it returns 0 when the model is null or
        /// lacks the named action. It is only reached after an icon matched, so First has a key to
        /// return.
        /// </summary>
        private float GetFreeSpinIconAnimationDuration(FastString animationName)
        {
            var duration = 0.0f;
            var model =
                GameEnvironment.ReelEngine.IconModel.Icon(0,
                    _freeSpinIconsWithWinValues.Keys.First(), true);

            AbstractIntervalAction action;
            
            if (model != null && model.Actions.TryGetValue(animationName, out action) && action.Duration > duration)
            {
                duration = action.Duration;
            }

            return duration;
        }

        public AbstractIntervalAction GetFreeSpinWinAction()
        {
            // Built from the current spin response using the game's reel engine.
            var actions =
                new List<AbstractIntervalAction>(MakeFreeSpinWinIconsAnimation(GameEnvironment.ReelEngine,
                    StateMachine.MakeRequest.CurrentResponse));
            if (actions.Any())
            {
                // Matching icons animate strictly in turn, each one's fly finishing before the
                // next icon starts.
                return new SequenceAction(actions);
            }

            return new EmptyAction();
        }

        private IEnumerable<AbstractIntervalAction> GetFlyAnimation(Vector2D position,
            int freeSpinWinCount)
        {
            // Runs at enumeration time, so the placeholder gets its computed position before any
            // action plays.
            _freeSpinsPlaceholder.Model.Position = _movePlaceholder.Value;

            yield return new FuncAction(() =>
            {
                _freeSpinsNumberObject.PostStateMachineEvent("default");
                _freeSpinsNumberText.Text = freeSpinWinCount.ToString();
                _freeSpinsNumberObject.Model.Position = position + _freeSpinsNumberOffset;
            }, true);

            // Waits 70 percent of the icon animation length before the number appears.
            yield return new EmptyAction().WithDuration(0.7f*GetFreeSpinIconAnimationDuration(""));

            // Read at build time, so the number waits exactly the "show" state's length before it
            // flies.
            var showDuration = _freeSpinsNumberObject.FindStateDuration(FastString.Make("show"));
            yield return new FuncAction(() => _freeSpinsNumberObject.PostStateMachineEvent("show"), true);
            yield return new EmptyAction().WithDuration(showDuration);

            // Lasts as long as its longest child, either the fly-state delay or the move to the
            // placeholder, while the flying sound plays.
            yield return new ParallelAction(
                ReelsEngine.BaseGame.ActionPlans.Delay(_flyAnimationDuration),
                ReelsEngine.BaseGame.ActionPlans.Sounds.Play(_freeSpinsFlying),
                new FuncAction(() => _freeSpinsNumberObject.PostStateMachineEvent("fly"), true),
                new MoveToObject(_freeSpinsNumberObject, _freeSpinsPlaceholder)
                    .WithInterpolateFunction(Vector2D.LinearInterpolation)
                    .WithDuration(_moveDuration));

            yield return new FuncAction(() => _freeSpinsNumberObject.PostStateMachineEvent("hide"), true);
            yield return ReelsEngine.BaseGame.ActionPlans.Sounds.Stop(_freeSpinsFlying);
            yield return ReelsEngine.BaseGame.ActionPlans.Sounds.Play(_freeSpinsWin);
            // Once the number has landed, bubbles AddFreeSpinEvent with the won count up from the
            // parent.
            yield return new FuncAction(() =>
            {
                Parent.DispatchBubblingEvent(new AddFreeSpinEvent(freeSpinWinCount));
            }, true);
        }

        /// <summary>
        /// Looks up the icon's sound by the entity's drawable index component.
        /// </summary>
        private BaseSoundSceneObject GetIconSound(ReelEngine engine, Evtero.Entities.Entity entity)
        {
            return engine.IconModel.GetIconSound(
                entity.Get<int>(engine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.DrawableIndex)));
        }
    }
}
