/*
 * Confirmation popup for a golden respin purchase, built from a V3 scene resource.
 * InitializeComponents binds the scene nodes by id, and the constructor makes the close button and
 * both spin buttons close the popup. AsBlackWedge fills in the win, multiplier and price texts and
 * picks which button and label states to show. The remaining public methods each post one named
 * event to a node's state machine to switch its look. Both spin buttons close with the same Unit
 * result, so a caller cannot tell them apart from the result.
 */
using ContentSystem.Scenes;
using SYDENOR.Common.UI;
using Evtero.Scene.V3;
using BRITEVEX.Shared.MegaBonus;
using Evtero.Ext.Utils;
using Core.Utils;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3.Widgets;

namespace BRITEVEX.Shared.Payments.View
{
    [SceneResource("MegaBonus/sceneAreYouSurePopup@.object", ScreenConstructor.SharedCM, SceneVersion.V3)]
    public class AreYouSureGoldenRespinPopup : PopupV3<Evtero.Unit>
    {
        public ButtonNode _closeBtn;
        public ControlNode _spinAYSBtn;
        public BitmapTextNode _coinsTxt;
        public ControlNode _labelTxt;
        public ControlNode _blackWedgeTxt;
        public ControlNode _popupTxt;
        public ButtonNode _spinNowBtn;
        public ButtonNode _spinValueBtn;
        public ContainerNode _forOnlyLabelTxt_;
        public BitmapTextNode _blackWedges_txt;
        public BitmapTextNode _txt_win_up_to2;
        public BitmapTextNode _mutliplierLabelTxt;
        public BitmapTextNode _blackLine1Txt;
        public BitmapTextNode _txt_btn_spin_now;
        public BitmapTextNode _spinValueTxt;
        public ContainerNode _texts;
        public BitmapTextNode _forOnlyLabelTxt;
        public BitmapTextNode _forOnlyLabelTxt_only;
        public BitmapTextNode _forOnlyLabelTxt_only_gems;

        public AreYouSureGoldenRespinPopup(ContainerNode rootSceneObject, IHierarchicContentManager contentManager)
            : base(rootSceneObject, contentManager)
        {
            // The body uses fields that are set only in InitializeComponents, so that method must
            // have run before this point.
            HandleCloseButton(_closeBtn);
            _spinNowBtn.Clicked += () => DoClose(Evtero.Unit.Nothing);
            _spinValueBtn.Clicked += () => DoClose(Evtero.Unit.Nothing);
        }

        public AreYouSureGoldenRespinPopup AsBlackWedge(MegaBonusOptions options, string cost, bool isBuyingWithGems = false)
        {
            // The price text is a format template read from one of two text nodes in the scene,
            // one for gems and one for coins. Cost is inserted with string.Format, which throws
            // FormatException if the template's braces are malformed.
            var textObject = isBuyingWithGems ? ForOnlyLabelTxtOnlyGemsText : ForOnlyLabelTxtOnlyText;
            SetCoins(options.MaximumWinValue);
            PopupTxt_MultiLinesContent();
            _blackLine1Txt.TextLineRenderer.Text = options.BonusMultiplier.ToCommaSeparatedStringWithFractional();
            _forOnlyLabelTxt.TextLineRenderer.Text = string.Format(textObject, cost);

            // Counts of 0 and 1 both take the else branch. With 3 wedges, the spin-value button
            // shows the cost, the wedge text is set to 3 and the plain label is hidden. Otherwise
            // the spin-now button and the label show and the wedge text is hidden.
            if (options.BlackWedgeCount > 1)
            {
                _spinValueTxt.TextLineRenderer.Text = cost;
                _blackWedges_txt.TextLineRenderer.Text = options.BlackWedgeCount.ToString();

                SpinAYSBtn_SpinValueBtn();
                LabelTxt_HideLabelTxt();
                BlackWedgeTxt_ShowBlackWedgeTxt();
            }
            else
            {
                LabelTxt_ShowLabelTxt();
                SpinAYSBtn_SpinNowBtn();
                BlackWedgeTxt_HideBlackWedgeTxt();
            }

            // Returns the same popup so the call can be chained after creation.
            return this;
        }

        private void SetCoins(double maxWin)
        {
            _coinsTxt.TextLineRenderer.Text = maxWin.ToCommaSeparatedStringWithFractional();
        }

