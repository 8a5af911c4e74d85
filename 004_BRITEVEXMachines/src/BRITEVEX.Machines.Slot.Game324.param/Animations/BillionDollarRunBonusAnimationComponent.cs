/*
 * Builds the animation sequences for bonus, free-spin and regular spins in this slot game, and the
 * logic that awards extra free spins from special icons. The three animation components each hand
 * the reel engine, the visible reel grid and the win lines to game-specific line and slot-stop
 * actions. The bonus and scatter paths first run the extra-spins sequence from
 * BillionDollarRunAnimatorComponent, then play their line action.
 * BillionDollarRunAddFreeSpinAnimator finds the winning icons that award spins. For each one it
 * shows a "+N" badge on the icon, flies the badge to a placeholder and pushes the running spin
 * total to the indicator callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.SpinSchemas;
using ReelsEngine.BaseGame.Utils;
using ReelsEngine.Lines;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Actions.Anticipation;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines.Animations;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines.Services;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLinesSchema;
using BRITEVEX.Machines.Slots.Games.Game324.Actions;

namespace BRITEVEX.Machines.Slots.Games.Game324.Animations
{
    // ReSharper disable once InconsistentNaming
    internal class BillionDollarRunBonusAnimationComponent : BonusAnimationComponent
    {
        /// <summary>
        /// Used only by the bonus animation, to hide the free-spin indicator once the extra-spins
        /// sequence has finished.
        /// </summary>
        private readonly BillionDollarRunFreeSpinIndicatorComponent _indicator;
        private readonly BillionDollarRunAnimatorComponent _animatorComponent;

        public BillionDollarRunBonusAnimationComponent(
            BillionDollarRunFreeSpinIndicatorComponent indicator,
            BillionDollarRunAnimatorComponent animatorComponent)
        {
            _indicator = indicator;
            _animatorComponent = animatorComponent;
        }

        /// <summary>
        /// The steps run in series: extra-spins badges and indicator updates, then the indicator is
        /// hidden, then the bonus win lines play on a "repeated" loop. The starting count is the
        /// free-spin count of the previous response, so the indicator totals build on the spins the
        /// player already had.
        /// </summary>
        protected override AbstractIntervalAction CreateBonusAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return new SeriesAction(
                _animatorComponent.BuildAnimation(
                    response.WinLines,
                    response.ViewReels,
                    GameEnvironment.FreeSpinIndicator.Show,
                    StateMachine.MakeRequest.PreviousResponse.FreeSpins.Count),
                new FuncAction(()=>_indicator.HideIndicatorManually(), true),
                new BillionDollarRunBonusLineAction(
                    GameEnvironment.ReelEngine,
                    response.ViewReels,
                    response.WinLines,
                    GameEnvironment.LineModel,
                    GameEnvironment.LineRenderObject,
                    GetRegularSpinConfig(),
                    (FastString)"repeated",
                    Params.WildIcons,
                    Params.DoubleIcons,
                    GetRegularSoundModel().GetWinSound()));
        }

        /// <summary>
        /// Passes the scatter icons so the stop action can drive anticipation for them while the
        /// reels stop.
        /// </summary>
        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponseEx r)
        {
            return new BillionDollarRunSlotStopAction(
                GameEnvironment.ReelEngine,
                r.ViewReels,
                GetRegularSpinConfig(),
                GameEnvironment.GameConfig.AnticipationConfig,
                GetRegularSoundModel(),
                GameEnvironment.AnticipatorActivator,
                Params.ScatterIcons);
        }

    }

    internal class BillionDollarRunFreeSpinAnimationComponent : FreeSpinAnimationComponent
    {
        private readonly BillionDollarRunAnimatorComponent _animatorComponent;

        public BillionDollarRunFreeSpinAnimationComponent(BillionDollarRunAnimatorComponent animatorComponent)
        {
            _animatorComponent = animatorComponent;
        }

        /// <summary>
        /// The regular free-spin and gift free-spin animations differ only in the spin config they
        /// pass: FreeSpinConfig here, GiftSpinConfig in the gift variant.
        /// </summary>
        protected override AbstractIntervalAction CreateFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return new BillionDollarRunFreeSpinLineAction(
                GameEnvironment.ReelEngine,
                response.ViewReels,
                response.WinLines,
                GameEnvironment.LineModel,
                GameEnvironment.LineRenderObject,
                GameEnvironment.GameConfig.FreeSpinConfig,
                Params.WildIcons,
                Params.DoubleIcons,
                GameEnvironment.FreeSpinSoundModel.GetWinSound(),
                FsSound);
        }

        protected override AbstractIntervalAction CreateGiftFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return new BillionDollarRunFreeSpinLineAction(
                GameEnvironment.ReelEngine,
                response.ViewReels,
                response.WinLines,
                GameEnvironment.LineModel,
                GameEnvironment.LineRenderObject,
                GameEnvironment.GameConfig.GiftSpinConfig,
                Params.WildIcons,
                Params.DoubleIcons,
                GameEnvironment.FreeSpinSoundModel.GetWinSound(),
                FsSound);
        }

        /// <summary>
        /// Unlike ordinary free spins, a scatter win first plays the extra-spins sequence, with the
        /// previous response's count as its base, and then the scatter line action. That line
        /// action also receives the free-spin start sound.
        /// </summary>
        protected override AbstractIntervalAction CreateScatterAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return new SeriesAction(
                _animatorComponent.BuildAnimation(
                    response.WinLines,
                    response.ViewReels,
                    GameEnvironment.FreeSpinIndicator.Show,
                    StateMachine.MakeRequest.PreviousResponse.FreeSpins.Count),
                new BillionDollarRunScatterLineAction(
                GameEnvironment.ReelEngine,
                response.ViewReels,
                response.WinLines,
                GameEnvironment.LineModel,
                GameEnvironment.LineRenderObject,
                GameEnvironment.GameConfig.FreeSpinConfig,
                (FastString)"repeated",
                GameEnvironment.FreeSpinSoundModel.GetWinSound(),
                GameEnvironment.FreeSpinSoundModel.GetStartSpinSound(),
                Params.ScatterIcons,
                Params.WildIcons,
                Params.DoubleIcons));
        }

        /// <summary>
        /// Uses the spin config and sound model supplied by the caller, not the regular ones, so
        /// the same stop action serves every free-spin variant.
        /// </summary>
        protected override AbstractIntervalAction CreateSlotStopAction(
            SpinResponseEx response,
            ISpinConfig spinConfig,
            IReelSoundModel soundModel)
        {
            return new BillionDollarRunSlotStopAction(
                GameEnvironment.ReelEngine,
                response.ViewReels,
                spinConfig,
                GameEnvironment.GameConfig.AnticipationConfig,
                soundModel,
                GameEnvironment.AnticipatorActivator,
                Params.ScatterIcons);
        }
    }
}

namespace BRITEVEX.Machines.Slots.Games.Game324
{
    /// <summary>
    /// Builds one action sequence for all the icons that award extra free spins. A single badge
    /// object is reused for every icon, so the per-icon steps must run one after another.
    /// </summary>
    internal class BillionDollarRunAddFreeSpinAnimator
    {
        private readonly ReelEngine _engine;
        private readonly SceneObject _freeSpinItem;
        private readonly SceneObject _placeholder;
        private readonly int _reelCount;
        /// <summary>
        /// Subtracted from an icon's drawable id to get the number of spins that icon adds.
        /// </summary>
        private readonly int _offset;

        /// <summary>
        /// Looked up once, in the constructor. The text is overwritten with each icon's "+N" value
        /// as the series runs.
        /// </summary>
        private TextSceneObject _freeSpinText;

        internal BillionDollarRunAddFreeSpinAnimator(ReelEngine engine, SceneObject freeSpinItem, SceneObject placeholder, int offset)
        {
            _engine = engine;
            _reelCount = engine.ReelConfig.ReelCount;
            _freeSpinItem = freeSpinItem;
            _placeholder = placeholder;
            _offset = offset;
            _freeSpinText = _freeSpinItem.BFSearch<TextSceneObject>((FastString)"fs_amount_txt");
        }

        /// <summary>
        /// Returns an EmptyAction when no winning icon awards spins. Otherwise it returns a series
        /// with three steps per awarding icon: play, fly, then update the indicator.
        /// </summary>
        internal AbstractIntervalAction BuildAnimation(
            IEnumerable<Line> winLines,
            List<List<int>> viewReels,
            System.Action<int> updateIndicatorAction,
            int initialFreeSpinCount)
        {
            // Distinct keeps an icon that sits on several win lines from being counted more than
            // once. The icons are processed in the order they first appear across the win lines.
            var indexes =
                winLines
                    .SelectMany(p => p.IconsIndexes)
                    .Distinct()
                    .Where(p => BillionDollarRunLineUtils.MoreFreeSpinsIcons.Contains(ToDrawableId(viewReels, p)))
                    .ToList();

            if (indexes.Count == 0)
            {
                return new EmptyAction();
            }
            var actions = new List<AbstractIntervalAction>();
            // The total is accumulated while the sequence is built, and each indicator step
            // captures the value reached so far. With a starting count of 5 and icons adding 1 and
            // then 2, the indicator shows 6 and then 8.
            var freeSpinCount = initialFreeSpinCount;
            foreach (var index in indexes)
            {
                var drawableId = ToDrawableId(viewReels, index);
                // Because ids 11, 12 and 13 are consecutive, they add three consecutive spin
                // counts.
                var addedCount = drawableId - _offset;
                freeSpinCount += addedCount;

                actions.Add(CollectPlayAnimActions(index, drawableId, addedCount));
                actions.Add(CollectFlyActions());
                actions.Add(CollectUpdateIndicatorActions(updateIndicatorAction, freeSpinCount));
            }

            return new SeriesAction(actions);
        }

        private AbstractIntervalAction CollectPlayAnimActions(int index, int drawableId, int addedCount)
        {
            var actions = new List<AbstractIntervalAction>();
            var durationEmpty = 0f;
            // Positions are numbered across the reels row by row. With 5 reels, index 7 is reel 2,
            // row 1.
            var entity = _engine.GetStopedEntity(index % _reelCount, index / _reelCount);
            // The position and entity are read when the sequence is built, not when it plays, so
            // they reflect the reels as they stand at build time.
            var position = entity.Get<Vector2D>(_engine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.Position));
            // The wait length is taken from the icon's unnamed animation. If the icon or that
            // animation is missing, the wait is zero and the badge shows with no pause.
            if (_engine.IconModel.Icon(0, drawableId, true) is var icon && icon != null 
                && icon.Actions.TryGetValue((FastString)string.Empty, out var action))
            {
                durationEmpty = action.Duration;
            }

            actions.Add(new FuncAction(() =>
            {
                _freeSpinText.Text = $"+{addedCount}";
            }, true));

            actions.Add(new FuncAction(() =>
            {
                _freeSpinItem.Model.Position = position;
            }, true));

            actions.Add(new FuncAction(() =>
            {
                _engine.StartAnimation(entity, (FastString)string.Empty);
            }, true));

            actions.Add(new FuncAction(() =>
            {
                _freeSpinItem.PostStateMachineEvent((FastString)"show");
            }, true));

            // Holds the sequence while the icon animation plays, so the animation is stopped only
            // after its full length.
            actions.Add(new EmptyAction() { Duration = durationEmpty });


            actions.Add(new FuncAction(() =>
            {
                _engine.StopAnimation(entity, (FastString)string.Empty);
            }, true));

            return new SeriesAction(actions);
        }

        /// <summary>
        /// Moves the badge from the icon to the placeholder over 1000 duration units, using linear
        /// interpolation. It then returns the badge to its "default" state so the next icon can
        /// show it again.
        /// </summary>
        private AbstractIntervalAction CollectFlyActions()
        {
            var actions = new List<AbstractIntervalAction>
            {
                new MoveToObject(_freeSpinItem, _placeholder)
                    .WithInterpolateFunction(Vector2D.LinearInterpolation)
                    .WithDuration(1000f),
                new FuncAction(() =>
                {
                    _freeSpinItem.PostStateMachineEvent((FastString)"default");
                }, true)
            };
            return new SeriesAction(actions);
        }

        /// <summary>
        /// The total is fixed when the sequence is built, so later changes to the running count do
        /// not affect this step.
        /// </summary>
        private AbstractIntervalAction CollectUpdateIndicatorActions(System.Action<int> updateIndicatorAction, int totalCount)
        {
            return new FuncAction(() =>
            {
                updateIndicatorAction(totalCount);
            }, true);
        }

        /// <summary>
        /// viewReels is indexed by reel first, then by row, using the same index split as
        /// CollectPlayAnimActions.
        /// </summary>
        private int ToDrawableId(List<List<int>> viewReels, int index)
        {
            return viewReels[index % _reelCount][index / _reelCount];
        }
    }
}

namespace BRITEVEX.Machines.Slots.Games.Game324.Animations
{
    /// <summary>
    /// Ordinary spins loop their win lines with the "repeated" mode, using the regular config and
    /// sound.
    /// </summary>
    internal class BillionDollarRunRegularSpinAnimationComponent : RegularSpinAnimationComponent
    {
        protected override AbstractIntervalAction CreateLineAnimation(BaseActionPlanBuilder apb, SpinResponseEx response, Func<IReelSoundModel> soundModelFactory)
        {
            return new BillionDollarRunRegularLineAnimation(
                GameEnvironment.ReelEngine,
                response.ViewReels,
                response.WinLines,
                GameEnvironment.LineModel,
                GameEnvironment.LineRenderObject,
                GetRegularSpinConfig(),
                (FastString)"repeated",
                Params.WildIcons,
                Params.DoubleIcons,
                GetRegularSoundModel().GetWinSound());
        }

        /// <summary>
        /// During auto spins the line action uses FreeSpinConfig, and the win sound comes from the
        /// sound model produced by the factory.
        /// </summary>
        protected override AbstractIntervalAction CreateAutoSpinsLineAnimation(
            BaseActionPlanBuilder apb, 
            SpinResponseEx response,
            Func<IReelSoundModel> soundModelFactory)
        {
            return new BillionDollarRunAutoSpinAction(
                GameEnvironment.ReelEngine,
                response.ViewReels,
                response.WinLines,
                GameEnvironment.LineModel,
                GameEnvironment.LineRenderObject,
                GameEnvironment.GameConfig.FreeSpinConfig,
                Params.WildIcons,
                Params.DoubleIcons,
                soundModelFactory().GetWinSound(),
                FsSound);
        }
    }
}
