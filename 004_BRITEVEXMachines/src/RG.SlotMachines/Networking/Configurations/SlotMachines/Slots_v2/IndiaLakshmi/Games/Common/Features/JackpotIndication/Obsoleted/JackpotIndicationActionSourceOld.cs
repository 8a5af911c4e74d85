/*
 * Builds the jackpot indicator animations for the feature's animation sets. Initialization finds
 * one text node per jackpot by name in the root scene and keeps the bet manager. Each set then
 * reads the per-jackpot statuses from the current view DTO and animates every indicator between
 * two prize pool values chosen for that set. The shown number is the animated pool plus the
 * jackpot's multiplier times the current total bet, which is read again on each update, so bet
 * changes appear while an animation runs.
 */
using System;
using System.Collections.Generic;
using Evtero.Actions.Interval;
using Evtero.Ext;
using Evtero.Scene.V3;
using BRITEVEX.AnimationActions.Hierarchy;
using BRITEVEX.AnimationActions.Text;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using SM.TextValueFormatter.Contracts;
using SM.TextValueFormatter.Implementation.Container;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.JackpotIndication.Obsoleted
{
    [Obsolete("use JackpotIndicationActionSource instead")]
    public class JackpotIndicationActionSourceOld : FeatureActionSourceBase
    {
        private readonly int _jackpotAnimationDuration;
        private readonly int[] _jackpotIds;
        private readonly string[] _indicatorsName;
        /// <summary>
        /// Indicator text nodes keyed by jackpot id and filled in OnInitialize; every id in
        /// _jackpotIds needs an entry here, or the lookup in UpdateIndicators throws.
        /// </summary>
        private readonly Dictionary<int, AbstractNode> _indicators; 

        private BetManager _betManager;

        public JackpotIndicationActionSourceOld(int jackpotAnimationDuration, int[] jackpotIds, string[] indicatorsName)
        {
            _jackpotIds = jackpotIds;
            _indicatorsName = indicatorsName;
            _jackpotAnimationDuration = jackpotAnimationDuration;
            _indicators = new Dictionary<int, AbstractNode>();
        }

        protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext)
        {
            ContainerNode rootScene = featureInitializeContext.RootScene;

            // Names and ids are paired by index, so _jackpotIds must hold at least as many entries
            // as _indicatorsName.
            for (int i = 0; i < _indicatorsName.Length; i++)
            {
                int jackpotId = _jackpotIds[i];
                _indicators[jackpotId] = rootScene.BfSearch(_indicatorsName[i]);
            }

            _betManager = featureInitializeContext.BetManager;
        }

        protected override Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> FillAnimationSets()
        {
            return new Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>
            {
                {"Anim Set", AnimSetFunc},
                {"Reset Set", AnimResetFunc},
                {"Recovery Set", AnimRestoreFunc},
                {"Update Set", AnimUpdateFunc},
            };
        }

        /// <summary>
        /// Puts one text progress action per jackpot into a single series, using from and to to
        /// pick each JackpotStatus's start and end pool; when there is no current view DTO, the
        /// series is built empty.
        /// </summary>
        private AbstractIntervalAction UpdateIndicators(IFeatureBuilderViewInfo featureBuilderViewInfo, float duration, Func<JackpotStatus, double> @from,
            Func<JackpotStatus, double> to)
        {
            IActionBuilder resultAction = SeriesActionBuilder.CreateActionBuilder();

            var modelDto = (JackpotIndicationModelDtoOld) featureBuilderViewInfo.CurrentFeatureViewDto;

            // The bet share is passed as a closure, not a value, so it is evaluated on every
            // update; e.g. a multiplier of 50 with a total bet of 20 adds 1000 to whatever pool
            // value the animation has reached.
            if (modelDto != null)
                foreach (var jackpotId in _jackpotIds)
                    resultAction.Add(new DependentAnimateTextProgressAction(
                        _indicators[jackpotId],
                         from(modelDto.Jackpots[jackpotId]),
                        to(modelDto.Jackpots[jackpotId]),
                        () => (modelDto.Jackpots[jackpotId].Multiplier*_betManager.TotalBet),
                        duration,
                        waitForProgressFinished: false
                        ));

            return resultAction.Build();
        }

        private AbstractIntervalAction AnimSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            // Set animation: runs from the pool before the spin to the pool this spin reached,
            // over the configured duration.
            return UpdateIndicators(featureBuilderViewInfo, _jackpotAnimationDuration, s => s.OldPrizePool, s => s.PrizePool);
        }

        private AbstractIntervalAction AnimResetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            // Reset animation: runs from the reached pool to the pool reported after the spin,
            // over the same duration.
            return UpdateIndicators(featureBuilderViewInfo, _jackpotAnimationDuration, s => s.PrizePool, s => s.FinalPrizePool);
        }

        private AbstractIntervalAction AnimRestoreFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            // Recovery and update use zero duration with equal ends, so they just redraw the final
            // pool plus the current bet share.
            return UpdateIndicators(featureBuilderViewInfo, 0, s => s.FinalPrizePool, s => s.FinalPrizePool);
        }

        private AbstractIntervalAction AnimUpdateFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            return UpdateIndicators(featureBuilderViewInfo, 0, s => s.FinalPrizePool, s => s.FinalPrizePool);
        }
        
        private class DependentAnimateTextProgressAction : AnimateTextProgressAction
        {
            private readonly Func<double> _externalSource;

            public DependentAnimateTextProgressAction(AbstractNode sceneObject, double fromValue, double toValue, Func<double> externalSource, float duration,
                RangeFormatContainer valueFormatter = null, bool waitForProgressFinished = true) :
                base(sceneObject, fromValue, toValue, duration, valueFormatter, waitForProgressFinished)
            {
                _externalSource = externalSource;
            }

            /// <summary>
            /// Adds the external value to each interpolated value before the base class shows it.
            /// </summary>
            protected override void UpdateValue(double value)
            {
                base.UpdateValue(value + _externalSource());
            }
        }
    }
}
