/*
 * Shows a connection-lost popup whose title, body lines and main button label are filled by
 * copying text from variant text nodes in the scene asset. InitializeComponents resolves every
 * node by id, parents before children. The constructor then makes the main button close the popup
 * with Unit.Nothing and passes the close button to the base class. Callers configure the popup by
 * chaining calls: the With... and Set... methods return the popup, and each text setter also posts
 * a state event to the main button. WithoutCancellation only sets a flag, which OnShow acts on.
 */
using Evtero;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Renderers;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Evtero.Utils;
using SYDENOR.Common.Navigation;
using SYDENOR.Common.UI;

namespace BRITEVEX.CommonViews.Popups
{
    /// <summary>
    /// The attribute ties this class to the scene asset that InitializeComponents searches, so
    /// every id looked up there must match a node in that asset.
    /// </summary>
    [SceneResource("Popups/CommonPopups/sceneConnectionLost@.object")]
    public class ConnectionLostPopup : PopupV3<Unit>, IConnectionLostPopup
    {
        private readonly INavigationStack _navigationStack;
        /// <summary>
        /// Starts true, so the popup is cancellable by default; only WithoutCancellation clears it,
        /// and no shown code sets it back.
        /// </summary>
        private bool _canCancel = true;

        #region Constructor

        public ConnectionLostPopup(ContainerNode node, INavigationStack navigationStack,
            IHierarchicContentManager contentManager)
            : base(node, contentManager)
        {
            _navigationStack = navigationStack;

            // This body reads _mainButton and _closeBtn, so they must already be assigned when it
            // runs, which means InitializeComponents has to have run during base construction. The
            // main button closes with Unit.Nothing whichever label is showing, so the Reconnect
            // and OK labels give the same result here.
            _mainButton.Clicked += () => DoClose(Unit.Nothing);
            HandleCloseButton(_closeBtn);
        }

        public override void OnShow()
        {
            // The flag is checked at show time, so WithoutCancellation must be called before the
            // popup is shown to take effect; every show with the flag cleared calls Unregister on
            // the injected navigation stack.
            if (!_canCancel)
            {
                _navigationStack.Unregister(this);
            }
        }

        #endregion

        #region Public Methods

        public IConnectionLostPopup WithoutCloseButton()
        {
            // The chained assignment hides and deactivates the close button together; no shown
            // method turns it back on.
            _closeBtn.Active = _closeBtn.Visible = false;
            return this;
        }

        public IConnectionLostPopup WithoutCancellation()
        {
            _canCancel = false;
            return this;
        }

        public IConnectionLostPopup WithConnectionErrorText(bool isLocalInternetProblem)
        {
            // True gives the internet-lost lines with an OK label, false gives the oops and
            // click-below lines with a Reconnect label; both keep the connection-lost title.
            if (isLocalInternetProblem)
            {
                return SetLocalConnectionErrorText();
            }
            else
            {
                return SetGenericErrorText();
            }
        }

        public IConnectionLostPopup SetGenericErrorText()
        {
            // Posts the generic-error state to the main button, then copies the oops and
            // click-below variants into lines one and two; line three is not touched, so it keeps
            // whatever an earlier call wrote.
            MainButton_UpGenericError();
            _titleTxt.TextLineRenderer.Text = TitleTxtConnectionLostText;
            _line1Txt.TextLineRenderer.Text = Line1TxtOopsText;
            _line2Txt.TextLineRenderer.Text = Line2TxtClickBelowText;

            _btnName.TextLineRenderer.Text = BtnNameReconnectText;

            return this;
        }

        public IConnectionLostPopup SetLocalConnectionErrorText()
        {
            // Uses the same button state as the generic text set; only the body lines and the OK
            // label differ, and line three is again left unchanged.
            MainButton_UpGenericError();
            _titleTxt.TextLineRenderer.Text = TitleTxtConnectionLostText;
            _line1Txt.TextLineRenderer.Text = Line1TxtInternetLostText;
            _line2Txt.TextLineRenderer.Text = Line2TxtTryAgainText;
            _btnName.TextLineRenderer.Text = BtnNameOkText;

            return this;
        }

