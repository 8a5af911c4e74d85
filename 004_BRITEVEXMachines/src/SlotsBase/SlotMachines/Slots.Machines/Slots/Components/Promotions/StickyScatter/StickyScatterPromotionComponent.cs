/*
 * Runs the sticky scatter promotion during free spins. Promo wild icons from the server are turned
 * into regular wilds, remembered by position, animated once when they first appear, and kept stuck
 * until free spins end. OnInitialize builds the animator, draw-order comparer and action source.
 * OnStart hooks the InitGame and MakeRequest state entries and installs lazy animations on two
 * transitions. Positions flow from MakeRequestOnEntered into _allWildsMap, and the
 * FreeSpinToMakeRequest animation compares them with _currentWildsMap so only new ones animate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Ext;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;
using BRITEVEX.Machines.Slots.Components.Promotions.StickyWilds;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.StickyIcons;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Components.Promotions.StickyScatter
{
    internal class StickyScatterPromotionComponent : SlotComponentBase
    {
        private StickyIconsAnimator WildAnimator { get; set; }

        /// <summary>
        /// Positions as (reel, line) that already carry a stuck wild. It is filled on first
        /// animation or on a game-start restore, and cleared when free spins end.
        /// </summary>
        private readonly List<Tuple<int, int>> _currentWildsMap = new List<Tuple<int, int>>();
        /// <summary>
        /// Every promo wild position found in the latest MakeRequest response. It is rebuilt from
        /// scratch on each ReplaceWilds call.
        /// </summary>
        private readonly List<Tuple<int, int>> _allWildsMap = new List<Tuple<int, int>>();

        private readonly StickyScatterPromoRepository _promoInfo;
        private StickyScatterPromoActionSource _stickyScatterPromoActionSource;

        private int _beforeIconChangeDelay;

        public StickyScatterPromotionComponent(PromotionsRepositoryComponent repositoryComponent)
        {
            _promoInfo = repositoryComponent.GetRepository<StickyScatterPromoRepository>();
        }

        protected override void OnInitialize()
        {
            // Nothing is built when the promotion is off. OnStart uses the same check, so
            // WildAnimator and the action source are only used after this branch has run.
            if (_promoInfo.PromoEnabled)
            {
                PrepareAnimatorAndComparer(_promoInfo.PromotionStickedWildIconId);
                _stickyScatterPromoActionSource = new StickyScatterPromoActionSource(GameEnvironment.ReelEngine, GameEnvironment.SlotEventDispatcher);
            }
        }

        protected override void OnStart()
        {
            if (_promoInfo.PromoEnabled)
            {
                InitializeAnimations();
                MakeBasicSubscriptions();

                #region Lazy animation setup (at this point we have response, that we need to have)
                // The existing transition action is captured first so the promo animation can run
                // before it.
                AbstractIntervalAction baseStopToBeginFreeSpinAnim = StateMachine.FreeSpinToMakeRequest.Action;
                StateMachine.FreeSpinToMakeRequest.SetLazyAnimation(() => WrapCreateAnimation(baseStopToBeginFreeSpinAnim, _promoInfo.PromotionStickedWildIconId));
                #endregion
                // The integer cast truncates the result, so a duration of 1501 gives a delay of
                // 750.
                _beforeIconChangeDelay = (int)(WildAnimator.GetAnimationDuration(_promoInfo.PromotionStickedWildIconId + StickyScatterConstants.TransformIconIdShift) / StickyScatterConstants.ChangeIconDelayDivider);
            }
        }

        private void MakeRequestOnEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            // These reels are taken before ViewReels is changed below. Restored stickies and the
            // wild replacement are then applied to them.
            List<List<int>> originalReels = ReelsProbe.CopyReels(current.ViewReels);
            object[] restoredStickies = current.RestoredIconsIndexes;
            if (restoredStickies != null)
            {
                // In the response's view reels, every promo wild id becomes promo wild id plus
                // FakeWildIdShift, which is the id cells end on after their transform.
                ReelsProbe.ReplaceIconWithOtherIcon(current.ViewReels, _promoInfo.PromotionStickedWildIconId, _promoInfo.PromotionStickedWildIconId + StickyScatterConstants.FakeWildIdShift);
                // Restored positions are marked as promo wilds so that ReplaceWilds records them
                // together with the new ones.
                ApplyRestoredStickiesOnNewReels(restoredStickies, originalReels);
            }
            else if (previous?.RestoredIconsIndexes != null)
            {
                // There are no restored stickies now, but the previous response had some, so the
                // earlier round's stuck animations are removed.
                WildAnimator.RemoveAnimations();
            }

            ReplaceWilds(originalReels, _promoInfo.PromotionStickedWildIconId);
        }

        private void ApplyRestoredStickiesOnNewReels(object[] restoredIcons, IReadOnlyList<List<int>> reels)
        {
            foreach (object icon in restoredIcons)
            {
                // Each entry is a flat cell index mapped to a reel (X) and row (Y) through
                // GetReelLine with the reel config.
                Point position = ReelsProbe.GetReelLine(Convert.ToInt32(icon), GameEnvironment.ReelConfig);
                reels[position.X][position.Y] = _promoInfo.PromotionStickedWildIconId;
            }
        }

        private void InitGameOnEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            // On game start, the stuck wilds of a resumed free spins round are shown again without
            // the transform animation.
            RestoreWilds(current, _promoInfo.PromotionStickedWildIconId);
        }

        private AbstractIntervalAction GetStickActions(StickyIconsAnimator stickyIconsAnimator, Tuple<int, int> position, int promoWildIconId)
        {
            return _stickyScatterPromoActionSource.GetAnimationActions(stickyIconsAnimator, position, promoWildIconId, _promoInfo.PromotionSpecialScatterIconId, _beforeIconChangeDelay);
        }

        /// <summary>
        /// The order inside the events is: the transform icon's sound, all cell animations in
        /// parallel, a zero-length step, then all stop actions in parallel.
        /// </summary>
        private AbstractIntervalAction PrepareStickyAnimationActions(int soundSourceIconId, List<AbstractIntervalAction> stickActions, List<AbstractIntervalAction> stopActions)
        {
            return _stickyScatterPromoActionSource.WrapStickyActionsWithEvents(
                new SeriesAction(
                        GetPlaySoundOfIconAction(soundSourceIconId + StickyScatterConstants.TransformIconIdShift),
                        new ParallelInterval(stickActions),
                        new EmptyIntervalAction(0).WithDuration(0),
                        new ParallelInterval(stopActions)
                )
            );
        }

        private void PrepareAnimatorAndComparer(int promoWildIconId)
        {
            WildAnimator = new StickyIconsAnimator(GameEnvironment.ReelEngine, null);
            IconsSceneObject iconsSceneObject = (IconsSceneObject)GameEnvironment.IconRenderObject;
            iconsSceneObject.IconDrawOrderComparer = new CompositeComparer<ReelsEngine.IconsInfo>(
                new StickyWildsPromotionComparer(promoWildIconId),
                iconsSceneObject.IconDrawOrderComparer
            );
        }

        private void InitializeAnimations()
        {
            AbstractIntervalAction baseStopToEndFreeSpinAnim = StateMachine.StopToEndFreeSpin.Action;

            // When free spins end, the stuck wilds are cleared first. The original action, or an
            // empty one if it was null, runs after that.
            StateMachine.StopToEndFreeSpin.SetLazyAnimation(response =>
                new SeriesAction(
                    BuildRemoveStickyWildsAnimation(),
                    baseStopToEndFreeSpinAnim ?? new EmptyIntervalAction(0)
                )
            );
        }

        private void MakeBasicSubscriptions()
        {
            StateMachine.InitGame.ParamedEntered += InitGameOnEntered;
            StateMachine.MakeRequest.ParamedEntered += MakeRequestOnEntered;
        }

        private AbstractIntervalAction BuildRemoveStickyWildsAnimation()
        {
            return new FuncIntervalAction(() =>
            {
                // Clearing the map lets the next free spins round animate every wild again.
                _currentWildsMap.Clear();
                WildAnimator.StopAllAnimations();
            });
        }

        private AbstractIntervalAction WrapCreateAnimation(AbstractIntervalAction baseAction, int promoWildIconId)
        {
            return new SeriesAction(
                BuildCreateStickyWildsAnimation(promoWildIconId),
                baseAction ?? new EmptyIntervalAction(0)
            );
        }

        private AbstractIntervalAction BuildCreateStickyWildsAnimation(int promoWildIconId)
        {
            // Outside regular free spins nothing is animated and _currentWildsMap stays unchanged.
            if (!GameEnvironment.SlotState.IsRegularFreespins)
            {
                return new EmptyIntervalAction(0);
            }

            List<AbstractIntervalAction> stickActions = new List<AbstractIntervalAction>();
            List<AbstractIntervalAction> stopActions = new List<AbstractIntervalAction>();
            foreach (Tuple<int, int> item in _allWildsMap)
            {
                // Matching is done on reel and line values, so a new Tuple with equal values still
                // counts as already stuck.
                if (!_currentWildsMap.Any(w => w.Item1 == item.Item1 && w.Item2 == item.Item2))
                {
                    _currentWildsMap.Add(item);
                    stickActions.Add(GetStickActions(WildAnimator, item, promoWildIconId));
                    // Each closure captures its own item, so each stop action ends the animation
                    // on its own cell.
                    stopActions.Add(new FuncIntervalAction(() => WildAnimator.StopAnimation(item.Item1, item.Item2, promoWildIconId)));
                }
            }

            // When every position is already stuck, no sound or events are played.
            if (stickActions.Count != 0)
            {
                return PrepareStickyAnimationActions(promoWildIconId, stickActions, stopActions);
            }

            return new EmptyIntervalAction(0);
        }

        public void ReplaceWilds(List<List<int>> reels, int promoWildIconId)
        {
            _allWildsMap.Clear();
            // Only the first configured wild icon is used as the replacement.
            var wildId = Params.WildIcons[0];
            for (var reelIndex = 0; reelIndex < reels.Count; reelIndex++)
            {
                var reel = reels[reelIndex];
                for (var iconIndex = 0; iconIndex < reel.Count; iconIndex++)
                {
                    // Example: with promo wild 20 and regular wild 1, a 20 at reel 2, row 1
                    // becomes 1, and (2, 1) is recorded.
                    if (reel[iconIndex] == promoWildIconId)
                    {
                        reel[iconIndex] = wildId;
                        _allWildsMap.Add(new Tuple<int, int>(reelIndex, iconIndex));
                    }
                }
            }
        }

        private void RestoreWilds(SpinResponseEx current, int promoWildIconId)
        {
            // This acts only when free spins remain and restored indexes exist. Otherwise
            // _currentWildsMap keeps its contents.
            if (current.FreeSpins.Count > 0 && current.RestoredIconsIndexes != null)
            {
                _currentWildsMap.Clear();
                int reelsCount = current.ViewReels.Count;

                current.ViewReels.Foreach((reel, line, value) =>
                {
                    int index = reelsCount * line + reel;
                    if (current.RestoredIconsIndexes.Any(x => Convert.ToInt32(x) == index))
                    {
                        _currentWildsMap.Add(new Tuple<int, int>(reel, line));
                        // The animation is started and then stopped straight away, in the same way
                        // the stop actions follow a live transform.
                        WildAnimator.StickOnAnimation(reel, line, promoWildIconId);
                        WildAnimator.StopAnimation(reel, line, promoWildIconId);
                    }
                });
            }
        }

        private AbstractIntervalAction GetPlaySoundOfIconAction(int iconId)
        {
            return new FuncIntervalAction(() =>
            {
                var sound = GameEnvironment.IconModel.GetIconSound(iconId);
                // Icons that have no sound are skipped.
                sound?.Play();
            });
        }
    }
}
