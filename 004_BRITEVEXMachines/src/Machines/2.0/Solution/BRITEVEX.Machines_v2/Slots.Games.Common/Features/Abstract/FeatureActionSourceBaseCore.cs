/*
 * Keeps a table of animation functions keyed by id and builds the requested action on demand.
 * Initialize must run first: it fills the table from FillAnimationSetsBase and only then calls
 * OnInitializeBase. Calling GetAnimationById before that throws, and calling Initialize again
 * replaces the table.
 */
using System.Collections.Generic;
using Evtero.Actions.Interval;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Abstract
{
    /// <summary>
    /// Provide base animation sets working for feature
    /// </summary>
    public abstract class FeatureActionSourceBaseCore
    {
        private Dictionary<string, System.Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>
            _animationSets;

        protected abstract Dictionary<string, System.Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>
            FillAnimationSetsBase();

        public virtual AbstractIntervalAction GetAnimationById(string animationSetId,
            IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext)
        {
            // Looks the id up, then invokes the stored function with the given view info and
            // context, so a new action is built on every call.
            return GetAnimationSetFuncById(animationSetId)(featureBuilderViewInfo, featureContext);
        }

        public void Initialize(IFeatureInitializeContext featureInitializeContext)
        {
            _animationSets = FillAnimationSetsBase();
            OnInitializeBase(featureInitializeContext);
        }

        protected virtual void OnInitializeBase(IFeatureInitializeContext featureInitializeContext)
        {
            
        }

        private System.Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>
            GetAnimationSetFuncById(string actionId)
        {
            // Reached when Initialize has not run yet or when FillAnimationSetsBase returned null.
            if (_animationSets == null)
            {
                throw new System.InvalidOperationException("AnimationSet is null");
            }

            // With the default string comparer, which FeatureActionSourceBase uses when it builds
            // the table, ids are case-sensitive, so 'FlyAnim' and 'flyanim' are different keys.
            if (!_animationSets.ContainsKey(actionId))
            {
                throw new System.InvalidOperationException(
                    string.Format("There is no AnimationSet with id '{0}'", actionId));
            }

            return _animationSets[actionId];
        }

    }
}