        /// <summary>
        /// Returns the concrete class rather than the interface, so a chain started here continues
        /// with class members; the title is not set and keeps its current text.
        /// </summary>
        public ConnectionLostPopup SetMachineDownloadErrorText(string machineName)
        {
            MainButton_UpMachineDownloadError();
            // The visible text of the unable-to-download node is used as the format template with
            // machineName as argument {0}; if the template were "Unable to download {0}" and the
            // name "Reels", the line would read "Unable to download Reels". A null name formats as
            // empty, and stray braces in the template make string.Format throw a FormatException.
            _line1Txt.TextLineRenderer.Text = string.Format(Line1TxtUnableToDownloadText, machineName);
            _line2Txt.TextLineRenderer.Text = Line2TxtInternetLostText;
            // Line three gets the try-again variant from the line-two group; _line3Txt is the node
            // resolved under the main button in InitializeComponents.
            _line3Txt.TextLineRenderer.Text = Line2TxtTryAgainText;
            _btnName.TextLineRenderer.Text = BtnNameOkText;
            return this;
        }

        public void CloseBtn_NoSoundHover()
        {
            // Event names are posted as plain strings to the button's state machine and must match
            // what the scene asset defines; this code does not check for a mismatch.
            _closeBtn.PostStateMachineEvent("noSoundHover");
        }

        public void CloseBtn_YesSoundHover()
        {
            _closeBtn.PostStateMachineEvent("yesSoundHover");
        }

        public void CloseBtn_Up()
        {
            _closeBtn.PostStateMachineEvent("up");
        }

        public void MainButton_NoSoundHover()
        {
            _mainButton.PostStateMachineEvent("noSoundHover");
        }

        public void MainButton_YesSoundHover()
        {
            _mainButton.PostStateMachineEvent("yesSoundHover");
        }

        /// <summary>
        /// SetMachineDownloadErrorText uses this state, while both connection text setters use the
        /// generic one.
        /// </summary>
        public void MainButton_UpMachineDownloadError()
        {
            _mainButton.PostStateMachineEvent("upMachineDownloadError");
        }

        public void MainButton_UpGenericError()
        {
            _mainButton.PostStateMachineEvent("upGenericError");
        }

        #endregion

        #region Overrides

