/*
 * Shows the clash start popup and later releases it, as two named animation sets. "Anim Set" loads
 * the popup from its resource path and attaches it to a holder node. It then plays the popup's
 * "show" state, waits for a click on its "btn_start" button and plays its "hide" state. "End Set"
 * disposes the same resource reference. The holder is found by id in the root scene during
 * OnInitialize, so that call must come before RunAnimation builds its sequence, or a null holder
 * is passed on.
 */
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using BRITEVEX.AnimationActions;
using BRITEVEX.AnimationActions.Hierarchy;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new.Actions;
using Evtero.Actions;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Clash.Popup
{
    internal class ClashPopupFeatureActionSource : FeatureActionSourceBase
    {
        /// <summary>
        /// Set only in OnInitialize; null until then.
        /// </summary>
        private ControlNode _holder;
        private readonly string _holderId;

        public ClashPopupFeatureActionSource(string holderId)
        {
            _holderId = holderId;
        }
        
        protected override Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> 
            FillAnimationSets()
            =>
            new Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>
            {
                {"Anim Set", RunAnimation},
                {"End Set", EndAnimation}
            };

        private AbstractIntervalAction RunAnimation(IFeatureBuilderViewInfo view, IActionFeatureContext context)
        {
            var resourceReference = view.GetResourceReferenceByPath("slot/popups/freespins/clashStart.object");
            var popup = resourceReference.Instance as ControlNode;
            var buttonStart = popup.FindById<ButtonNode>("btn_start");
            // SeriesAction runs the steps one after another, so hiding starts only after the
            // button click has been seen.
            return new SeriesAction(
                new AddChildToHolderAction(_holder, popup),
                new WaitStateAction("show", new StateMachineSource(() => popup.StateMachine)),
                new WaitForButtonClickedAction(buttonStart),
                new WaitStateAction("hide", new StateMachineSource(() => popup.StateMachine))
            );
        }
        
        /// <summary>
        /// Uses the same path as RunAnimation, so it releases the resource that set loaded.
        /// </summary>
        private AbstractIntervalAction EndAnimation(IFeatureBuilderViewInfo view, IActionFeatureContext context)
        {
            return new DisposeResourceAction(view.GetResourceReferenceByPath("slot/popups/freespins/clashStart.object"));
        }

        protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext)
        {
            _holder = featureInitializeContext.RootScene.FindById<ControlNode>(_holderId);
        }
    }
}
