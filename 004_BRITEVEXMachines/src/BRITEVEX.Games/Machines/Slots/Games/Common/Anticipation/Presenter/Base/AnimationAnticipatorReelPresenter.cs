/*
 * Turns reel events into scene-node animation for anticipators. Each reel event yields a
 * FuncIntervalAction that calls the subclass hook GetAnimByReel. That hook uses Show and Hide to
 * post a "show" state-machine event and to add or remove a ReferenceAnticipator in the shared
 * render object's list. The start step is a zero-length empty action. The end step posts "hide" to
 * every reference anticipator and then removes them all from the render list through the inherited
 * Clear. Every lookup uses ReferenceAnticipators, which Init builds, so these methods must run
 * after Init.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Ext;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Components.ReferenceAnticipators;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Component;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Presenter.Base
{
    public abstract class AnimationAnticipatorReelPresenter : BaseAnimationAnticipatorReelPresenter
    {
        /// <summary>
        /// Hook that runs when the action from EachReelAnim executes; subclasses decide per trigger
        /// which anticipators to show or hide.
        /// </summary>
        protected abstract void GetAnimByReel(int gameFieldIndex, int reelIndex,
            IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext, ReelEventTrigger reelEventTrigger);

        public AnimationAnticipatorReelPresenter(int[] anticipatorsIds, 
            IReadOnlyList<string> anticipaterPatterns, bool isBackgroundHolderUsage = false) 
            : base(anticipatorsIds, anticipaterPatterns, isBackgroundHolderUsage)
        {
        }

        public override AbstractIntervalAction EachReelAnim(int gameFieldIndex, int stoppedReelIndex, 
            IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext, ReelEventTrigger reelEventTrigger)
        {
            // The work is deferred: the lambda captures the arguments and calls GetAnimByReel only
            // when the action runs, not when it is built, so any exception from the hook also
            // surfaces then.
            return new FuncIntervalAction(() => { GetAnimByReel(gameFieldIndex, stoppedReelIndex, featureBuilderViewInfo, actionFeatureContext, reelEventTrigger); }, true);
        }

        public override AbstractIntervalAction StartAnim(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            return new EmptyIntervalAction(0);
        }

        public override AbstractIntervalAction EndAnim(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext)
        {
            var builder = SeriesActionBuilder.CreateActionBuilder();
            
            // Order matters: the hide event reaches the nodes before Clear drops them from the
            // render list.
            builder.Add(new FuncIntervalAction(HideMainSceneObject, true));
            builder.Add(new FuncIntervalAction(Clear, true));
            
            return builder.Build();
        }

        protected virtual void Show(int anticipatorId, int gameFieldIndex, int reelIndex)
        {
             // GetSceneObject uses First, so it throws when no reference anticipator matches the
             // id, game field and reel; callers must pass an id that Init built entries for.
             var sceneObject = GetSceneObject(anticipatorId, gameFieldIndex, reelIndex);
             ((ControlNode) sceneObject.Anticipator).PostStateMachineEvent("show");
             
             AnticipatorsRenderObject.Anticipators.Add(sceneObject);
        }

        protected virtual void Hide(int anticipatorId, int gameFieldIndex, int reelIndex)
        {
            AnticipatorsRenderObject.Anticipators.Remove(GetSceneObject(anticipatorId, gameFieldIndex, reelIndex));
        }

        protected ReferenceAnticipator GetSceneObject(int anticipatorId, int gameFieldIndex, int reelIndex) =>
            ReferenceAnticipators.First(so => so.AnticipatorId == anticipatorId && so.GameField == gameFieldIndex && so.Reel == reelIndex);

        /// <summary>
        /// Posts "hide" to every reference anticipator built at Init, not only to those currently
        /// in the render list.
        /// </summary>
        private void HideMainSceneObject()
        {
            foreach (var referenceAnticipator in ReferenceAnticipators)
            {
                ((ControlNode) referenceAnticipator.Anticipator).PostStateMachineEvent("hide");
            }
        }
    }
}
