/*
 * Runs a sticky-wild promotion: when the server marks cells with a promo icon id, those cells are
 * drawn as the normal wild and get a one-time stick-on animation during regular free spins. After
 * each request, ReplaceWilds rewrites the response's view reels and records the promo positions in
 * _allWildsMap. The lazy stop-transition animations then animate only the positions not yet in
 * _currentWildsMap and add them to it. The end-of-free-spins transition clears that map and stops
 * all animations. On game init, positions listed in the response's restored indexes are put back
 * into _currentWildsMap. OnInitialize must create the animator, or OnStart wires nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame.StateMachine.States;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common.StickyIcons;

namespace BRITEVEX.Machines.Slots.Components.Promotions.StickyWilds
{
    internal class StickyWildsPromotionComponent : SlotComponentBase
    {
        /// <summary>
        /// Promo-icon positions (reel, row) from the latest response only; cleared on each request.
        /// </summary>
        private readonly List<Tuple<int, int>> _allWildsMap = new List<Tuple<int, int>>();
        /// <summary>
        /// Positions already stuck during the current free-spins run, so each cell animates once
        /// per run.
        /// </summary>
        private readonly List<Tuple<int, int>> _currentWildsMap = new List<Tuple<int, int>>();
        private StickyIconsAnimator _wildAnimator;
        private PromotionInfoComponent _promoInfo;

        public StickyWildsPromotionComponent(PromotionInfoComponent promoInfo)
        {
            _promoInfo = promoInfo;
        }

        protected override void OnInitialize()
        {
            // Needs at least one configured wild, because the promo icon borrows the first wild's
            // resources.
            if (_promoInfo.StickyWild.HasPromo() && Params.WildIcons.Any())
            {
                // Adding the promo id makes it count as a wild wherever Params.WildIcons is
                // consulted.
                Params.WildIcons.Add(_promoInfo.StickyWild.PromoIconId); //Add promo icon to wilds list

                int normalWildIconIndex = Params.WildIcons[0];
                GameEnvironment.IconModel.StaticIconsMapping[_promoInfo.StickyWild.PromoIconId] = normalWildIconIndex;
                GameEnvironment.IconModel.AnimatedIconsMapping[_promoInfo.StickyWild.PromoIconId] = normalWildIconIndex;
                GameEnvironment.IconModel.SoundsMapping[_promoInfo.StickyWild.PromoIconId] = normalWildIconIndex;

                _wildAnimator = new StickyIconsAnimator(GameEnvironment.ReelEngine);

                var iconsRenderObject = ((IconsSceneObject) GameEnvironment.IconRenderObject);
                // The promo comparer is given first, so its ordering is applied ahead of the
                // existing draw order.
                iconsRenderObject.IconDrawOrderComparer = new CompositeComparer<IconsInfo>(
                    new StickyWildsPromotionComparer(_promoInfo.StickyWild.PromoIconId),
                    iconsRenderObject.IconDrawOrderComparer);
            }
        }

        protected override void OnStart()
        {
            if (_promoInfo.StickyWild.HasPromo() && _wildAnimator != null)
            {
                // The original animations are read once here, so each lazy wrapper plays the
                // sticky-wild animation and then the original transition animation; a null
                // original becomes an EmptyAction.
                var baseStopToFreeSpinAnim = StateMachine.StopToFreeSpin.Animation;
                var baseStopToBeginFreeSpinAnim = StateMachine.StopToBeginFreeSpin.Animation;
                var baseStopToEndFreeSpinAnim = StateMachine.StopToEndFreeSpin.Animation;
                var baseStopToScatterAnim = StateMachine.StopToScatter.Animation;
                var baseStopToBonusAnim = StateMachine.StopToBonus.Animation;

                StateMachine.InitGame.ParamedEntered += RestoreWilds;

                StateMachine.StopToScatter.SetLazyAnimation(
                    r => WrapCreateAnimation(baseStopToScatterAnim)
                );
                StateMachine.StopToBonus.SetLazyAnimation(
                    r => WrapCreateAnimation(baseStopToBonusAnim)
                );
                StateMachine.StopToFreeSpin.SetLazyAnimation(
                    r => WrapCreateAnimation(baseStopToFreeSpinAnim)
                );
                StateMachine.StopToBeginFreeSpin.SetLazyAnimation(
                    r => WrapCreateAnimation(baseStopToBeginFreeSpinAnim)
                );
                // At the end of free spins the order is reversed: sticky state is cleared first,
                // then the original animation plays.
                StateMachine.StopToEndFreeSpin.SetLazyAnimation(_ => new SeriesAction(
                    BuildRemoveStickyWildsAnimation(),
                    baseStopToEndFreeSpinAnim ?? new EmptyAction()
                ));

                StateMachine.MakeRequest.ParamedEntered += MakeRequestOnEntered;
            }
        }

        protected override void OnStop()
        {
            // Only the event handlers are detached; removing a handler that was never attached is
            // a no-op.
            if (_promoInfo.StickyWild.HasPromo())
            {
                StateMachine.InitGame.ParamedEntered -= RestoreWilds;
                StateMachine.MakeRequest.ParamedEntered -= MakeRequestOnEntered;
            }
        }

        private AbstractIntervalAction WrapCreateAnimation(AbstractIntervalAction baseAction)
        {
            return new SeriesAction(
                BuildCreateStickyWildsAnimation(),
                baseAction ?? new EmptyAction()
            );
        }

        /// <summary>
        /// Mutates the response's view reels in place, e.g. with promo 9 and normal wild 4,
        /// [[5,9],[9,2]] becomes [[5,4],[4,2]] and the map gets (0,1) and (1,0).
        /// </summary>
        private void ReplaceWilds(List<List<int>> reels)
        {
            _allWildsMap.Clear();

            int normalWildIconIndex = Params.WildIcons[0];

            for (int i = 0; i < reels.Count; i++)
            {
                var reel = reels[i];
                for (int w = 0; w < reel.Count; w++)
                {
                    int icon = reel[w];

                    if (icon == _promoInfo.StickyWild.PromoIconId)
                    {
                        reel[w] = normalWildIconIndex;
                        _allWildsMap.Add(new Tuple<int, int>(i, w));
                    }
                }
            }
        }

        private void MakeRequestOnEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            ReplaceWilds(current.ViewReels);
        }

        private AbstractIntervalAction BuildCreateStickyWildsAnimation()
        {
            // Nothing sticks outside regular free spins, or when there is a previous response that
            // has no free spins left.
            if (!GameEnvironment.SlotState.IsRegularFreespins || (
                StateMachine.MakeRequest.PreviousResponse != null && StateMachine.MakeRequest.PreviousResponse.FreeSpins.Count == 0))
            {
                return new EmptyAction();
            }

            var actionsStickOn = new List<AbstractIntervalAction>();
            var actionsStickOff = new List<AbstractIntervalAction>();

            foreach (var item in _allWildsMap)
            {
                // Only new positions animate; the map is updated when the animation is built, not
                // when it plays.
                if (!_currentWildsMap.Any(w => w.Item1 == item.Item1 && w.Item2 == item.Item2))
                {
                    _currentWildsMap.Add(item);

                    actionsStickOn.Add(
                        new FuncAction(() => _wildAnimator.StickOnAnimation(item.Item1, item.Item2,
                            _promoInfo.StickyWild.PromoIconId))
                    );
                    actionsStickOff.Add(
                        new FuncAction(() => _wildAnimator.StopAnimation(item.Item1, item.Item2,
                            _promoInfo.StickyWild.PromoIconId))
                    );
                }
            }

            if (actionsStickOn.Count == 0)
                return new EmptyAction();

            // Sequence: play the promo icon's sound if any, start every new stick-on in parallel,
            // wait the animator's duration for that icon, then stop them all in parallel.
            return new SeriesAction(
                new FuncAction(() =>
                {
                    BaseSoundSceneObject wildAnimationSound =
                        GameEnvironment.IconModel.GetIconSound(_promoInfo.StickyWild.PromoIconId);
                    if (wildAnimationSound != null)
                        wildAnimationSound.Play();
                }),
                new ParallelAction(actionsStickOn),
                new EmptyAction().WithDuration(_wildAnimator.GetAnimationDuration(_promoInfo.StickyWild.PromoIconId)),
                new ParallelAction(actionsStickOff)
            );
        }

        private AbstractIntervalAction BuildRemoveStickyWildsAnimation()
        {
            // Deferred into a FuncAction so the clearing happens when the transition runs, not
            // when it is built.
            return new FuncAction(() =>
            {
                _currentWildsMap.Clear();
                _wildAnimator.StopAllAnimations();
            });
        }

        private void RestoreWilds(SpinResponseEx current, SpinResponseEx previous)
        {
            // Restores only when the game resumes inside free spins and the server sent restored
            // indexes.
            if (current.FreeSpins.Count > 0 && current.RestoredIconsIndexes != null)
            {
                var reelsCount = current.ViewReels.Count();
                _currentWildsMap.Clear();

                current.ViewReels.Foreach((reel, line, value) =>
                {
                    int index = reelsCount*line + reel;
                    if (current.RestoredIconsIndexes.Any(x => Convert.ToInt32(x) == index))
                    {
                        _currentWildsMap.Add(new Tuple<int, int>(reel, line));
                        // Each restored cell's stick-on animation is started and immediately
                        // stopped, with no waiting as in the spin-time sequence.
                        _wildAnimator.StickOnAnimation(reel, line, _promoInfo.StickyWild.PromoIconId);
                        _wildAnimator.StopAnimation(reel, line, _promoInfo.StickyWild.PromoIconId);
                    }
                });
            }
        }

        /// <summary>
        /// Orders non-promo icons before promo icons (x normal, y promo gives -1); returns 0 when
        /// both or neither are the promo icon.
        /// </summary>
        private class StickyWildsPromotionComparer : IComparer<IconsInfo>
        {
            private readonly int _stickyWildIndex;

            public StickyWildsPromotionComparer(int stickyWildIndex)
            {
                _stickyWildIndex = stickyWildIndex;
            }

            public int Compare(IconsInfo x, IconsInfo y)
            {
                bool isXStickyWilds = x.Id == _stickyWildIndex;
                bool isYStickyWilds = y.Id == _stickyWildIndex;

                if (isXStickyWilds && isYStickyWilds || !isXStickyWilds && !isYStickyWilds)
                    return 0;

                if (!isXStickyWilds)
                    return -1;
                
                return 1;
            }
        }
    }
}
