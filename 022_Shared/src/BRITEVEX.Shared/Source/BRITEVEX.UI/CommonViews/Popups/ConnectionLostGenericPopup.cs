/*
 * Drives the connection-lost popup scene. The scene holds every candidate phrase for the title,
 * the two body lines and the button label as separate template text nodes, and the With methods
 * copy one chosen phrase into each visible text node. InitializeComponents finds these nodes by
 * id. The constructor wires the main button to close with FirstButton and hands the close button
 * to the base class, and the read-only Text properties return the text each template displays.
 * WithDownloadResourcesErrorText and WithLoginErrorText pick different phrase sets, but both
 * switch the main button to its generic-error state.
 */
using System;
using ContentSystem.Scenes;
using Evtero.Components;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using SF.MetaState;
using SM.UI;
using Evtero.Content;

namespace BRITEVEX.CommonViews.Popups
{
    /// <summary>
    /// Binds the class to the connection-lost scene whose node ids InitializeComponents looks up.
    /// Unlike the blocked-request popup, it derives from PopupV3 directly, with GenericPopupResult
    /// as the type of its close result.
    /// </summary>
    [SceneResource("Popups/CommonPopups/sceneConnectionLost@.object", ScreenConstructor.SharedCM, SceneVersion.Default)]
    public class ConnectionLostGenericPopup : PopupV3<GenericPopupResult>
    {
        /// <summary>
        /// Wires the handlers inside the constructor, so _mainButton and _closeBtn must already be
        /// assigned by the time the base constructor returns. If _mainButton were still null,
        /// subscribing to its Clicked event would throw.
        /// </summary>
        public ConnectionLostGenericPopup(ContainerNode node, IHierarchicContentManager contentManager)
            : base(node, contentManager)
        {
            _mainButton.Clicked += () =>
                                   {
                                       DoClose(GenericPopupResult.FirstButton);
                                   };

            // Close-button handling is left to the base class, while the main button closes with
            // FirstButton.
            HandleCloseButton(_closeBtn);
        }
        
        #region Object fields
        /// <summary>
        /// Filled by InitializeComponents. Names ending in an underscore are parent containers and
        /// the plain names are the visible text slots. Names with a phrase suffix are template
        /// texts held under a texts container.
        /// </summary>
        public ButtonNode        _closeBtn;
        public ButtonNode        _mainButton;
        public ControlNode       _line2Txt_;
        public ControlNode       _line1Txt_;
        public ControlNode       _titleTxt_;
        public ContainerNode     _btnName_;
        public BitmapTextNode    _line3Txt;
        public BitmapTextNode    _line2Txt;
        public BitmapTextNode    _line1Txt;
        public BitmapTextNode    _titleTxt;
        public ControlNode       _line2Txt_texts;
        public ControlNode       _line1Txt_texts;
        public ControlNode       _titleTxt_texts;
        public ContainerNode     _texts;
        public BitmapTextNode    _btnName;
        public BitmapTextNode    _line2Txt_internetLost;
        public BitmapTextNode    _line2Txt_clickBelow;
        public BitmapTextNode    _line2Txt_wasNot;
        public BitmapTextNode    _line2Txt_tryAgain;
        public BitmapTextNode    _line1Txt_internetLost;
        public BitmapTextNode    _line1Txt_oops;
        public BitmapTextNode    _line1Txt_forSomeReason;
        public BitmapTextNode    _line1Txt_unableToDownloadAll;
        public BitmapTextNode    _line1Txt_unableToDownload;
        public BitmapTextNode    _titleTxt_sorry;
        public BitmapTextNode    _titleTxt_connectionLost;
        public BitmapTextNode    _btnName_reconnect;
        public BitmapTextNode    _btnName_moreInfo;
        public BitmapTextNode    _btnName_ok;
        #endregion
        #region Additional methods

        /// <summary>
        /// Each property returns what a template node currently displays, so the With methods copy
        /// the scene's own wording instead of strings written in code.
        /// </summary>
        public string BtnNameReconnectText { get { return _btnName_reconnect.GetVisualText(); } }
        public string BtnNameMoreInfoText { get { return _btnName_moreInfo.GetVisualText(); } }
        public string BtnNameOkText { get { return _btnName_ok.GetVisualText(); } }
        public string Line2TxtInternetLostText { get { return _line2Txt_internetLost.GetVisualText(); } }
        public string Line2TxtClickBelowText { get { return _line2Txt_clickBelow.GetVisualText(); } }
        public string Line2TxtWasNotText { get { return _line2Txt_wasNot.GetVisualText(); } }
        public string Line2TxtTryAgainText { get { return _line2Txt_tryAgain.GetVisualText(); } }
        public string Line1TxtInternetLostText { get { return _line1Txt_internetLost.GetVisualText(); } }
        public string Line1TxtOopsText { get { return _line1Txt_oops.GetVisualText(); } }
        public string Line1TxtForSomeReasonText { get { return _line1Txt_forSomeReason.GetVisualText(); } }
        public string Line1TxtUnableToDownloadAllText { get { return _line1Txt_unableToDownloadAll.GetVisualText(); } }
        public string Line1TxtUnableToDownloadText { get { return _line1Txt_unableToDownload.GetVisualText(); } }
        public string TitleTxtSorryText { get { return _titleTxt_sorry.GetVisualText(); } }
        public string TitleTxtConnectionLostText { get { return _titleTxt_connectionLost.GetVisualText(); } }


        public ConnectionLostGenericPopup WithDownloadResourcesErrorText()
        {
            // The button state event is posted before the texts are copied. Neither With method
            // writes to _line3Txt.
            MainButton_UpGenericError();

            _titleTxt.TextLineRenderer.Text = TitleTxtConnectionLostText;
            _line1Txt.TextLineRenderer.Text = Line1TxtUnableToDownloadAllText;

            _line2Txt.TextLineRenderer.Text = Line2TxtTryAgainText;
            _btnName.TextLineRenderer.Text = BtnNameOkText;

            return this;
        }

