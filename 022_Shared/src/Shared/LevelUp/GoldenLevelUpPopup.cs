/*
 * Shows the golden level-up popup, which fills in the level, coin gift, bet and bonus texts, shows
 * an optional multiplier badge and closes with a share or no-share result. InitializeComponents
 * resolves every scene element. The constructor then wires the base class's fade-out,
 * button-disable and close callbacks and hooks the collect button to the inherited get-coins flow.
 * SetData, ShowTrsIcon and SetTrsPoints are overrides that the base class drives. WithData is a
 * public setter that returns the popup for the multiplier badge and label.
 */
using System;
using DynamicConfig;
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Shared.LevelUp
{
  [SceneResource("LevelUpGoldPopup/sceneLevelUpPopup@.object", ScreenConstructor.UISceneWithNormalHideAnimation)]
  public class GoldenLevelUpPopup : LevelUpPopupBase
  {
    // Fields
    protected Evtero.Scene.SceneObject _redBadge;
    /// <summary>
    /// Parent of the bonus label and value texts, and also the target of the ShowFourIcons and
    /// ShowThreeIcons state events.
    /// </summary>
    protected Evtero.Scene.SceneObject _animationContainer;
    protected Evtero.SceneV2.Widgets.CheckBox _shareCheckbox;
    protected TextSceneObject _coins1Txt;
    protected TextSceneObject _coins2Txt;
    protected TextSceneObject _line1Txt;
    protected TextSceneObject _levelUpNumberTxt;
    protected Evtero.Scene.SceneObject _particlesContainer;
    protected Button _collectBtn;
    protected TextSceneObject _coinsValueTxt;
    protected TextSceneObject _socialBonusLabelTxt;
    protected TextSceneObject _socialBonusValueTxt;
    protected TextSceneObject _megaBonusLevelTxt;
    protected TextSceneObject _megaBonusValueTxt;
    protected TextSceneObject _specialBonusLabelTxt;
    protected TextSceneObject _specialBonusValueTxt;
    protected TextSceneObject _maxBetLabelTxt;
    protected TextSceneObject _maxBetValueTxt;
    protected TextSceneObject _shareTxt;
    protected TextSceneObject _btnName;

    // Constructors
    public GoldenLevelUpPopup(SceneObject rootSceneObject, UIFactory uiFactory, IDynamicConfig dynamicConfig)
      : base(rootSceneObject)
    {
      // The flag is read from dynamic config only once, here, so a config change affects only
      // popups created afterwards.
      this.ShowGetCoinsIndication = dynamicConfig.Get<bool>("get_coins_indication:golden_levelup");
      this.FadeOutAction = (Action) (() => this._sceneObject.StateMachine.PostEvent(new ParamEvent<FastString>("fadeout")));
      this.DisableButtons = (Action) (() => this._collectBtn.IsTouchable = false);
      this.CloseWithResult = (Action) (() =>
      {
        // The pressed state of the share checkbox picks the close result: checked gives Share,
        // otherwise None.
        var result = this._shareCheckbox.Down ? LevelUpResult.Share : LevelUpResult.None;
        this.DoClose(result);
      });
      this.FadeOutDuration = 3100;
      // This body dereferences _btnName, _collectBtn and _particlesContainer directly, so
      // InitializeComponents must already have resolved them by the time base(rootSceneObject)
      // returns.
      this._btnName.Text = AppResources.Popups_btnName_Collect;
      // Each click awaits the inherited get-coins flow.
      this._collectBtn.Clicked += async () => await this.RunGetCoinsFlow();
      // The coins control is built through the factory and parented under the particles container,
      // so it is part of this popup's scene tree.
      var coins = uiFactory.CreateAndInitialize<LevelUpCoins>();
      this._particlesContainer.AddChild(coins);
    }

    protected override void SetData(LevelUpPopupInfo info)
    {
      // The gift reads like "1,250,000" followed by the upper-case coins word, while the level is
      // written without separators.
      this._coins2Txt.Text = $"{info.CoinsGift.ToCommaSeparatedString()} {AppResources.Coins_upper}";
      this._levelUpNumberTxt.Text = $"{info.Level}";
      this._maxBetValueTxt.Text = info.MaxBet.ToCommaSeparatedString();
      this._specialBonusValueTxt.Text = info.SpecialBonus.ToCommaSeparatedString();
      // The mega bonus is shown as a ceiling, with a fixed English "Up to " prefix instead of a
      // resource string.
      this._megaBonusValueTxt.Text = "Up to " + info.MaxMegaBonus.ToCommaSeparatedString();
    }

    public GoldenLevelUpPopup WithData(double multiplier, string label)
    {
      // The label is upper-cased with the invariant culture, so a null label throws here.
      this._coins1Txt.Text = label.ToUpperInvariant();
      // Multipliers up to 1.001 count as no boost and hide the badge, which leaves its value text
      // as it was.
      if (multiplier > 1.001)
      {
        // Below 10 one decimal is kept, so 2.25 becomes 2.3 and shows "X2.3". From 10 up the
        // fraction is dropped, so 12.7 shows "X12".
        multiplier = multiplier < 10 ? Math.Round(multiplier, 1, MidpointRounding.AwayFromZero) : Math.Floor(multiplier);
        this._coinsValueTxt.Text = "X" + multiplier.ToCommaSeparatedStringWithFractional();
      }
      else
      {
        this._redBadge.Visible = false;
      }
      // Returning the popup lets callers chain this call after creation.
      return this;
    }

    // Methods
    public void AnimationContainer_ShowFourIcons()
    {
      this._animationContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowFourIcons"));
    }

    public void AnimationContainer_ShowThreeIcons()
    {
      this._animationContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowThreeIcons"));
    }

    protected override void InitializeComponents()
    {
      this._redBadge = this._sceneObject.FindById<SceneObject>(FastString.Make("RedBadge"));
      this._animationContainer = this._sceneObject.FindById<SceneObject>(FastString.Make("AnimationContainer"));
      this._shareCheckbox = this._sceneObject.FindById<CheckBox>(FastString.Make("ShareCheckbox"));
      this._coins1Txt = this._sceneObject.FindById<TextSceneObject>(FastString.Make("Coins1Txt"));
      this._coins2Txt = this._sceneObject.FindById<TextSceneObject>(FastString.Make("Coins2Txt"));
      this._line1Txt = this._sceneObject.FindById<TextSceneObject>(FastString.Make("Line1Txt"));
      this._levelUpNumberTxt = this._sceneObject.FindById<TextSceneObject>(FastString.Make("LevelUpNumberTxt"));
      this._particlesContainer = this._sceneObject.FindById<SceneObject>(FastString.Make("ParticlesContainer"));
      this._collectBtn = this._sceneObject.FindById<Button>(FastString.Make("CollectBtn"));
      // This and the lookups below search inside _redBadge, _animationContainer, _shareCheckbox
      // and _collectBtn, so those four must be found first and the statement order matters.
      this._coinsValueTxt = this._redBadge.FindById<TextSceneObject>(FastString.Make("CoinsValueTxt"));
      this._socialBonusLabelTxt = this._animationContainer.FindById<TextSceneObject>(FastString.Make("SocialBonusLabelTxt"));
      this._socialBonusValueTxt = this._animationContainer.FindById<TextSceneObject>(FastString.Make("SocialBonusValueTxt"));
      this._megaBonusLevelTxt = this._animationContainer.FindById<TextSceneObject>(FastString.Make("MegaBonusLevelTxt"));
      this._megaBonusValueTxt = this._animationContainer.FindById<TextSceneObject>(FastString.Make("MegaBonusValueTxt"));
      this._specialBonusLabelTxt = this._animationContainer.FindById<TextSceneObject>(FastString.Make("SpecialBonusLabelTxt"));
      this._specialBonusValueTxt = this._animationContainer.FindById<TextSceneObject>(FastString.Make("SpecialBonusValueTxt"));
      this._maxBetLabelTxt = this._animationContainer.FindById<TextSceneObject>(FastString.Make("MaxBetLabelTxt"));
      this._maxBetValueTxt = this._animationContainer.FindById<TextSceneObject>(FastString.Make("MaxBetValueTxt"));
      this._shareTxt = this._shareCheckbox.FindById<TextSceneObject>(FastString.Make("shareTxt"));
      this._btnName = this._collectBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
      // The base lookup runs only after every element of this class is assigned.
      base.InitializeComponents();
    }

    protected override void ShowTrsIcon()
    {
      // When the base class asks for the points icon, this popup always switches to the four-icon
      // layout.
      this.AnimationContainer_ShowFourIcons();
    }

    protected override void SetTrsPoints(double trsPoints)
    {
      // The points go into the social bonus value text, comma-separated like the other amounts.
      this._socialBonusValueTxt.Text = trsPoints.ToCommaSeparatedString();
    }
  }
}
