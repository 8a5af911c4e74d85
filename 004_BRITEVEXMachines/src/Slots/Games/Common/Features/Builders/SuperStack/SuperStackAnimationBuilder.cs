/*
 * Assembles the super stack feature animation inside a parallel builder. When the "Super Stack
 * Feature" is available, it runs the Anim Set and Hide Set together, then the Show Set, then the
 * End Set, in that order. When the feature is not available, nothing is added before Build.
 */
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using static ReelsEngine.BaseGame.ActionPlans;
using Line = ReelsEngine.BaseGame.ActionPlans.Line;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.SuperStack
{
    internal class SuperStackAnimationBuilder : IconsAnimation.IAnimationBuilderBase
    {        
        public AbstractIntervalAction GetFeatureAnimation(FeaturesEventDto featuresEventDto)
        {
            var parallelActionBuilder = CompositeActionBuilder.CreateParallelActionBuilder(featuresEventDto);
            if (featuresEventDto.IsFeatureAvailable("Super Stack Feature"))
            {
                // The Anim Set and End Set ids match the keys that SuperStackFeatureActionSource
                // registers in FillAnimationSets.
                parallelActionBuilder.Add(
                                new SeriesAction(new ParallelInterval(featuresEventDto.GetAnimationById("Super Stack Feature", "Anim Set"), featuresEventDto.GetAnimationById("Super Stack Feature", "Hide Set")),
                                                 featuresEventDto.GetAnimationById("Super Stack Feature", "Show Set"),
                                                 featuresEventDto.GetAnimationById("Super Stack Feature", "End Set")));                
            }
       
            return parallelActionBuilder.Build();
        }
    }
}