        /// <summary>
        /// Sets up the login-failure wording from the sorry, forSomeReason, wasNot and moreInfo
        /// templates. The button state is the same generic-error one used for the download error,
        /// so only the copied texts differ between the two methods.
        /// </summary>
        public ConnectionLostGenericPopup WithLoginErrorText()
        {
            MainButton_UpGenericError();

            _titleTxt.TextLineRenderer.Text = TitleTxtSorryText;
            _line1Txt.TextLineRenderer.Text = Line1TxtForSomeReasonText;

            _line2Txt.TextLineRenderer.Text = Line2TxtWasNotText;
            _btnName.TextLineRenderer.Text = BtnNameMoreInfoText;

            return this;
        }

        #endregion
        #region State methods
            /// <summary>
            /// Each method posts a fixed event name to a button's state machine.
            /// upMachineDownloadError is a main-button state that neither With method selects.
            /// </summary>
            public void CloseBtn_NoSoundHover()                                      { _closeBtn.PostStateMachineEvent                       ("noSoundHover");                    }
            public void CloseBtn_YesSoundHover()                                     { _closeBtn.PostStateMachineEvent                       ("yesSoundHover");                   }
            public void CloseBtn_Up()                                                { _closeBtn.PostStateMachineEvent                       ("up");                              }
            public void MainButton_NoSoundHover()                                    { _mainButton.PostStateMachineEvent                     ("noSoundHover");                    }
            public void MainButton_YesSoundHover()                                   { _mainButton.PostStateMachineEvent                     ("yesSoundHover");                   }
            public void MainButton_UpMachineDownloadError()                          { _mainButton.PostStateMachineEvent                     ("upMachineDownloadError");          }
            public void MainButton_UpGenericError()                                  { _mainButton.PostStateMachineEvent                     ("upGenericError");                  }
        #endregion

        /// <summary>
        /// Resolves nodes from the top down. Each text group has a container, such as line1Txt_,
        /// that holds the visible text node and a texts container of templates. The id texts is
        /// reused under each parent, so every lookup is scoped to the parent found first.
        /// </summary>
        protected override void InitializeComponents()
        {
            _closeBtn                = _sceneObject.FindById<ButtonNode      >("CloseBtn");
            _mainButton              = _sceneObject.FindById<ButtonNode      >("MainButton");
                      _line2Txt_                 = _sceneObject.FindById<ControlNode     >("line2Txt_");
                             _line2Txt                = _line2Txt_.FindById<BitmapTextNode    >("line2Txt");
                             _line2Txt_texts          = _line2Txt_.FindById<ControlNode       >("texts");
                             _line2Txt_internetLost   = _line2Txt_texts.FindById<BitmapTextNode>("line2Txt_internetLost");
                             _line2Txt_clickBelow     = _line2Txt_texts.FindById<BitmapTextNode>("line2Txt_clickBelow");
                             _line2Txt_wasNot         = _line2Txt_texts.FindById<BitmapTextNode>("line2Txt_wasNot");
                             _line2Txt_tryAgain       = _line2Txt_texts.FindById<BitmapTextNode>("line2Txt_tryAgain");
                      _line1Txt_                 = _sceneObject.FindById<ControlNode     >("line1Txt_");
                             _line1Txt                = _line1Txt_.FindById<BitmapTextNode    >("line1Txt");
                             _line1Txt_texts          = _line1Txt_.FindById<ControlNode       >("texts");
                             _line1Txt_internetLost   = _line1Txt_texts.FindById<BitmapTextNode>("line1Txt_internetLost");
                             _line1Txt_oops           = _line1Txt_texts.FindById<BitmapTextNode>("line1Txt_oops");
                             _line1Txt_forSomeReason  = _line1Txt_texts.FindById<BitmapTextNode>("line1Txt_forSomeReason");
                             _line1Txt_unableToDownloadAll = _line1Txt_texts.FindById<BitmapTextNode>("line1Txt_unableToDownloadAll");
                             _line1Txt_unableToDownload = _line1Txt_texts.FindById<BitmapTextNode>("line1Txt_unableToDownload");
                      _titleTxt_                 = _sceneObject.FindById<ControlNode     >("titleTxt_");
                             _titleTxt                = _titleTxt_.FindById<BitmapTextNode    >("titleTxt");
                             _titleTxt_texts          = _titleTxt_.FindById<ControlNode       >("texts");
                             _titleTxt_sorry          = _titleTxt_texts.FindById<BitmapTextNode>("titleTxt_sorry");
                             _titleTxt_connectionLost = _titleTxt_texts.FindById<BitmapTextNode>("titleTxt_connectionLost");
                      // The button label nodes, and also line3Txt, are searched inside _mainButton
                      // rather than the whole scene.
                      _btnName_                  = _mainButton.FindById<ContainerNode    >("btnName_");
                             _line3Txt                = _mainButton.FindById<BitmapTextNode   >("line3Txt");
                             _texts                   = _btnName_.FindById<ContainerNode      >("texts");
                             _btnName                 = _btnName_.FindById<BitmapTextNode     >("btnName");
                             _btnName_reconnect       = _texts.FindById<BitmapTextNode        >("btnName_reconnect");
                             _btnName_moreInfo        = _texts.FindById<BitmapTextNode        >("btnName_moreInfo");
                             _btnName_ok              = _texts.FindById<BitmapTextNode        >("btnName_ok");


            // The base implementation runs only after every field has been assigned.
            base.InitializeComponents();
        }
    }
}
