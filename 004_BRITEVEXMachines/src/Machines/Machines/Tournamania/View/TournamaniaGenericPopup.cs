/*
 * Builds a reusable Tournamania popup from a scene resource and switches it between presets by
 * posting named events to child scene objects' state machines. InitializeComponents fills the
 * child fields that the constructor and preset methods then use. The constructor wires the close
 * and OK buttons, with OK closing the popup with Unit.Nothing. It also hands Intro_Show to the
 * device behavior as a callback. Callers pick a preset such as AsLevelInfo, AsMaintenance or
 * AsConnectToFbInfo on the new instance, and each returns the same popup so the call can be
 * chained.
 */
using Evtero;
using Evtero.Scene;
using SYDENOR.Common.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.Tournamania;
using System;
using System.Collections.Generic;
using Evtero.Events;
using Evtero.SceneV2.Widgets;

namespace BRITEVEX.Machines.Tournamania.View
{
    [SceneResource("Tournamania/sceneTournamaniaGenericPopup@.object", ScreenConstructor.CrossPlatformFactory)]
    public class TournamaniaGenericPopup : Popup<Unit>
    {
        private TournamaniaPopupBehavior _deviceBehavior;
        protected SceneObject _buttonContainer;
        protected SceneObject _content;
        protected SceneObject _intro;
        protected Button _closeBtn;
        protected SceneObject _headerIcon;
        protected Button _okBtn;
        protected TextSceneObject _line2Txt;
        protected TextSceneObject _keepPlayingLevelNumberTxt;
        protected TextSceneObject _line3Txt;
        protected TextSceneObject _titleTxt;
        protected TextSceneObject _introTxt;
        protected IReadOnlyCollection<TextSceneObject> _contentLine1Txt;
        protected IReadOnlyCollection<TextSceneObject> _okBtnBtnName;
        /// <summary>
        /// Starts with an empty delegate, so raising it needs no null check even when nobody
        /// subscribed.
        /// </summary>
        public event Action ConnectToFacebook = delegate { };

        public TournamaniaGenericPopup(
            Evtero.Scene.SceneObject rootSceneObject,
            TournamaniaPopupBehavior deviceBehavior)
            :base(rootSceneObject)
        {
            // _closeBtn and _okBtn are not assigned in this constructor body, so they must already
            // be filled by InitializeComponents before it runs.
            HandleCloseButton(_closeBtn);
            _deviceBehavior = deviceBehavior;
            // Intro_Show is passed as a callback, and whether the intro is shown is left to the
            // behavior object.
            _deviceBehavior.DisplayIosCaution(Intro_Show);
            _okBtn.Clicked += () => DoClose(Unit.Nothing);
        }

        /// <summary>
        /// Level-gate preset: keep-playing content, small button, and every OK label set to the
        /// standard OK text.
        /// </summary>
        public TournamaniaGenericPopup AsLevelInfo(int minLevel)
        {
            Content_ShowKeepPlaying();
            ButtonContainer_ShowSmallButton();
            foreach (var obj in _okBtnBtnName)
            {
                obj.Text = AppResources.Popups_btnName_Ok;
            }

            // The level goes in as a string, so with minLevel 12 the text "12" fills the format's
            // placeholder.
            _keepPlayingLevelNumberTxt.Text = string.Format(AppResources.Popups_line_TournomaniaIsOpenFrom, minLevel.ToString());
            return this;
        }

        /// <summary>
        /// Every label with the BtnName id inside the OK button gets the caller's text, since
        /// FindAllById can return several.
        /// </summary>
        public TournamaniaGenericPopup AsMaintenance(string buttonText)
        {
            HeaderIcon_ShowCup();
            Content_ShowMaintenanceMode();
            ButtonContainer_ShowMediumButton();
            
            foreach (var obj in _okBtnBtnName)
            {
                obj.Text = buttonText;
            }

            return this;
        }

        /// <summary>
        /// OK already closes the popup from the constructor, so a click here first closes and then
        /// raises ConnectToFacebook, in subscription order. Each call adds one more handler, so the
        /// event fires once per call made.
        /// </summary>
        public TournamaniaGenericPopup AsConnectToFbInfo()
        {
            Content_ShowWinBig();
            ButtonContainer_ShowFacebookConnect();
            _okBtn.Clicked += () => ConnectToFacebook();

            return this;

        }

        /// <summary>
        /// Each of these helpers only posts a named event, and the string must match the event name
        /// used in the scene's state machine.
        /// </summary>
        public void ButtonContainer_ShowFacebookConnect()
        {
            _buttonContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowFacebookConnect"));
        }

        public void ButtonContainer_ShowSmallButton()
        {
            _buttonContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowSmallButton"));
        }

        public void ButtonContainer_ShowWideButton()
        {
            _buttonContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowWideButton"));
        }

        public void ButtonContainer_ShowMediumButton()
        {
            _buttonContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowMediumButton"));
        }

        public void Content_ShowKeepPlaying()
        {
            _content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowKeepPlaying"));
        }

        public void Content_ShowTooPopular()
        {
            _content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowTooPopular"));
        }

        public void Content_ShowMaintenanceMode()
        {
            _content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowMaintenanceMode"));
        }

        public void Content_ShowWinBig()
        {
            _content.StateMachine.PostEvent(new ParamEvent<FastString>("ShowWinBig"));
        }

        public void Intro_Hide()
        {
            _intro.StateMachine.PostEvent(new ParamEvent<FastString>("hide"));
        }

        public void Intro_Show()
        {
            _intro.StateMachine.PostEvent(new ParamEvent<FastString>("show"));
        }

        public void HeaderIcon_ShowCup()
        {
            _headerIcon.StateMachine.PostEvent(new ParamEvent<FastString>("ShowCup"));
        }

        public void HeaderIcon_ShowText()
        {
            _headerIcon.StateMachine.PostEvent(new ParamEvent<FastString>("ShowText"));
        }

        /// <summary>
        /// Order matters because later lookups search inside earlier results. OK is found within
        /// the button container, texts within content or intro, and button labels within OK. The
        /// base initialization runs last.
        /// </summary>
        protected override void InitializeComponents()
        {
            _buttonContainer = _sceneObject.FindById<SceneObject>(FastString.Make("ButtonContainer"));
            _content = _sceneObject.FindById<SceneObject>(FastString.Make("Content"));
            _intro = _sceneObject.FindById<SceneObject>(FastString.Make("intro"));
            _closeBtn = _sceneObject.FindById<Button>(FastString.Make("CloseBtn"));
            _headerIcon = _sceneObject.FindById<SceneObject>(FastString.Make("HeaderIcon"));
            _okBtn = _buttonContainer.FindById<Button>(FastString.Make("OkBtn"));
            _line2Txt = _content.FindById<TextSceneObject>(FastString.Make("Line2Txt"));
            _keepPlayingLevelNumberTxt = _content.FindById<TextSceneObject>(FastString.Make("KeepPlayingLevelNumberTxt"));
            _line3Txt = _content.FindById<TextSceneObject>(FastString.Make("Line3Txt"));
            _titleTxt = _content.FindById<TextSceneObject>(FastString.Make("TitleTxt"));
            _introTxt = _intro.FindById<TextSceneObject>(FastString.Make("IntroTxt"));
            // Line1Txt and BtnName are collected with FindAllById because more than one object may
            // share the id.
            _contentLine1Txt = _content.FindAllById<TextSceneObject>(FastString.Make("Line1Txt"));
            _okBtnBtnName = _okBtn.FindAllById<TextSceneObject>(FastString.Make("BtnName"));
            base.InitializeComponents();
        }
    }
}
