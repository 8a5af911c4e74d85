/*
 * Builds and drives a popup that offers to buy a replay bonus, binding named scene elements to
 * fields and exposing chainable setters for cost, coins and formula text. Clicks on either
 * try-again button go to the TryAgain subscribers, and the back button closes the popup with a
 * back-to-game result. A benefits tooltip lives in its own container; once ApplyBenefits has run,
 * the tell-me button toggles it, and a touch hook holds exclusive input while it is open. Visual
 * modes are switched by posting named events to the state machines of sub-panels.
 */
namespace BRITEVEX.Shared.Payments.View {
  using System;
  using System.Globalization;
  using Evtero;
  using Evtero.Events;
  using Evtero.Ext;
  using Evtero.Scene;
  using Evtero.SceneV2.Widgets;
  using SYDENOR.Common;
  using SYDENOR.Common.UI;
  using SYDENOR.Common.Utils;
  using Benefits;
  using Loyalty;
  using Resources;

  [SceneResource("Popups/ReplayBonus/sceneReplayBonusPopup@.object")]
  public class BuyReplayBonusPopup: Popup<ReplayBonusPopupResult>, IBenefitContainer {
    private ToggleAction _benefitsToggle;
    private readonly BenefitsTooltip _benefitsTooltip;
    private readonly TouchHook _touchHook;

    protected TextSceneObject _line1;
    protected TextSceneObject _coinTxt;
    protected SceneObject _coin;
    protected SceneObject _bottomPanel;
    protected Button _closeBtn;
    protected SceneObject _tooltipContainer;
    protected TextSceneObject _line4;
    protected TextSceneObject _line2;
    protected MultilineTextSceneObject _line3;
    protected Button _backBtn;
    protected Button _tryAgainBigBtn;
    protected Button _tryAgainBtn;
    protected SceneObject _bottomContent;
    protected SceneObject _bottomBenefitsPanel;
    protected SceneObject _question;
    protected CheckBox _shareCheckbox;
    protected TextSceneObject _btnName;
    protected TextSceneObject _infoTxt;
    protected TextSceneObject _info1Txt;
    protected SceneObject _bottomInstruction;
    protected MultilineTextSceneObject _tryAgainBigBtnBtnLine2Txt;
    protected MultilineTextSceneObject _tryAgainBtnBtnLine2Txt;
    protected TextSceneObject _tryAgainBigBtnBtnLine1Txt;
    protected TextSceneObject _tryAgainBtnBtnLine1Txt;
    protected Button _tellMeButton;

    /// <summary>
    /// Starts as an empty lambda so button clicks can invoke it without a null check; callers
    /// cannot remove this first entry, so the chain never becomes null.
    /// </summary>
    private Action _tryAgain = () => { };

    /// <summary>
    /// The body uses fields that InitializeComponents looks up, so they must already be set before
    /// it runs. The tooltip is created, parented and hidden here, and the question defaults to the
    /// "better" state.
    /// </summary>
    public BuyReplayBonusPopup(SceneObject rootSceneObject, UIFactory uiFactory, Navigator navigator, NavigationStack navigationStack) : base(rootSceneObject) {
      HandleCloseButton(_closeBtn);
      _backBtn.Clicked += () => DoClose(ReplayBonusPopupResult.BackToGame);
      _tryAgainBtn.Clicked += () => _tryAgain();
      _tryAgainBigBtn.Clicked += () => _tryAgain();
      _btnName.Text = AppResources.Popups_btnName_BackToGame;
      Question_Better();
      _benefitsTooltip = uiFactory.CreateAndInitialize<BenefitsTooltip>();
      _tooltipContainer.AddChild(_benefitsTooltip);
      _benefitsTooltip.Tooltip_HideElements();
      _touchHook = new TouchHook("BuyReplayBonusPopup", navigator, navigationStack, rootSceneObject.Game.Platform.GameThreadEnvironment);
    }

    /// <summary>
    /// Wires the tooltip toggle: turning on shows the tooltip and takes exclusive input through the
    /// touch hook, leaving the tell-me button usable; turning off hides it and releases the hook. A
    /// cancelled hook turns the toggle off.
    /// </summary>
    public void ApplyBenefits(BenefitType[] benefits) {
      _benefitsTooltip.ApplyBenefits(benefits);
      _benefitsToggle = new ToggleAction(() => {
        _benefitsTooltip.Tooltip_ShowElements();
        _touchHook.Add(ExclusivityState.ExclusiveInput, _tellMeButton);
      }, () => {
        _benefitsTooltip.Tooltip_HideElements();
        _touchHook.Remove();
      });
      _tellMeButton.Clicked += _benefitsToggle.Toggle;
      _touchHook.Canceled += () => _benefitsToggle.ToggleOff();

      BottomPanel_ShowNew();
    }

