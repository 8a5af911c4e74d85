/*
 * Yes/no popup asking the user to allow push notifications, loaded from the shared scene resource.
 * InitializeComponents looks up the buttons and text nodes in the scene. The constructor wires the
 * yes button to a Yes result and the close button to No. ShowAt switches the content node's state
 * machine to the variant for the place the prompt came from. The back button also closes with No,
 * so every way out yields a result.
 */
using System.Collections.Generic;
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.Contracts;
using BRITEVEX.Contracts.Notifications;

namespace BRITEVEX.Shared.Notifications.View
{
    [SceneResource("Popups/PushNotification/scenePushNotificationPopup@.object", ScreenConstructor.SharedCM, SceneVersion.V_1)]
    public class PushNotificationsPopup : PopupV3<YesNoPopupResult>
    {
        /// <summary>
        /// The click handlers use _yesBtn and _closeBtn, so InitializeComponents must have filled
        /// those fields before this body runs.
        /// </summary>
        public PushNotificationsPopup(ContainerNode rootNode, IHierarchicContentManager contentManager) : base(rootNode, contentManager)
        {
            _yesBtn.Clicked += () =>
            {
                DoClose(YesNoPopupResult.Yes);
            };
            _closeBtn.Clicked += () =>
            {
                DoClose(YesNoPopupResult.No);
            };
        }

        protected override void OnBackButton()
        {
            DoClose(YesNoPopupResult.No);
        }

        /// <summary>
        /// Posts one content event per source, for example Level posts "ShowAtLvlThree", and
        /// returns this for chaining. A source not listed leaves the content in whatever state it
        /// already had.
        /// </summary>
        public PushNotificationsPopup ShowAt(AllowNotificationsSource source)
        {
            switch (source)
            {
                case AllowNotificationsSource.SpecialBonus:
                    Content_ShowSpecialBonus();
                    break;
                case AllowNotificationsSource.LottoBonus:
                    Content_ShowLottoBonus();
                    break;
                case AllowNotificationsSource.Login:
                    Content_ShowAtFirstTime();
                    break;
                case AllowNotificationsSource.Level:
                    Content_ShowAtLvlThree();
                    break;
                case AllowNotificationsSource.Purchase:
                    Content_ShowPurchase();
                    break;
            }
            return this;
        }

        public ButtonNode _yesBtn;
        /// <summary>
        /// These helpers post named events to the button's state machine; the names must match the
        /// events defined in the scene.
        /// </summary>
        public void YesBtn_NoSoundHover() { _yesBtn.PostStateMachineEvent("noSoundHover"); }
        public void YesBtn_YesSoundHover() { _yesBtn.PostStateMachineEvent("yesSoundHover"); }
        public void YesBtn_Up() { _yesBtn.PostStateMachineEvent("up"); }


        public ControlNode _content;
        /// <summary>
        /// Each helper selects one content variant; ShowAt is the only caller here.
        /// </summary>
        public void Content_ShowSpecialBonus() { _content.PostStateMachineEvent("ShowSpecialBonus"); }
        public void Content_ShowAtLvlThree() { _content.PostStateMachineEvent("ShowAtLvlThree"); }
        public void Content_ShowAtFirstTime() { _content.PostStateMachineEvent("ShowAtFirstTime"); }
        public void Content_ShowLottoBonus() { _content.PostStateMachineEvent("ShowLottoBonus"); }
        public void Content_ShowPurchase() { _content.PostStateMachineEvent("ShowPurchase"); }


        public BitmapTextNode _btnName;


        public ButtonNode _closeBtn;
        public BitmapTextNode _title1Txt;
        public BitmapTextNode _line2Txt;
        public IReadOnlyCollection<BitmapTextNode> _contentLine1Txt;
        public void CloseBtn_NoSoundHover() { _closeBtn.PostStateMachineEvent("noSoundHover"); }
        public void CloseBtn_YesSoundHover() { _closeBtn.PostStateMachineEvent("yesSoundHover"); }
        public void CloseBtn_Up() { _closeBtn.PostStateMachineEvent("up"); }

        protected override void InitializeComponents()
        {
            // Lookup order matters: BtnName is searched inside YesBtn, and CloseBtn and the text
            // nodes inside Content, so those parents must be found first.
            _yesBtn = _sceneObject.FindById<ButtonNode>("YesBtn");
            _content = _sceneObject.FindById<ControlNode>("Content");
            _btnName = _yesBtn.FindById<BitmapTextNode>("BtnName");
            _closeBtn = _content.FindById<ButtonNode>("CloseBtn");
            _title1Txt = _content.FindById<BitmapTextNode>("Title1Txt");
            _line2Txt = _content.FindById<BitmapTextNode>("Line2Txt");
            // FindAllById collects every node with this id, because the scene can hold more than
            // one Line1Txt.
            _contentLine1Txt = _content.FindAllById<BitmapTextNode>("Line1Txt");
            // The base lookup runs only after these fields are set.
            base.InitializeComponents();
        }
    }
}