        protected override void InitializeComponents()
        {
            // Each container is looked up before the nodes searched under it. Several children
            // share the id "texts", so each is found through its own parent to get the right one.
            // base.InitializeComponents is called only after every field is set.
            _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
            _mainButton = _sceneObject.FindById<ButtonNode>("MainButton");
            _line2Txt_ = _sceneObject.FindById<ControlNode>("line2Txt_");
            _line1Txt_ = _sceneObject.FindById<ControlNode>("line1Txt_");
            _titleTxt_ = _sceneObject.FindById<ControlNode>("titleTxt_");
            _btnName_ = _mainButton.FindById<ContainerNode>("btnName_");
            _line3Txt = _mainButton.FindById<BitmapTextNode>("line3Txt");
            _line2Txt = _line2Txt_.FindById<BitmapTextNode>("line2Txt");
            _line1Txt = _line1Txt_.FindById<BitmapTextNode>("line1Txt");
            _titleTxt = _titleTxt_.FindById<BitmapTextNode>("titleTxt");
            _line2Txt_texts = _line2Txt_.FindById<ControlNode>("texts");
            _line1Txt_texts = _line1Txt_.FindById<ControlNode>("texts");
            _titleTxt_texts = _titleTxt_.FindById<ControlNode>("texts");
            _texts = _btnName_.FindById<ContainerNode>("texts");
            _btnName = _btnName_.FindById<BitmapTextNode>("btnName");
            _line2Txt_internetLost = _line2Txt_texts.FindById<BitmapTextNode>("line2Txt_internetLost");
            _line2Txt_clickBelow = _line2Txt_texts.FindById<BitmapTextNode>("line2Txt_clickBelow");
            _line2Txt_wasNot = _line2Txt_texts.FindById<BitmapTextNode>("line2Txt_wasNot");
            _line2Txt_tryAgain = _line2Txt_texts.FindById<BitmapTextNode>("line2Txt_tryAgain");
            _line1Txt_internetLost = _line1Txt_texts.FindById<BitmapTextNode>("line1Txt_internetLost");
            _line1Txt_oops = _line1Txt_texts.FindById<BitmapTextNode>("line1Txt_oops");
            _line1Txt_forSomeReason = _line1Txt_texts.FindById<BitmapTextNode>("line1Txt_forSomeReason");
            _line1Txt_unableToDownloadAll = _line1Txt_texts.FindById<BitmapTextNode>("line1Txt_unableToDownloadAll");
            _line1Txt_unableToDownload = _line1Txt_texts.FindById<BitmapTextNode>("line1Txt_unableToDownload");
            _titleTxt_sorry = _titleTxt_texts.FindById<BitmapTextNode>("titleTxt_sorry");
            _titleTxt_connectionLost = _titleTxt_texts.FindById<BitmapTextNode>("titleTxt_connectionLost");
            _btnName_reconnect = _texts.FindById<BitmapTextNode>("btnName_reconnect");
            _btnName_moreInfo = _texts.FindById<BitmapTextNode>("btnName_moreInfo");
            _btnName_ok = _texts.FindById<BitmapTextNode>("btnName_ok");
            base.InitializeComponents();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each of these properties returns the current visible text of a hidden variant node, so
        /// the strings come from the scene asset rather than from code; the text setters copy them
        /// into the displayed nodes.
        /// </summary>
        public string BtnNameReconnectText
        {
            get
            {
                return _btnName_reconnect.GetVisualText();
            }
        }

        public string BtnNameMoreInfoText
        {
            get
            {
                return _btnName_moreInfo.GetVisualText();
            }
        }

        public string BtnNameOkText
        {
            get
            {
                return _btnName_ok.GetVisualText();
            }
        }

        public string Line2TxtInternetLostText
        {
            get
            {
                return _line2Txt_internetLost.GetVisualText();
            }
        }

        public string Line2TxtClickBelowText
        {
            get
            {
                return _line2Txt_clickBelow.GetVisualText();
            }
        }

        public string Line2TxtWasNotText
        {
            get
            {
                return _line2Txt_wasNot.GetVisualText();
            }
        }

        public string Line2TxtTryAgainText
        {
            get
            {
                return _line2Txt_tryAgain.GetVisualText();
            }
        }

        public string Line1TxtInternetLostText
        {
            get
            {
                return _line1Txt_internetLost.GetVisualText();
            }
        }

        public string Line1TxtOopsText
        {
            get
            {
                return _line1Txt_oops.GetVisualText();
            }
        }

        public string Line1TxtForSomeReasonText
        {
            get
            {
                return _line1Txt_forSomeReason.GetVisualText();
            }
        }

        public string Line1TxtUnableToDownloadAllText
        {
            get
            {
                return _line1Txt_unableToDownloadAll.GetVisualText();
            }
        }

        public string Line1TxtUnableToDownloadText
        {
            get
            {
                return _line1Txt_unableToDownload.GetVisualText();
            }
        }

        public string TitleTxtSorryText
        {
            get
            {
                return _titleTxt_sorry.GetVisualText();
            }
        }

        public string TitleTxtConnectionLostText
        {
            get
            {
                return _titleTxt_connectionLost.GetVisualText();
            }
        }


        #endregion

        #region Private Properties

        /// <summary>
        /// These fields are assigned only in InitializeComponents and stay null until it runs.
        /// </summary>
        public ButtonNode _closeBtn;
        public ButtonNode _mainButton;
        public ControlNode _line2Txt_;
        public ControlNode _line1Txt_;
        public ControlNode _titleTxt_;
        public ContainerNode _btnName_;
        public BitmapTextNode _line3Txt;
        public BitmapTextNode _line2Txt;
        public BitmapTextNode _line1Txt;
        public BitmapTextNode _titleTxt;
        public ControlNode _line2Txt_texts;
        public ControlNode _line1Txt_texts;
        public ControlNode _titleTxt_texts;
        public ContainerNode _texts;
        public BitmapTextNode _btnName;
        public BitmapTextNode _line2Txt_internetLost;
        public BitmapTextNode _line2Txt_clickBelow;
        public BitmapTextNode _line2Txt_wasNot;
        public BitmapTextNode _line2Txt_tryAgain;
        public BitmapTextNode _line1Txt_internetLost;
        public BitmapTextNode _line1Txt_oops;
        public BitmapTextNode _line1Txt_forSomeReason;
        public BitmapTextNode _line1Txt_unableToDownloadAll;
        public BitmapTextNode _line1Txt_unableToDownload;
        public BitmapTextNode _titleTxt_sorry;
        public BitmapTextNode _titleTxt_connectionLost;
        public BitmapTextNode _btnName_reconnect;
        public BitmapTextNode _btnName_moreInfo;
        public BitmapTextNode _btnName_ok;

        #endregion
    }
}
