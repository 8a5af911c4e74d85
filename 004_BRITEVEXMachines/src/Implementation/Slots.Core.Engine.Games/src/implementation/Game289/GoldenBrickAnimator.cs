/*
 * Builds and runs the golden-brick progress animations on a slot game scene, using a 15-step brick
 * panel, five hero figures and four reel icons looked up once in the constructor. Each brick win
 * flies a brick from a reel cell on the last reel to a numbered panel slot. The hero overload then
 * turns a hero to wild, and the final overload also animates the fifth hero. Reset and Restore put
 * the scene objects into fixed states directly, without animation. Restore and SetFractFlag also
 * decide whether SetBalance shows the total with two decimals.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MinigameEngine.Infrastructure.Executor.CustomAction;
using Evtero;
using Evtero.Actions;
using Evtero.Entities;
using Evtero.Ext;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.Components;


namespace BRITEVEX.Machines.Slots.Games.Game289
{
    internal class GoldenBrickAnimator
    {
        private const int ProgressiveCount = 15;
        private const int HeroesCount = 5;
        private const int IconsCount = 4;

        private const float FlyDuration = 1000;

        private const int IconOffset = 13;

        private const string FlyingBrickName = "brick_fly";
        private const string BrickStepFormat = "brick_{0}";
        private const string HeroesPattern = "item_{0}";
        private const string IconsHolderName = "icons_holder";
        private const string TotalWinTextName = "totalbonuswin_txt";

        private const string TransformToWildSoundName = "turn_wild";
        private const string FlyingBrickSoundName = "brick";

        private const string WildTransformer = "magic_mc";

        private const string DefaultAnimationName = "";

        private const string FlyingBrickDefaultStateName = "invis";
        private const string FlyingBrickEnabledStateName = "fly";

        private const string DefaultStateName = "default";

        private const string PanelBrickEnabledStateName = "down";
        private const string HeroTransformStateName = "anim";
        private const string StaticTransformedStateName = "wild";

        private const string PanelBrickDisabledStateName = "up";
        private const string StaticNotTransformedStateName = "start";

        private const string IconDefaultStateName = "static";

        private const string DefaultTextFormat = "#,0.00";

        private readonly ReelEngine _engine;
        private readonly SceneObject _flyingBrick;
        /// <summary>
        /// Panel slots, heroes and icons are keyed from 1, so every destHolderId, heroId or
        /// progress value passed in must fall inside those key ranges or the lookup throws.
        /// </summary>
        private readonly Dictionary<int, SceneObject> _destPlaceholders;
        private readonly Dictionary<int, SceneObject> _heroes;
        private readonly Dictionary<int, SceneObject> _icons;
        private readonly Vector2D _offset;
        private readonly int _lastReelIdx;
        private readonly int _brickIconId;
        private readonly TextSceneObject _balanceText;

        private readonly BaseSoundSceneObject _turnSound;
        private readonly BaseSoundSceneObject _brickSound;

        private readonly SceneObject _wildHolder;

        private bool _showFract;

        internal GoldenBrickAnimator(ReelEngine engine, SceneObject rootScene, int lastReelIdx, int brickIconId)
        {
            _engine = engine;
            _flyingBrick = rootScene.BFSearch<SceneObject>(FlyingBrickName);
            _destPlaceholders = new Dictionary<int, SceneObject>(ProgressiveCount);

            for (int i = 1; i <= ProgressiveCount; ++i)
                _destPlaceholders[i] = rootScene.BFSearch<SceneObject>(string.Format(BrickStepFormat, i));

            _heroes = new Dictionary<int, SceneObject>(HeroesCount);
            for (int i = 1; i <= HeroesCount; ++i)
                _heroes[i] = rootScene.BFSearch<SceneObject>(string.Format(HeroesPattern, i));

            _icons = new Dictionary<int, SceneObject>(IconsCount);
            // Icon i is taken from reel 0 with icon id i + IconOffset, so icons 1..4 use ids
            // 14..17; the hero overload matches visible reel ids against the same sum.
            for (int i = 1; i <= IconsCount; ++i)
                _icons[i] = _engine.IconModel.Icon(0, i + IconOffset, false).Components.All[0] as SceneObject;

            // The position of the icons holder is later added to reel-cell positions to turn them
            // into coordinates in this scene.
            _offset = rootScene.BFSearch<SceneObject>(IconsHolderName).Model.Position;

            _lastReelIdx = lastReelIdx;
            _brickIconId = brickIconId;
            _balanceText = rootScene.BFSearch<TextSceneObject>(TotalWinTextName);

            _turnSound = rootScene.BFSearch<SceneObject>(TransformToWildSoundName).Components.All[0] as BaseSoundSceneObject;
            _brickSound = rootScene.BFSearch<SceneObject>(FlyingBrickSoundName).Components.All[0] as BaseSoundSceneObject;

            _wildHolder = rootScene.BFSearch<SceneObject>(WildTransformer);

            // _showFract is still false here, so the text starts as whole-number formatting of
            // zero.
            SetBalance(0.0);
        }

        /// <summary>
        /// Plays the brick icon's own animation on the stopped reel cell, waits for it to finish,
        /// then flies the brick to panel slot destHolderId and sets that slot to its "down" state.
        /// </summary>
        internal AbstractIntervalAction CreateAnimation(int brickLineId, int destHolderId)
        {
            var brickLine = _engine.GetStopedEntity(_lastReelIdx, brickLineId);
            var brickIcon = _engine.IconModel.Icon(_lastReelIdx, _brickIconId, false);
            var animatibleBrickIcon = _engine.IconModel.Icon(_lastReelIdx, _brickIconId, true);

            // If the last reel has no brick icon model, nothing is animated and an empty action is
            // returned.
            if (brickIcon == null)
                return new EmptyAction();

            // The stopped cell's reel position plus the holder offset is the start point for both
            // the flying brick and the animated icon.
            var zero = brickLine.Get<Vector2D>(_engine.EntitiesEngine.GetComponentIndex(ComponentNames.Position)) + _offset;
            _flyingBrick.Model.Position = zero;
            animatibleBrickIcon.Model.Position = zero;

            // The wait that follows is exactly as long as the icon's default animation, so the
            // flight starts only after it ends.
            var duraction = animatibleBrickIcon.Actions[DefaultAnimationName].Duration;

            // Stopping the sound before playing it restarts it even if it is still playing from an
            // earlier brick.
            return new SequenceAction(
                ActionPlans.Line.StartAnimationOnIcon(_engine, _lastReelIdx, brickLineId, DefaultAnimationName),
                ActionPlans.Delay(duraction),
                ActionPlans.Sounds.Stop(_brickSound),
                ActionPlans.Sounds.Play(_brickSound),
                new FuncAction(() => _flyingBrick.PostStateMachineEvent(FlyingBrickDefaultStateName)),
                new FuncAction(() => _flyingBrick.PostStateMachineEvent(FlyingBrickEnabledStateName)),
                new MoveToObject(_flyingBrick, _destPlaceholders[destHolderId])
                    .WithInterpolateFunction(Vector2D.LinearInterpolation)
                    .WithDuration(FlyDuration),
                new FuncAction(() =>
            {
                _destPlaceholders[destHolderId].PostStateMachineEvent(PanelBrickEnabledStateName);
            }));
        }

        /// <summary>
        /// Runs the brick flight first, then turns hero heroId to wild; heroId must be 1..4 here
        /// because the reel icons dictionary has only four keys.
        /// </summary>
        internal AbstractIntervalAction CreateAnimation(
            int brickLineId,
            int destHolderId,
            int heroId,
            List<List<int>> viewReels)
        {
            var actions = new List<AbstractIntervalAction>();
            {
                // The hero's transform state on the reel icon is looked up now, when the sequence
                // is built; its enter-action duration sets how long the parallel group lasts.
                var state = _icons[heroId].StateMachine.FindStateById(HeroTransformStateName);
                // The reel icon is animated only if its id appears anywhere on the visible reels,
                // for example id 15 for heroId 2.
                if (viewReels.SelectMany(p => p).Any(p => p == IconOffset + heroId))
                {
                    actions.Add(new FuncAction(() => _icons[heroId].PostStateMachineEvent(state.Id)));
                }

                actions.Add(ActionPlans.Sounds.Stop(_turnSound));
                actions.Add(ActionPlans.Sounds.Play(_turnSound));

                actions.Add(new FuncAction(() => _heroes[heroId].PostStateMachineEvent(HeroTransformStateName)));
                actions.Add(new FuncAction(() => _wildHolder.PostStateMachineEvent(string.Format(HeroesPattern, heroId))));
                // This empty action stretches the parallel group to the transform animation's
                // length, since the state posts themselves finish at once.
                actions.Add(new EmptyAction().WithDuration(state.EnterAction.Duration));
            }

            var animation = CreateAnimation(brickLineId, destHolderId);
            // After the transform, the icon and the wild holder return to default while the hero
            // is left in its static wild state.
            return new SequenceAction(
                    animation,
                    new ParallelAction(actions),
                    new FuncAction(() => _icons[heroId].PostStateMachineEvent(DefaultStateName)),
                    new FuncAction(() => _wildHolder.PostStateMachineEvent(DefaultStateName)),
                    new FuncAction(() => _heroes[heroId].PostStateMachineEvent(StaticTransformedStateName)));
        }

        /// <summary>
        /// Like the plain brick flight, but afterwards the fifth hero is put into its transform
        /// state and left there.
        /// </summary>
        internal AbstractIntervalAction CreateFinalAnimation(int brickLineId, int destHolderId)
        {
            return new SequenceAction(
                CreateAnimation(brickLineId, destHolderId),
                new FuncAction(()=>_heroes[HeroesCount].PostStateMachineEvent(HeroTransformStateName)));
        }

        /// <summary>
        /// Sets all panel slots up, all heroes to their untransformed state and all icons to
        /// static, with no animation.
        /// </summary>
        internal void Reset()
        {
            ResetDictItemsToState(_destPlaceholders, PanelBrickDisabledStateName);
            ResetDictItemsToState(_heroes, StaticNotTransformedStateName);
            ResetDictItemsToState(_icons, IconDefaultStateName);
        }

        private void ResetDictItemsToState(IDictionary<int, SceneObject> dict, string stateName)
        {
            foreach (var scene in dict.Values)
            {
                scene.PostStateMachineEvent(stateName);
            }
        }

        internal void SetBalance(double balance)
        {
            if (_balanceText == null)
                return;

            // With _showFract false the whole-number formatter is used; otherwise two fixed
            // decimals in the invariant culture, such as 1,234.50.
            _balanceText.Text = _showFract == false? balance.ToCommaSeparatedString() : balance.ToString(DefaultTextFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Rebuilds the screen for a given progress: slots 1..progress are set down, and one hero
        /// per three bricks is set to wild.
        /// </summary>
        internal void Restore(int progress, double balance)
        {
            for (int i = 1; i <= progress; i++)
            {
                _destPlaceholders[i].PostStateMachineEvent(PanelBrickEnabledStateName);
            }

            // Integer division, so progress 7 gives two heroes and progress 15 gives five.
            var icons = progress / 3;
            for (int i = 1; i <= icons; i++)
            {
                _heroes[i].PostStateMachineEvent(StaticTransformedStateName);
                // There are five heroes but only four icons, so the fifth hero has no icon to
                // reset.
                if (_icons.ContainsKey(i))
                    _icons[i].PostStateMachineEvent(DefaultStateName);
            }

            SetFractFlag(balance);
            SetBalance(balance);
        }

        /// <summary>
        /// Decimals are shown only if the fractional part is at least 0.01: 12.5 gives 0.5 and
        /// shows decimals, while 12.004 does not.
        /// </summary>
        internal void SetFractFlag(double balance)
        {
            _showFract = !((balance % 1) < 0.01);
        }
    }
}
