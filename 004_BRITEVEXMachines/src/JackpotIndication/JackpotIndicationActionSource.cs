/*
 * Supplies the JackpotIndication feature's named animation sets. Each set is a factory that turns
 * the current view DTO into parallel text-progress animations on indicator nodes. All sets go
 * through UpdateIndicators and differ only in duration, in which JackpotStatus fields give the
 * start and end values, and in which jackpot ids are animated. Indicator nodes are resolved lazily
 * by formatting the name pattern with a jackpot id, searching under the holder taken in
 * OnInitialize, and caching the result per id. OnInitialize must therefore run before any set is
 * invoked.
 */
using System;
using System.Collections.Generic;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using BRITEVEX.AnimationActions.Text;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using SM.TextValueFormatter.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.JackpotIndication
{
    public class JackpotIndicationActionSource : FeatureActionSourceBase
    {
        private readonly int[] _jackpotIds;
        private readonly int _jackpotAnimationDuration;
        private readonly string _indicatorsNamePattern;
        /// <summary>
        /// Cache from jackpot id to its indicator node under _rootHolder, filled on first use by
        /// GetTextIndicator.
        /// </summary>
        private Dictionary<int, AbstractNode> _indicators;
        private AbstractNode _rootHolder;

        public JackpotIndicationActionSource(int jackpotAnimationDuration, int[] jackpotIds, string indicatorsNamePattern)
        {
            _jackpotIds = jackpotIds;
            _indicatorsNamePattern = indicatorsNamePattern;
            _jackpotAnimationDuration = jackpotAnimationDuration;
        }

        protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext)
        {
            _rootHolder = GetHolder(featureInitializeContext);
            _indicators = new Dictionary<int, AbstractNode>();
        }

        protected override Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> FillAnimationSets()
        {
            var animationSetsDic = new Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>
            {
                {"Anim Set", AnimSetFunc},
                {"Update Set", AnimUpdateFunc}
            };

            // "Reset Set" resets every configured jackpot at once.
            animationSetsDic.Add("Reset Set", (info, context) => AnimResetByIdFunc(info, context, _jackpotIds));

            // One reset set per jackpot, keyed by array position rather than by id. For example,
            // ids {3, 7} yield "Reset by id Set 0", which resets jackpot 3, and "Reset by id Set
            // 1", which resets jackpot 7.
            for (var i = 0; i < _jackpotIds.Length; i++)
            {
                // A per-iteration copy for the lambda to capture. A C# for-loop variable is shared
                // across iterations, so capturing i would leave every lambda reading
                // _jackpotIds[Length] and failing.
                int jackpotId = i;
                animationSetsDic.Add($"Reset by id Set {jackpotId}",
                    (info, context) => AnimResetByIdFunc(info, context, new[] {_jackpotIds[jackpotId]}));
            }

            return animationSetsDic;
        }

        /// <summary>
        /// Virtual hook that narrows the indicator search to a subtree; by default the whole root
        /// scene is searched.
        /// </summary>
        protected virtual ContainerNode GetHolder(IFeatureInitializeContext featureInitializeContext)
        {
            return featureInitializeContext.RootScene;
        }

        /// <summary>
        /// A null jackpotIds means all configured ids. Every id used must be a key of the DTO's
        /// Jackpots, or the indexer throws KeyNotFoundException.
        /// </summary>
        AbstractIntervalAction UpdateIndicators(IFeatureBuilderViewInfo featureBuilderViewInfo, float duration, Func<JackpotStatus, double> from, Func<JackpotStatus, double> to, int[] jackpotIds = null)
        {
            var animations = ParallelActionBuilder.CreateActionBuilder();
            // The cast throws InvalidCastException unless the view DTO is a
            // JackpotIndicationModelDto, which is what JackpotIndicationDataBuilder produces.
            var indicatorsModelDto = (JackpotIndicationModelDto) featureBuilderViewInfo.CurrentFeatureViewDto;
            jackpotIds = jackpotIds ?? _jackpotIds;
            
            foreach (var jackpotId in jackpotIds)
            {
                animations.Add(new AnimateTextProgressAction(GetTextIndicator(jackpotId),
                    from(indicatorsModelDto.Jackpots[jackpotId]), 
                    to(indicatorsModelDto.Jackpots[jackpotId]), duration));
            }

            return animations.Build();
        }

        AbstractNode GetTextIndicator(int jackpotId)
        {
            if (_indicators.TryGetValue(jackpotId, out AbstractNode indicator))
            {
                return indicator;
            }
            // The pattern takes the id as argument 0. For example, a pattern "Jackpot_{0}" with id
            // 2 searches for "Jackpot_2".
            string name = string.Format(_indicatorsNamePattern, jackpotId);
            // Stores whatever the search returns, so the scene is searched only once per id.
            return _indicators[jackpotId] = _rootHolder.BfSearch(name);
        }

        AbstractIntervalAction AnimSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            // Counts up from the previous final amount to the current amount, which is the won
            // prize when the jackpot was won.
            return UpdateIndicators(featureBuilderViewInfo, _jackpotAnimationDuration, s => s.PreviousFinalJackpotAmount, s => s.CurrentJackpotAmount);
        }

        AbstractIntervalAction AnimResetByIdFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext, int[] jackpotIds)
        {
            // Runs from the current amount to the final accumulated amount, either for the given
            // ids only or for all of them.
            return UpdateIndicators(featureBuilderViewInfo, _jackpotAnimationDuration, s => s.CurrentJackpotAmount, s => s.FinalJackpotAmount, jackpotIds);
        }

        AbstractIntervalAction AnimUpdateFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            // Zero duration with equal start and end simply writes the final amount.
            return UpdateIndicators(featureBuilderViewInfo, 0, s => s.FinalJackpotAmount, s => s.FinalJackpotAmount);
        }
    }
}
