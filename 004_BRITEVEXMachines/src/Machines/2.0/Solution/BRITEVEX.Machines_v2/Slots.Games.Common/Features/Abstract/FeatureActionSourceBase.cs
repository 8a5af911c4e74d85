/*
 * Sits between concrete action sources and the core class. Subclasses supply raw animation
 * functions and an initialize hook. This layer wraps each function so that it receives a
 * ProxyAbstractNode around the view info instead of the caller's object. OnInitializeBase is
 * sealed and forwards to OnInitialize, so subclass setup runs only through that hook, after the
 * core has built its animation table.
 */
using System.Collections.Generic;
using Evtero.Actions.Interval;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Abstract
{
    public abstract class FeatureActionSourceBase : FeatureActionSourceBaseCore
    {
        protected abstract Dictionary<string, System.Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>
            FillAnimationSets();

        protected abstract void OnInitialize(IFeatureInitializeContext featureInitializeContext);

        protected override Dictionary<string, System.Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> FillAnimationSetsBase()
        {
            var fillRawAnimationSets = FillAnimationSets();
            var fillAnimationSetsBase =
                new Dictionary<string, System.Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>();
            foreach (var fillAnimationSet in fillRawAnimationSets)
            {
                // Each loop pass captures its own key/value pair, so every wrapper calls its
                // matching raw function. A fresh proxy is created on every call of the wrapper.
                System.Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction> safeFunction =
                    (w, c) => fillAnimationSet.Value(new ProxyAbstractNode(w), c);
                // The keys come from a dictionary, so they are already distinct and Add cannot
                // collide here.
                fillAnimationSetsBase.Add(fillAnimationSet.Key, safeFunction);
            }
            return fillAnimationSetsBase;
        }

        protected sealed override void OnInitializeBase(IFeatureInitializeContext featureInitializeContext)
        {
            OnInitialize(featureInitializeContext);
        }
    }

    /// <summary>
    /// Passes each member straight to the wrapped view info and keeps no state of its own, so raw
    /// animation functions reach the source only through this separate object.
    /// </summary>
    public class ProxyAbstractNode : IFeatureBuilderViewInfo
    {
        private readonly IFeatureBuilderViewInfo _source;

        public ProxyAbstractNode(IFeatureBuilderViewInfo source)
        {
            _source = source;
        }

        public Dto.IFeatureViewDto CurrentFeatureViewDto => _source.CurrentFeatureViewDto;
        public Dto.IFeatureViewDto PreviousFeatureViewDto => _source.PreviousFeatureViewDto;

        public ResourceManagement_new.ResourceReference GetResourceReferenceByPath(string resourcePath)
        {
            return _source.GetResourceReferenceByPath(resourcePath);
        }

        public ResourceManagement_new.ResourceReference[] GetAllResourceReferencesByPath(string resourcePath)
        {
            return _source.GetAllResourceReferencesByPath(resourcePath);
        }
    }
}
