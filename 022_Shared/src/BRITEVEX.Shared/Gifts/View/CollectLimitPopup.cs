/*
 * Shows a popup about collect and send limits, bound to a scene resource. The constructor wires
 * the close button and makes the main button close the popup with no value, then sets the caption
 * to OK. Callers then pick one fluent method, which posts a named event to the content state
 * machine and may override texts. The constructor body reads fields that only InitializeComponents
 * assigns, so it relies on the base constructor having already run InitializeComponents.
 */
using Autofac;
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene;
using SYDENOR.Common.Input;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.View;
using BRITEVEX.Shared.DataSync;
using BRITEVEX.Shared.Features;
using BRITEVEX.Shared.Managers;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.UI;
using BRITEVEX.Shared.Utils;
namespace BRITEVEX.Shared.Gifts.View
{
    [SceneResource("Popups/GiftsFriends/sceneCollectAll@.object", Constructor = ScreenConstructor.Last)]
    public class CollectLimitPopup : Popup<Unit>
    {
        protected SceneObject _content;
        protected Evtero.SceneV2.Widgets.Button _closeBtn;
        protected Evtero.SceneV2.Widgets.Button _mainBtn;
        protected TextSceneObject _titleText;
        protected MultilineTextSceneObject _line2Txt;
        protected MultilineTextSceneObject _line1Txt;
        protected TextSceneObject _btnName;

        public CollectLimitPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            HandleCloseButton(_closeBtn);

            // The main button closes with Unit.Nothing, so it carries no value back to whoever
            // showed the popup.
            _mainBtn.Clicked += () =>
            {
                DoClose(Unit.Nothing);
            };
            // This is the default caption; only CollectAllLimit replaces it, so the other modes
            // keep OK.
            _btnName.Text = AppResources.Popups_btnName_Ok;
        }

        public CollectLimitPopup CollectLimit()
        {
            Content_ShowTryAgainTomorrow();
            return this;
        }

        /// <summary>
        /// Switches to the collect state and fills the second line with count formatted by
        /// ToCommaSeparatedString. It then relabels the button Collect, though the button still
        /// only closes the popup.
        /// </summary>
        public CollectLimitPopup CollectAllLimit(long count)
        {
            Content_ShowCollect();
            _line2Txt.Text = string.Format(AppResources.Popups_line_CollectNowAndBack, count.ToCommaSeparatedString());
            _btnName.Text = AppResources.Popups_btnName_Collect;
            return this;
        }

        /// <summary>
        /// Reuses the try-again-tomorrow state, then overwrites the title and first line with
        /// gift-card limit texts from the fully qualified TextResources class.
        /// </summary>
        public CollectLimitPopup WithCollectLimitGiftAfterPurchase()
        {
            Content_ShowTryAgainTomorrow();
            _titleText.Text = BRITEVEX.TextResources.AppResources.Popups_line_CollectGiftCardLimitTitle;
            _line1Txt.Text = BRITEVEX.TextResources.AppResources.Popups_line_CollectGiftCardLimitDesc;
            return this;
        }

        public CollectLimitPopup SendLimit()
        {
            Content_ShowSendLimit();
            return this;
        }


        /// <summary>
        /// Each Content_ method only posts a named event; the Content object's state machine
        /// decides what that state shows.
        /// </summary>
        public void Content_ShowSendLimit()
        {
            _content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowSendLimit"));
        }

        public void Content_ShowCollect()
        {
            _content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowCollect"));
        }

        public void Content_ShowTryAgainTomorrow()
        {
            _content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowTryAgainTomorrow"));
        }

        protected override void InitializeComponents()
        {
            // Content is looked up first because the main button and text fields are found beneath
            // it, and BtnName beneath the main button. Reordering these lookups would search under
            // a null parent.
            _content = _sceneObject.FindById<SceneObject>(FastString.Make("Content"));
            _closeBtn = _sceneObject.FindById<Evtero.SceneV2.Widgets.Button>(FastString.Make("CloseBtn"));
            _mainBtn = _content.FindById<Evtero.SceneV2.Widgets.Button>(FastString.Make("MainBtn"));
            _titleText = _content.FindById<TextSceneObject>(FastString.Make("TitleText"));
            _line2Txt = _content.FindById<MultilineTextSceneObject>(FastString.Make("Line2Txt"));
            _line1Txt = _content.FindById<MultilineTextSceneObject>(FastString.Make("Line1Txt"));
            _btnName = _mainBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));

            base.InitializeComponents();
        }
    }
}
