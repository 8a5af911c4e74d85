/*
 * Turns wild-multiplier icons on one reel engine into a different drawn icon. OnInitialize picks
 * the reel engine for the configured game field from a multi-engine context. The single "Start
 * Set" animation set reads the fly-icon positions prepared by the feature's data builder and
 * changes the draw id of all those cells at once.
 */
using System;
using System.Collections.Generic;
using Evtero.Actions.Interval;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.FlyIcons;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.WildMultiplierFeature
{
    public class WildMultiplierActionSource : FeatureActionSourceBase
    {
        /// <summary>
        /// Index into the context's ReelEngines list; it selects which engine's cells are redrawn.
        /// </summary>
        private readonly int _gameFieldIndex;

        private readonly int _wildMultiplierId;

        /// <summary>
        /// Set in OnInitialize and used by StartSetFunc, so initialization must come before any
        /// animation set is built.
        /// </summary>
        private global::ReelsEngine.ReelEngine _reelEngine;

        public WildMultiplierActionSource(int gameFieldIndex, int wildMultiplierId)
        {
            _gameFieldIndex = gameFieldIndex;
            _wildMultiplierId = wildMultiplierId;
        }

        protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext)
        {
            // The cast throws InvalidCastException unless the feature runs with a multi-engine
            // initialize context.
            MultiEngineFeatureInitializeContext featureContext = (MultiEngineFeatureInitializeContext) featureInitializeContext;
            _reelEngine = featureContext.ReelEngines[_gameFieldIndex];
        }

        protected override Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> FillAnimationSets()
        {
            return new Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>
            {
                {"Start Set", StartSetFunc}
            };
        }

        private AbstractIntervalAction StartSetFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            FlyIconModelDto flyIconModelDto = (FlyIconModelDto) featureBuilderViewInfo.CurrentFeatureViewDto;

            IActionBuilder actionBuilder = ParallelActionBuilder.CreateActionBuilder();

            // Adds one ChangeReelIconDrawIdAction per fly icon, aimed at that icon's reel and line
            // index with the wild multiplier id. The parallel builder runs them all together.
            foreach(var flyIconInfo in flyIconModelDto.FlyIconInfos)
            {
                actionBuilder.Add(new ChangeReelIconDrawIdAction(_reelEngine
                                                                , _wildMultiplierId
                                                                , flyIconInfo.ReelIndex
                                                                , flyIconInfo.LineIndex
                                                                , true));
            }

            return actionBuilder.Build();
        }
    }
}