    public event Action TryAgain {
      add { _tryAgain += value; }
      remove { _tryAgain -= value; }
    }

    /// <summary>
    /// Reflects the pressed state of the share checkbox at the moment it is read.
    /// </summary>
    public bool Share {
      get { return _shareCheckbox.Down; }
    }

    /// <summary>
    /// Formats with the invariant culture, so the decimal separator does not depend on the device
    /// locale. Both try-again buttons get the same first line.
    /// </summary>
    public BuyReplayBonusPopup WithCost(double cost) {
      var t = string.Format(CultureInfo.InvariantCulture, AppResources.Popups_btnName_TryAgainWithMoney, cost);
      _tryAgainBigBtnBtnLine1Txt.Text = _tryAgainBtnBtnLine1Txt.Text = t;
      return this;
    }

    /// <summary>
    /// Text is set before AlignText because alignment measures the bounds of the rendered text.
    /// </summary>
    public BuyReplayBonusPopup WithCoins(double coins) {
      _coinTxt.Text = coins.ToCommaSeparatedStringWithFractional();
      AlignText();
      return this;
    }

    public BuyReplayBonusPopup WithFormula(string formula) {
      // The formula goes on its own line above the fixed bonus caption.
      _line3.Text = formula + "\r\n" + AppResources.Popups_line_BonusWinXLineBet;
      return this;
    }

    /// <summary>
    /// Passing false leaves the question in whatever state it already has, which is "better"
    /// straight after construction.
    /// </summary>
    public BuyReplayBonusPopup UseSecondChanceQuestion(bool showQuestion) {
      if(showQuestion)
        Question_Chance();
      return this;
    }

    private void AlignText() {
      // Align coin icon and text against each other, and center against popup.
      // Works when anchor pivot is center for both objects.
      var offsetLeftIcon = _coin.Model.Size.Width*_coin.Model.Scale.X;
      // The scaled widths of icon and text are summed into one group width, which is then centred.
      // Example: icon 40 and text 100 at scale 1 in a popup 600 wide give (600 - 140) / 2 = 230.
      // With the coin at X 200, both move right by 30.
      var offsetIconText = _coinTxt.TextLineRenderer.TextBounds.Width*_coinTxt.Model.Scale.X;
      var totalOffset = offsetLeftIcon + offsetIconText;
      var popupWidth = _sceneObject.Model.Size.Width;
      // The coin's current X is subtracted, so the coin always ends at the target and repeated
      // calls do not drift. Both objects get the same shift, so their spacing is kept and Y stays
      // unchanged.
      var offset = new Vector2D((popupWidth - totalOffset)/2f - _coin.Model.Position.X, 0);
      _coinTxt.Model.Position = Vector2D.Add(_coinTxt.Model.Position, offset);
      _coin.Model.Position = Vector2D.Add(_coin.Model.Position, offset);
    }

