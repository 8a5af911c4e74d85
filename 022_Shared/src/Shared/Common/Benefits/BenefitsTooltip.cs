/*
 * Drives a benefits tooltip scene. InitializeComponents finds the tooltip node, its three benefit
 * boxes and the status-points title text by id. ApplyBenefits shows each box whose benefit is in
 * the array, then posts a layout event chosen by the array's length. The Tooltip_ methods each
 * post one named event to the tooltip's state machine. The text methods format the status-points
 * title with either a number or "Get".
 */
using System;
using System.Linq;
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Shared.Benefits
{
    [SceneResource("Popups/Benefits/sceneBenefitsTooltip.object")]
    public class BenefitsTooltip : UIControl
    {
        protected SceneObject _tooltip;
        protected SceneObject _box3hr;
        protected SceneObject _boxCollectAll;
        protected SceneObject _boxTotalRewardsSocial;
        protected TextSceneObject _boxTotalRewardsSocialTitleTxt;

        public BenefitsTooltip(SceneObject rootSceneObject) : base(rootSceneObject)
        {
        }

        public void ApplyBenefits(BenefitType[] benefits)
        {
            // Visibility depends only on whether a benefit is in the array, so the order of the
            // array does not matter here.
            _box3hr.Visible = benefits.Contains(BenefitType.ThreeHrPower);
            _boxCollectAll.Visible = benefits.Contains(BenefitType.CollectAll);
            _boxTotalRewardsSocial.Visible = benefits.Contains(BenefitType.TRSocialStatusSoints);

            // The layout follows the array's length, not the number of visible boxes. For example,
            // [ThreeHrPower, ThreeHrPower] selects the two-box layout even though only one box is
            // shown.
            switch (benefits.Length)
            {
                case 1:
                    Tooltip_ShowOneBox();
                    break;
                case 2:
                    Tooltip_ShowTwoBoxes();
                    break;
                case 3:
                    Tooltip_ShowThreeBoxes();
                    break;
                // An empty array, or one with more than three entries, throws
                // NotSupportedException after the box visibility has already been changed.
                default:
                    throw new NotSupportedException();
            }
        }

        public void ApplyTotalRewardsSocialView(double statusPoints, bool isMaintenance)
        {
            // During maintenance the placeholder gets "Get"; otherwise it gets the points
            // formatted by ToCommaSeparatedString.
            _boxTotalRewardsSocialTitleTxt.Text = string.Format(AppResources.MegaBonus_trsTxt_StatusPoints,
                isMaintenance ? "Get" : statusPoints.ToCommaSeparatedString());
        }

        public void ApplyTotalRewardSocialForBoosters()
        {
            // Produces the same text as the maintenance case of ApplyTotalRewardsSocialView.
            _boxTotalRewardsSocialTitleTxt.Text = string.Format(AppResources.MegaBonus_trsTxt_StatusPoints, "Get");
        }

        public void Tooltip_ShowElements()
        {
            // Events are identified by their FastString name and are handled by the Tooltip node's
            // state machine.
            _tooltip.StateMachine.PostEvent(new ParamEvent<FastString>("ShowElements"));
        }

        public void Tooltip_HideElements()
        {
            _tooltip.StateMachine.PostEvent(new ParamEvent<FastString>("HideElements"));
        }

        public void Tooltip_ShowOneBox()
        {
            _tooltip.StateMachine.PostEvent(new ParamEvent<FastString>("ShowOneBox"));
        }

        public void Tooltip_ShowTwoBoxes()
        {
            _tooltip.StateMachine.PostEvent(new ParamEvent<FastString>("ShowTwoBoxes"));
        }

        public void Tooltip_ShowThreeBoxes()
        {
            _tooltip.StateMachine.PostEvent(new ParamEvent<FastString>("ShowThreeBoxes"));
        }

        protected override void InitializeComponents()
        {
            _tooltip = _sceneObject.FindById<SceneObject>(FastString.Make("Tooltip"));
            _box3hr = _tooltip.FindById<SceneObject>(FastString.Make("Box3hr"));
            _boxCollectAll = _tooltip.FindById<SceneObject>(FastString.Make("BoxCollectAll"));
            _boxTotalRewardsSocial = _tooltip.FindById<SceneObject>(FastString.Make("BoxTotalRewardsSocial"));
            // The title text is looked up under BoxTotalRewardsSocial rather than under the
            // tooltip, so that box must exist before this line runs.
            _boxTotalRewardsSocialTitleTxt = _boxTotalRewardsSocial.FindById<TextSceneObject>(FastString.Make("TitleTxt"));
            // The base hook runs after all the lookups, so the fields are set before it runs.
            base.InitializeComponents();
        }
    }
}
