/*
 * Produces a MultiEngineDto holding one feature model per engine by running per-engine child data
 * builders against that engine's own reels and win lines. OnInitialize must run before
 * CustomCalculateModelDto because it stores the response holder and initializes each child with an
 * engine-keyed context. The model list has one entry per active-engine flag, so list positions
 * stay aligned with engine indexes, and the view dto is the same object as the model.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Commands.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Components.MultiEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.MultiEngine
{
    public class MultiEngineFeatureDataBuilder<T> : FeatureDataBuilderBase where T : IFeatureModelDto, IFeatureViewDto
    {
        /// <summary>
        /// Keys are engine indexes, and an engine missing from this map gets a default(T) slot.
        /// </summary>
        private readonly IReadOnlyDictionary<int, FeatureDataBuilderBase> _featureDataBuilders;
        private IMultiEngineResponseHolder _multiEngineResponseHolder;

        public MultiEngineFeatureDataBuilder(Dictionary<int, FeatureDataBuilderBase> featureDataBuilders)
        {
            _featureDataBuilders = featureDataBuilders;
        }

        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            var models = new List<T>();
            for (var i = 0; i < _multiEngineResponseHolder.ActiveEnginesFromResponse.Length; i++)
            {
                // Using default keeps the slot filled, so flags [true, false] yield [model0,
                // default] and the index still matches the engine.
                T model = default(T);
                if (_multiEngineResponseHolder.ActiveEnginesFromResponse[i] && _featureDataBuilders.ContainsKey(i))
                {
                    // The child context pairs the full current and previous responses with only
                    // this engine's view reels and win lines, which are indexed by engine.
                    var context = new MultiEngineResponseFeatureContext(featureContext.CurrentResponse
                        , featureContext.PreviousResponse
                        , _multiEngineResponseHolder.SubViewReels[i]
                        , _multiEngineResponseHolder.SubWinLines[i]);
                    // The cast requires the child builder's model to be a T.
                    model = (T)_featureDataBuilders[i].CalculateModelDto(context);
                }

                models.Add(model);
            }

            return new MultiEngineDto<T>(models);
        }

        public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto)
        {
            // No separate view is computed, and the cast requires the model to be a
            // MultiEngineDto<T>.
            return (MultiEngineDto<T>)featureModelDto;
        }

        protected override void OnInitialize(IFeatureInitializeDataContext featureInitializeContext)
        {
            // The cast requires a MultiEngineFeatureInitializeContext, and every child is
            // initialized regardless of which engines are active.
            var context = (MultiEngineFeatureInitializeContext)featureInitializeContext;
            _multiEngineResponseHolder = context.MultiEngineResponseHolder;

            foreach (var featureDataBuilder in _featureDataBuilders)
            {
                var engineContext = new MultiEngineCreateFeatureInitializeContext(featureDataBuilder.Key, context);
                featureDataBuilder.Value.Initialize(engineContext.GetCommandResult());
            }
        }
    }
}