        /// <summary>
        /// The event names posted by these methods must match those defined in the scene's state
        /// machines; nothing here checks them.
        /// </summary>
        public void CloseBtn_NoSoundHover()
        {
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

        /// <summary>
        /// spinAYSBtn holds both spin buttons, and its state decides which one is shown.
        /// </summary>
        public void SpinAYSBtn_SpinNowBtn()
        {
            _spinAYSBtn.PostStateMachineEvent("spinNowBtn");
        }

        public void SpinAYSBtn_SpinValueBtn()
        {
            _spinAYSBtn.PostStateMachineEvent("spinValueBtn");
        }

        public void SpinNowBtn_NoSoundHover()
        {
            _spinNowBtn.PostStateMachineEvent("noSoundHover");
        }

        public void SpinNowBtn_YesSoundHover()
        {
            _spinNowBtn.PostStateMachineEvent("yesSoundHover");
        }

        public void SpinNowBtn_Up()
        {
            _spinNowBtn.PostStateMachineEvent("up");
        }

        public void SpinValueBtn_NoSoundHover()
        {
            _spinValueBtn.PostStateMachineEvent("noSoundHover");
        }

        public void SpinValueBtn_YesSoundHover()
        {
            _spinValueBtn.PostStateMachineEvent("yesSoundHover");
        }

        public void SpinValueBtn_Up()
        {
            _spinValueBtn.PostStateMachineEvent("up");
        }

        public void LabelTxt_HideLabelTxt()
        {
            _labelTxt.PostStateMachineEvent("hideLabelTxt");
        }

        public void LabelTxt_ShowLabelTxt()
        {
            _labelTxt.PostStateMachineEvent("showLabelTxt");
        }

        public void BlackWedgeTxt_HideBlackWedgeTxt()
        {
            _blackWedgeTxt.PostStateMachineEvent("hideBlackWedgeTxt");
        }

        public void BlackWedgeTxt_ShowBlackWedgeTxt()
        {
            _blackWedgeTxt.PostStateMachineEvent("showBlackWedgeTxt");
        }

        /// <summary>
        /// Resets the popup text to its default layout; AsBlackWedge switches it to the multi-line
        /// layout instead.
        /// </summary>
        public void PopupTxt_Default()
        {
            _popupTxt.PostStateMachineEvent("default");
        }

        public void PopupTxt_MultiLinesContent()
        {
            _popupTxt.PostStateMachineEvent("multiLinesContent");
        }
		/// <summary>
		/// Top-level nodes are looked up on the scene root first and nested nodes inside them
		/// afterwards, so a parent must be assigned before its children are searched. The base
		/// implementation runs after all fields are set.
		/// </summary>
		protected override void InitializeComponents()
		{
			_closeBtn = _sceneObject.FindById<ButtonNode>("closeBtn");
			_spinAYSBtn = _sceneObject.FindById<ControlNode>("spinAYSBtn");
			_coinsTxt = _sceneObject.FindById<BitmapTextNode>("coinsTxt");
			_labelTxt = _sceneObject.FindById<ControlNode>("LabelTxt");
			_blackWedgeTxt = _sceneObject.FindById<ControlNode>("BlackWedgeTxt");
			_popupTxt = _sceneObject.FindById<ControlNode>("popupTxt");
			_spinNowBtn = _spinAYSBtn.FindById<ButtonNode>("spinNowBtn");
			_spinValueBtn = _spinAYSBtn.FindById<ButtonNode>("spinValueBtn");
			_forOnlyLabelTxt_ = _labelTxt.FindById<ContainerNode>("forOnlyLabelTxt_");
			_blackWedges_txt = _blackWedgeTxt.FindById<BitmapTextNode>("blackWedges_txt");
			_txt_win_up_to2 = _popupTxt.FindById<BitmapTextNode>("txt_win_up_to2");
			_mutliplierLabelTxt = _popupTxt.FindById<BitmapTextNode>("mutliplierLabelTxt");
			_blackLine1Txt = _popupTxt.FindById<BitmapTextNode>("BlackLine1Txt");
			_txt_btn_spin_now = _spinNowBtn.FindById<BitmapTextNode>("txt_btn_spin_now");
			_spinValueTxt = _spinValueBtn.FindById<BitmapTextNode>("spinValueTxt");
			_texts = _forOnlyLabelTxt_.FindById<ContainerNode>("texts");
			_forOnlyLabelTxt = _forOnlyLabelTxt_.FindById<BitmapTextNode>("forOnlyLabelTxt");
			_forOnlyLabelTxt_only = _texts.FindById<BitmapTextNode>("forOnlyLabelTxt_only");
			_forOnlyLabelTxt_only_gems = _texts.FindById<BitmapTextNode>("forOnlyLabelTxt_only_gems");

			base.InitializeComponents();
		}

		/// <summary>
		/// Read from the scene's text node on each access and used by AsBlackWedge as the coin
		/// price template.
		/// </summary>
		public string ForOnlyLabelTxtOnlyText
        {
            get
            {
				return _forOnlyLabelTxt_only.GetVisualText();
            }
        }

        /// <summary>
        /// Gems counterpart of the template above, chosen when isBuyingWithGems is true.
        /// </summary>
        public string ForOnlyLabelTxtOnlyGemsText
        {
            get
            {
                return _forOnlyLabelTxt_only_gems.GetVisualText();
            }
        }
    }
}
