/*
 * Shows an invite prompt whose Next button raises OnNextClick and whose close button is handled by
 * the popup base class. The constructor sets the Next label from localized resources, relying on
 * the widgets that InitializeComponents has already resolved.
 */
using System;
using BRITEVEX.Shared.Resources;
using SYDENOR.Common.UI;
using Evtero;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;

namespace BRITEVEX.Shared.Friends.UI
{
    [SceneResource("Popups/sceneInviteYourFriends@.object", ScreenConstructor.RealLayout)]
    public class InviteYourFriendsPopup : Popup<Unit>
    {
        /// <summary>
        /// Starts as an empty handler, so clicking Next with no subscribers does nothing.
        /// </summary>
        public event Action OnNextClick = () => { };

        #region Components

        protected TextSceneObject _line1Txt;
        protected TextSceneObject _line3Txt;
        protected TextSceneObject _line2Txt;
        protected TextSceneObject _titleTxt;
        protected Button _nextBtn;
        protected Button _closeBtn;
        protected TextSceneObject _btnName;

        #endregion

        public InviteYourFriendsPopup(SceneObject rootSceneObject)
            : base(rootSceneObject)
        {
            HandleCloseButton(_closeBtn);
            _btnName.Text = AppResources.Popups_btnName_Next;
            _nextBtn.Clicked += () => OnNextClick();
        }

        protected override void InitializeComponents()
        {
            _line1Txt = _sceneObject.FindById<TextSceneObject>(FastString.Make("Line1Txt"));
            _line3Txt = _sceneObject.FindById<TextSceneObject>(FastString.Make("Line3Txt"));
            _line2Txt = _sceneObject.FindById<TextSceneObject>(FastString.Make("Line2Txt"));
            _titleTxt = _sceneObject.FindById<TextSceneObject>(FastString.Make("TitleTxt"));
            _nextBtn = _sceneObject.FindById<Button>(FastString.Make("NextBtn"));
            _closeBtn = _sceneObject.FindById<Button>(FastString.Make("CloseBtn"));
            // BtnName is looked up inside the Next button rather than across the whole scene.
            _btnName = _nextBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            base.InitializeComponents();
        }
    }
}