    protected override void Dispose(bool disposing) {
      // The touch hook is released only on explicit disposal, not from a finalizer path.
      if(disposing) _touchHook.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Each of these methods posts a named event to one element's state machine. The strings must
    /// match event names defined in the scene resource.
    /// </summary>
    public void BottomPanel_ShowNew() {
      _bottomPanel.StateMachine.PostEvent(new ParamEvent<FastString>(new FastString("ShowNew")));
    }

    public void BottomPanel_ShowOld() {
      _bottomPanel.StateMachine.PostEvent(new ParamEvent<FastString>(new FastString("ShowOld")));
    }

    public void BottomContent_ShowTrs() {
      _bottomContent.StateMachine.PostEvent(new ParamEvent<FastString>(new FastString("ShowTrs")));
    }

    public void BottomContent_ShowDefault() {
      _bottomContent.StateMachine.PostEvent(new ParamEvent<FastString>(new FastString("ShowDefault")));
    }

    public void BottomBenefitsPanel_ShowElement() {
      _bottomBenefitsPanel.StateMachine.PostEvent(new ParamEvent<FastString>(new FastString("ShowElement")));
    }

    public void BottomBenefitsPanel_HideElement() {
      _bottomBenefitsPanel.StateMachine.PostEvent(new ParamEvent<FastString>(new FastString("HideElement")));
    }

    public void BottomInstruction_ShowReceiveWithPurchase() {
      _bottomInstruction.StateMachine.PostEvent(new ParamEvent<FastString>(new FastString("ShowReceiveWithPurchase")));
    }

    public void BottomInstruction_ShowMore() {
      _bottomInstruction.StateMachine.PostEvent(new ParamEvent<FastString>(new FastString("ShowMore")));
    }

    public void Question_Better() {
      _question.StateMachine.PostEvent(new ParamEvent<FastString>(new FastString("better")));
    }

    public void Question_Chance() {
      _question.StateMachine.PostEvent(new ParamEvent<FastString>(new FastString("chance")));
    }

    /// <summary>
    /// Parents are looked up before their children: the bottom panel before its contents, and each
    /// button before its inner text. Both try-again buttons contain children with the same IDs, so
    /// each is searched from its own button.
    /// </summary>
    protected override void InitializeComponents() {
      _line1 = _sceneObject.FindById<TextSceneObject>(FastString.Make("Line1"));
      _coinTxt = _sceneObject.FindById<TextSceneObject>(FastString.Make("CoinTxt"));
      _coin = _sceneObject.FindById<SceneObject>(FastString.Make("coin"));
      _bottomPanel = _sceneObject.FindById<SceneObject>(FastString.Make("BottomPanel"));
      _closeBtn = _sceneObject.FindById<Button>(FastString.Make("CloseBtn"));
      _tooltipContainer = _bottomPanel.FindById<SceneObject>(FastString.Make("TooltipContainer"));
      _line4 = _bottomPanel.FindById<TextSceneObject>(FastString.Make("Line4"));
      _line2 = _bottomPanel.FindById<TextSceneObject>(FastString.Make("Line2"));
      _line3 = _bottomPanel.FindById<MultilineTextSceneObject>(FastString.Make("Line3"));
      _backBtn = _bottomPanel.FindById<Button>(FastString.Make("BackBtn"));
      _tryAgainBigBtn = _bottomPanel.FindById<Button>(FastString.Make("TryAgainBigBtn"));
      _tryAgainBtn = _bottomPanel.FindById<Button>(FastString.Make("TryAgainBtn"));
      _bottomContent = _bottomPanel.FindById<SceneObject>(FastString.Make("BottomContent"));
      _bottomBenefitsPanel = _bottomPanel.FindById<SceneObject>(FastString.Make("BottomBenefitsPanel"));
      _question = _bottomPanel.FindById<SceneObject>(FastString.Make("question"));
      _shareCheckbox = _bottomPanel.FindById<CheckBox>(FastString.Make("ShareCheckbox"));
      _btnName = _backBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
      _infoTxt = _bottomContent.FindById<TextSceneObject>(FastString.Make("InfoTxt"));
      _info1Txt = _bottomContent.FindById<TextSceneObject>(FastString.Make("Info1Txt"));
      _bottomInstruction = _bottomBenefitsPanel.FindById<SceneObject>(FastString.Make("BottomInstruction"));
      _tryAgainBigBtnBtnLine2Txt = _tryAgainBigBtn.FindById<MultilineTextSceneObject>(FastString.Make("BtnLine2Txt"));
      _tryAgainBtnBtnLine2Txt = _tryAgainBtn.FindById<MultilineTextSceneObject>(FastString.Make("BtnLine2Txt"));
      _tryAgainBigBtnBtnLine1Txt = _tryAgainBigBtn.FindById<TextSceneObject>(FastString.Make("BtnLine1Txt"));
      _tryAgainBtnBtnLine1Txt = _tryAgainBtn.FindById<TextSceneObject>(FastString.Make("BtnLine1Txt"));
      _tellMeButton = _bottomInstruction.FindById<Button>(FastString.Make("TellMeButton"));
      base.InitializeComponents();
    }

    /// <summary>
    /// Only the points and the maintenance flag are forwarded to the tooltip.
    /// </summary>
    public void ApplyTotalRewardsSocialView(LoyaltyStatus status, double statusPoints, bool isMaintenance) {
      _benefitsTooltip.ApplyTotalRewardsSocialView(statusPoints, isMaintenance);
    }
  }
}
