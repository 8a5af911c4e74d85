/*
 * Shows a piggy-bank amount and a bottom info panel that can switch between named states; the
 * popup closes with Unit through its close or OK button. The constructor body already uses the
 * buttons, so InitializeComponents must have filled the fields by then.
 */
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Resources.Extensions;

namespace BRITEVEX.Shared.PiggyBank.View
{
    [SceneResource("Popups/PiggyBankPopups/scenePiggyBankPopup@.object", ScreenConstructor.Auto)]
    public class PiggyBankInfoPopup : Popup<Unit>
    {
        protected SceneObject _bottomInfo;
        protected TextSceneObject _titleTxt;
        protected Button _closeBtn;
        protected Button _okBtn;
        protected TextSceneObject _infoTxt;

        public PiggyBankInfoPopup(SceneObject rootSceneObject)
            : base(rootSceneObject)
        {
            HandleCloseButton(_closeBtn);
            _okBtn.Clicked += () => DoClose(Unit.Nothing);
        }

        /// <summary>
        /// Returns this so calls can be chained; the amount is shown with comma group separators.
        /// </summary>
        public PiggyBankInfoPopup WithAmount(double amount)
        {
            _titleTxt.Text = amount.ToCommaSeparatedString();
            return this;
        }

        public void BottomInfo_ShowSR()
        {
            // The event names must match states defined in the panel's scene resource, otherwise
            // the state does not change.
            _bottomInfo.StateMachine.PostEvent(new ParamEvent<FastString>("ShowSR"));
        }

        public void BottomInfo_ShowTrs()
        {
            _bottomInfo.StateMachine.PostEvent(new ParamEvent<FastString>("ShowTrs"));
        }


        public void BottomInfo_ShowDefault()
        {
            _bottomInfo.StateMachine.PostEvent(new ParamEvent<FastString>("ShowDefault"));
        }

        protected override void InitializeComponents()
        {
            _bottomInfo = _sceneObject.FindById<SceneObject>("BottomInfo");
            _titleTxt = _sceneObject.FindById<TextSceneObject>("TitleTxt");
            _closeBtn = _sceneObject.FindById<Button>("CloseBtn");
            _okBtn = _sceneObject.FindById<Button>("OkBtn");

            // InfoTxt is looked up inside BottomInfo, not from the popup root, so it must be a
            // child of that panel.
            _infoTxt = _bottomInfo.FindById<TextSceneObject>("InfoTxt");

            // The base call comes after the lookups, so the fields are set before any base setup
            // that might use them.
            base.InitializeComponents();
        }

        /// <summary>
        /// This switches the panel to its Trs state and then replaces the info text with the social
        /// total-rewards line.
        /// </summary>
        public void ApplyTotalRewardsSocialView()
        {
            BottomInfo_ShowTrs();
            _infoTxt.Text = Resources.AppResources.Popups_lineTxt_HigherYourTRSocial;
        }
    }
}
