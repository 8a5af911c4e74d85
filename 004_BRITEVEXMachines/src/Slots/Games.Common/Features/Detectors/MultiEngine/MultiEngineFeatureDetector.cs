/*
 * Runs one sub-detector per engine on a multi-engine machine. Each sub-detector sees only its
 * engine's view reels and win lines, and the feature triggers if any active engine's detector
 * triggers. OnInitialize must run before detection, because it stores the response holder and
 * initializes every sub-detector with an engine-specific context.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Commands.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Detectors.MultiEngine
{
    public class MultiEngineFeatureDetector : FeatureDetectorBase
    {
        private readonly IReadOnlyDictionary<int, FeatureDetectorBase> _featureDetectors;
        /// <summary>
        /// Assigned only in OnInitialize; until then CustomDetect has no holder to read.
        /// </summary>
        private IMultiEngineResponseHolder _multiEngineResponseHolder;

        public MultiEngineFeatureDetector(Dictionary<int, FeatureDetectorBase> featureDetectors)
        {
            _featureDetectors = featureDetectors;
        }

        protected override bool CustomDetect(IResponseFeatureContext featureContext)
        {
            var detectResult = false;
            // The loop follows the active-engine flags in the response. An engine that is
            // inactive, or has no detector registered under its index, is skipped.
            for (var index = 0; index < _multiEngineResponseHolder.ActiveEnginesFromResponse.Length; index++)
                if (_multiEngineResponseHolder.ActiveEnginesFromResponse[index] && _featureDetectors.ContainsKey(index))
                {
                    var multiEngineResponseFeatureContext = new MultiEngineResponseFeatureContext(featureContext.CurrentResponse, featureContext.PreviousResponse,
                                                                                                  _multiEngineResponseHolder.SubViewReels[index],
                                                                                                  _multiEngineResponseHolder.SubWinLines[index]);
                    // "|=" does not short-circuit, so every active engine's detector runs even
                    // after an earlier one returned true.
                    detectResult |= _featureDetectors[index].Detect(multiEngineResponseFeatureContext);
                }
            return detectResult;
        }

        protected override void OnInitialize(IFeatureInitializeDataContext featureInitializeContext)
        {
            // The initialize context must be a MultiEngineFeatureInitializeContext; any other type
            // makes this cast throw InvalidCastException.
            var multiEngineFeatureInitializeContext = (MultiEngineFeatureInitializeContext)featureInitializeContext;
            _multiEngineResponseHolder = multiEngineFeatureInitializeContext.MultiEngineResponseHolder;
            foreach (var featureDetectors in _featureDetectors)
                featureDetectors.Value.Initialize(new MultiEngineCreateFeatureInitializeContext(featureDetectors.Key, multiEngineFeatureInitializeContext).GetCommandResult());
        }
    }
}
