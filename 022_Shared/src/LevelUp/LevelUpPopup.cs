/*
 * Drives a level-up reward popup loaded from a scene resource. InitializeComponents looks up the
 * named child objects, and the constructor then wires behaviour into base-class members: fade-out,
 * disabling the button, closing with a result, and the collect click that starts RunGetCoinsFlow.
 * SetData and SetTrsPoints fill the texts from a LevelUpPopupInfo. The constructor body reads
 * _btnName, _collectBtn and _particlesContainer, so InitializeComponents must already have
 * assigned them when the base constructor returns.
 */
using Autofac;
using DynamicConfig;
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Resources;
using System;

namespace BRITEVEX.Shared.LevelUp
{
    [SceneResource("LevelUpPopup/sceneLevelUpPopup@.object", ScreenConstructor.CreateAndOpenManually)]
    public class LevelUpPopup : LevelUpPopupBase
    {
        protected TextSceneObject _line1Txt;
        protected TextSceneObject _levelUpNumberTxt;
        protected SceneObject _particlesContainer;
        protected SceneObject _animationContainer;
        protected CheckBox _shareCheckbox;
        protected TextSceneObject _line3Txt;
        protected TextSceneObject _coinsTxt;
        protected Button _collectBtn;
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


        public LevelUpPopup(SceneObject rootSceneObject, UIFactory uiFactory, IDynamicConfig dynamicConfig) : base(rootSceneObject)
        {
            // Stores a boolean config flag in a base-class member, where it governs the coins
            // indication.
            ShowGetCoinsIndication = dynamicConfig.Get<bool>("get_coins_indication:levelup");

            // Fade-out is a "fadeout" event posted to the popup root's own state machine; this
            // code does not animate anything directly.
            FadeOutAction = () => _sceneObject.StateMachine.PostEvent(new ParamEvent<FastString>("fadeout"));

            DisableButtons = () => _collectBtn.IsTouchable = false;

            // The share checkbox alone picks the result: Down gives CollectWithShare, and anything
            // else gives CollectWithoutShare.
            CloseWithResult = () => DoClose(_shareCheckbox.Down ? LevelUpResult.CollectWithShare : LevelUpResult.CollectWithoutShare);

            FadeOutDuration = 3100;

            _btnName.Text = AppResources.Popups_btnName_Collect;

            // The handler awaits RunGetCoinsFlow, so each click starts one run of the base flow.
            _collectBtn.Clicked += async () => await RunGetCoinsFlow();

            // The coins widget comes from the DI factory and is parented under the particles
            // container, so it lives inside the popup's scene tree.
            var coins = uiFactory.CreateAndInitialize<LevelUpCoins>();

            _particlesContainer.AddChild(coins);
        }

        /// <summary>
        /// Numbers are comma-formatted; for example CoinsGift 1500000 gives "1,500,000" followed by
        /// the coins suffix. The social bonus text is not set here, because SetTrsPoints fills it.
        /// </summary>
        protected override void SetData(LevelUpPopupInfo info)
        {
            _coinsTxt.Text = info.CoinsGift.ToCommaSeparatedString() + AppResources.Popups_line_Coins;
            _levelUpNumberTxt.Text = info.Level.ToString();
            _maxBetValueTxt.Text = info.MaxBet.ToCommaSeparatedString();
            _specialBonusValueTxt.Text = info.SpecialBonus.ToCommaSeparatedString();
            // The mega bonus is prefixed with the "up to" resource text, because MaxMegaBonus is a
            // ceiling rather than a fixed amount.
            _megaBonusValueTxt.Text = AppResources.Popups_line_UpTo + info.MaxMegaBonus.ToCommaSeparatedString();
        }

        /// <summary>
        /// Switches the animation container's state machine to its four-icon layout.
        /// </summary>
        public void AnimationContainer_ShowFourIcons()
        {
            _animationContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowFourIcons"));
        }

        public void AnimationContainer_ShowThreeIcons()
        {
            _animationContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowThreeIcons"));
        }

        /// <summary>
        /// Lookups are ordered: the bonus texts are searched inside _animationContainer, shareTxt
        /// inside the checkbox and BtnName inside the button, so those parents must be found first.
        /// The base version runs last, after every field is set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _line1Txt = _sceneObject.FindById<TextSceneObject>(FastString.Make("Line1Txt"));
            _levelUpNumberTxt = _sceneObject.FindById<TextSceneObject>(FastString.Make("LevelUpNumberTxt"));
            _particlesContainer = _sceneObject.FindById<SceneObject>(FastString.Make("ParticlesContainer"));
            _animationContainer = _sceneObject.FindById<SceneObject>(FastString.Make("AnimationContainer"));
            _shareCheckbox = _sceneObject.FindById<CheckBox>(FastString.Make("ShareCheckbox"));
            _line3Txt = _sceneObject.FindById<TextSceneObject>(FastString.Make("Line3Txt"));
            _coinsTxt = _sceneObject.FindById<TextSceneObject>(FastString.Make("CoinsTxt"));
            _collectBtn = _sceneObject.FindById<Button>(FastString.Make("CollectBtn"));
            _socialBonusLabelTxt = _animationContainer.FindById<TextSceneObject>(FastString.Make("SocialBonusLabelTxt"));
            _socialBonusValueTxt = _animationContainer.FindById<TextSceneObject>(FastString.Make("SocialBonusValueTxt"));
            _megaBonusLevelTxt = _animationContainer.FindById<TextSceneObject>(FastString.Make("MegaBonusLevelTxt"));
            _megaBonusValueTxt = _animationContainer.FindById<TextSceneObject>(FastString.Make("MegaBonusValueTxt"));
            _specialBonusLabelTxt = _animationContainer.FindById<TextSceneObject>(FastString.Make("SpecialBonusLabelTxt"));
            _specialBonusValueTxt = _animationContainer.FindById<TextSceneObject>(FastString.Make("SpecialBonusValueTxt"));
            _maxBetLabelTxt = _animationContainer.FindById<TextSceneObject>(FastString.Make("MaxBetLabelTxt"));
            _maxBetValueTxt = _animationContainer.FindById<TextSceneObject>(FastString.Make("MaxBetValueTxt"));
            _shareTxt = _shareCheckbox.FindById<TextSceneObject>(FastString.Make("shareTxt"));
            _btnName = _collectBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));

            base.InitializeComponents();
        }

        /// <summary>
        /// A TRS icon is shown by choosing the four-icon layout.
        /// </summary>
        protected override void ShowTrsIcon()
        {
            AnimationContainer_ShowFourIcons();
        }

        protected override void SetTrsPoints(double trsPoints)
        {
            // TRS points go into the social bonus value text, using the same comma formatting as
            // SetData.
            _socialBonusValueTxt.Text = trsPoints.ToCommaSeparatedString();
        }
    }
}
