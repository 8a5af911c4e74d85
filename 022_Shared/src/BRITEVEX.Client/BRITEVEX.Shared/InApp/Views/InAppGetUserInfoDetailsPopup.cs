/*
 * Puts a user-details form on top of a web-loaded background image and passes on what the user
 * submits. The constructor parses the comma-separated field list, attaches the form to the
 * background and waits for LoadedAndReady. Only after a successful load does the form get its
 * fields, close and submit wiring, and keyboard listeners. A server response code given to
 * ProcessServerResult either closes the popup or shows an error label. While the soft keyboard is
 * up, the whole popup is raised by the form's offset, measured from the Y position saved in
 * OnShow.
 */
using Evtero;
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets.Layout.Controls;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.CommonViews.Items;
using BRITEVEX.Shared.API.Model.InApp;
using System;
using System.Linq;

namespace BRITEVEX.Shared.InApp.Views
{
    public class InAppGetUserInfoDetailsPopup : InAppImagePopup
    {
        /// <summary>
        /// Used when no list is given, so the form then gets the single field id 1.
        /// </summary>
        private const string DefaultUserInfoFields = "1";

        /// <summary>
        /// Starts with an empty handler, so the relay from the form can call Invoke with no
        /// subscribers.
        /// </summary>
        public event Action<InAppUserInfoDetailVO> SubmitButtonClicked = (e) => { };
        private readonly UserInfoDetailsControl _userInfoDetailsControl;
        private int[] _dataFields;
        private float _defaultPositionY;

        public InAppGetUserInfoDetailsPopup(
            Game game,
            UserInfoDetailsControl userInfoDetailsControl,
            IUIFactory uiFactory,
            WebImageLoader webImageLoader,
            string dataFields,
            bool isCloseOnTap)
            : base(
                game,
                uiFactory,
                webImageLoader,
                isCloseOnTap)
        {
            InitDataFields(dataFields);
            _userInfoDetailsControl = userInfoDetailsControl;
            BackgroundImage.AddChild(_userInfoDetailsControl);
            BackgroundImage.LoadedAndReady += OnBackgroundReady;
        }

        public override void OnShow()
        {
            base.OnShow();
            // The Y read after base.OnShow is the baseline that OnKeyboardHeightChanged moves away
            // from and returns to.
            _defaultPositionY = _sceneObject.TransformModel.PositionY;
        }

        private void InitDataFields(string dataFields)
        {
            dataFields = string.IsNullOrEmpty(dataFields) ? DefaultUserInfoFields : dataFields;
            // "1,3,4" gives [1, 3, 4]; an empty item, as in "1,,3" or a trailing comma, makes
            // int.Parse throw inside the constructor.
            _dataFields = dataFields.Split(',').Select(int.Parse).ToArray();
        }

        protected override bool IsWithoutCloseButton => true;

        private void OnBackgroundReady(bool success)
        {
            // On a failed load nothing here is wired, but the base class's own handler still
            // completes the SetData task with false.
            if (!success)
            {
                return;
            }
            _userInfoDetailsControl.InitDataFields(_dataFields);
            _userInfoDetailsControl.CloseButtonClicked += () => DoClose(InAppPopupResult.Close);
            _userInfoDetailsControl.SubmitButtonClicked += (data) => { SubmitButtonClicked.Invoke(data); };
            // Keyboard listeners are only added here, so before the background loads the popup
            // does not move with the keyboard.
            Game.Platform.SoftInput.ShowingKeyboard += OnKeyboardShowing;
            Game.Platform.SoftInput.KeyboardHeightChanged += OnKeyboardHeightChanged;
        }

        public void ProcessServerResult(InAppUserInfoDetailResponse.ResponseResult result)
        {
            switch (result)
            {
                // Valid details and any unlisted result both close with ExecuteAction; only the
                // two wrong-input results keep the popup open.
                case InAppUserInfoDetailResponse.ResponseResult.UserDetailsValid:
                    DoClose(InAppPopupResult.ExecuteAction);
                    break;
                case InAppUserInfoDetailResponse.ResponseResult.UserEmailWrong:
                    _userInfoDetailsControl.ShowEmailWrongLabel();
                    break;
                case InAppUserInfoDetailResponse.ResponseResult.UserPhoneWrong:
                    _userInfoDetailsControl.ShowPhoneWrongLabel();
                    break;
                default:
                    DoClose(InAppPopupResult.ExecuteAction);
                    break;
            }
        }

        private void OnKeyboardShowing()
        {
            _userInfoDetailsControl.InvalidEmail_Default();
        }

        private void OnKeyboardHeightChanged(int height)
        {
            float positionY;
            if (height > 0)
            {
                // Only the sign of height matters: with a default Y of 100 and an offset of 40,
                // any open keyboard puts the popup at 60, and height 0 puts it back at 100.
                positionY = _defaultPositionY - _userInfoDetailsControl.KeyboardActiveOffsetY;
                _userInfoDetailsControl.UpdateCloseButtonPossitionY();
            }
            else
            {
                positionY = _defaultPositionY;
                _userInfoDetailsControl.SetClosedefaultButtonPossitionY();
            }
            _sceneObject.TransformModel.PositionY = positionY;   
        }

        protected override void Dispose(bool disposing)
        {
            // Listeners are removed whatever the disposing flag is, and before the base class
            // disposes.
            RemoveListeners();
            base.Dispose(disposing);
        }

        private void RemoveListeners()
        {
            Game.Platform.SoftInput.ShowingKeyboard -= OnKeyboardShowing;
            Game.Platform.SoftInput.KeyboardHeightChanged -= OnKeyboardHeightChanged;
            BackgroundImage.LoadedAndReady -= OnBackgroundReady;
        }
    }
}
