/*
 * Builds one combined animation for a multi-engine slot by handing each request to per-engine
 * child action sources keyed by engine index. OnInitialize has to run first: it stores the shared
 * response holder and initializes every child with a context built for that child's engine key.
 * GetAnimationById then walks the active-engine flags from the response. For each engine it takes
 * that engine's slice of the composite MultiEngineDto and adds the child's animation to a single
 * builder, which is parallel unless a subclass overrides it.
 */
using System;
using System.Collections.Generic;
using Evtero.Actions.Interval;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Commands.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent.MultiEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.MultiEngine
{
    public class MultiEngineFeatureActionSource<T> : FeatureActionSourceBase where T : IFeatureModelDto, IFeatureViewDto
    {
        /// <summary>
        /// Keys are engine indexes that line up with positions in ActiveEnginesFromResponse and
        /// MultiEngineDto.Dtos; an engine with no entry here contributes no animation.
        /// </summary>
        protected readonly IReadOnlyDictionary<int, FeatureActionSourceBase> FeatureActionSources;
        /// <summary>
        /// Stays null until OnInitialize runs, and GetAnimationById reads it on every call.
        /// </summary>
        protected IMultiEngineResponseHolder MultiEngineResponseHolder;

        public MultiEngineFeatureActionSource(Dictionary<int, FeatureActionSourceBase> featureActionSources)
        {
            FeatureActionSources = featureActionSources;
        }

        /// <summary>
        /// The table is empty because the GetAnimationById override below builds animations from
        /// child sources without looking anything up in it.
        /// </summary>
        protected override Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> FillAnimationSets()
        {
            return new Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>();
        }

        public override AbstractIntervalAction GetAnimationById(string animationSetId, IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext)
        {
            var builder = CreateActionBuilder(animationSetId);
            // Example: flags [true, false, true] with sources only for keys 0 and 1 yield
            // animation from engine 0 alone, since engine 1 is inactive and engine 2 has no
            // source.
            for (var i = 0; i < MultiEngineResponseHolder.ActiveEnginesFromResponse.Length; i++)
            {
                if (MultiEngineResponseHolder.ActiveEnginesFromResponse[i] && FeatureActionSources.ContainsKey(i))
                {
                    var currentMultiDto = (MultiEngineDto<T>)featureBuilderViewInfo.CurrentFeatureViewDto;
                    var previousMultiDto = (MultiEngineDto<T>)featureBuilderViewInfo.PreviousFeatureViewDto;

                    // An engine whose slot in the current composite dto is null adds nothing, even
                    // when it is active.
                    if (currentMultiDto.Dtos[i] != null)
                    {
                        var currentDto = currentMultiDto != null ? currentMultiDto.Dtos[i] : default(T);
                        var previousDto = previousMultiDto != null ? previousMultiDto.Dtos[i] : default(T);
                        // Each child receives only its own current and previous dto pair, together
                        // with the same animationSetId and featureContext.
                        builder.Add(FeatureActionSources[i].GetAnimationById(animationSetId, new MultiEngineFeatureBuilderViewInfo(
                            currentDto,
                            previousDto,
                            new ProxyAbstractNode(featureBuilderViewInfo)), featureContext));
                    }
                }
            }

            // When no engine qualifies, the result is whatever the builder produces with no
            // actions added.
            return builder.Build();
        }

        /// <summary>
        /// Subclasses can override this to combine engines differently, and the set id lets them
        /// choose per animation set.
        /// </summary>
        protected virtual IActionBuilder CreateActionBuilder(string animationSetId)
        {
            return ParallelActionBuilder.CreateActionBuilder();
        }

        protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext)
        {
            // The cast requires a MultiEngineFeatureInitializeContext, and any other context type
            // throws InvalidCastException.
            var context = (MultiEngineFeatureInitializeContext)featureInitializeContext;
            MultiEngineResponseHolder = context.MultiEngineResponseHolder;

            foreach (var featureActionSource in FeatureActionSources)
            {
                // Every child is initialized, active or not, with a context derived from its
                // engine key and the shared context.
                var engineContext = new MultiEngineCreateFeatureInitializeContext(featureActionSource.Key, context);
                featureActionSource.Value.Initialize(engineContext.GetCommandResult());
            }
        }
    }
}
