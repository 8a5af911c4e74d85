/*
 * Drives a store-bonus panel whose scene holds a normal and a promotion collect button. A Show
 * method fills the amount texts and moves the panel's state machine into the normal or promotion
 * look, and also records which button and fade-out event belong to that look.
 * StartCollectStoreBonusAnimation later replays exactly that pair: it opens the recorded button,
 * optionally starts coins, fades out and hides. Clicks on either button raise the same
 * CollectStoreBonusClicked event.
 */
using System;
using System.Threading.Tasks;
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.StoreBonus.View
{
    using TextResources = BRITEVEX.TextResources;
    [SceneResource("StoreBonus/sceneStoreBonus.object", ScreenConstructor.NodeAndContentManager, SceneVersion.V3)]
    public class StoreBonusButtonArea : UIControlV3, IPaymentPageStoreBonusArea
    {
        private AbstractNode _collectButton;
        private string _fadeOutEventName;

        /// <summary>
        /// Starts with an empty handler, so the buttons' click lambdas can invoke it with no null
        /// check even when nobody has subscribed.
        /// </summary>
        public event Action CollectStoreBonusClicked = () => { };
        public ControlNode _storeBonus;
        public BitmapTextNode _storeBonusAmount;
        public BitmapTextNode _storeBonusPromotionAmount;
        public BitmapTextNode _storeBonusText;
        public BitmapTextNode _storeBonusPromotionText;
        public ButtonNode _normalBtn;
        public ButtonNode _promotionBtn;

        /// <summary>
        /// The body reads _normalBtn and _promotionBtn, so InitializeComponents must have filled
        /// them before it runs. Until a Show method is called, the normal button and its fade-out
        /// are the defaults.
        /// </summary>
        public StoreBonusButtonArea(ContainerNode rootSceneObject, IHierarchicContentManager contentManager) : base(rootSceneObject, contentManager)
        {
            _collectButton = _normalBtn;
            _fadeOutEventName = "ShowStoreBonusNormalFadeOut";
            
            _normalBtn.Clicked += () => CollectStoreBonusClicked();
            _promotionBtn.Clicked += () => CollectStoreBonusClicked();
        }

        public void ShowStoreBonus(double amount)
        {
            // Setting these here keeps a later collect animation in step with the look just shown.
            // Without it, the previous promo button and fade-out would still be used.
            _collectButton = _normalBtn; 
            _fadeOutEventName = "ShowStoreBonusNormalFadeOut";
            _storeBonusAmount.TextLineRenderer.Text = string.Format(TextResources.AppResources.StoreBonus_BonusAmountText, amount.ToCommaSeparatedString());
            StoreBonus_ShowStoreBonusNormal();
        }
        
        public void ShowStoreBonusWithPromo(double amount, double multiplier)
        {
            // Only the multiplier goes into the promo text, formatted through the resource string.
            // The amount goes through the same comma-separated format used by ShowStoreBonus.
            _collectButton = _promotionBtn;
            _fadeOutEventName = "ShowStoreBonusPromotionFadeOut";
            _storeBonusPromotionText.TextLineRenderer.Text = string.Format(TextResources.AppResources.StoreBonus_BonusPromoAmountText, multiplier);
            _storeBonusPromotionAmount.TextLineRenderer.Text = string.Format(TextResources.AppResources.StoreBonus_BonusAmountText, amount.ToCommaSeparatedString());
            StoreBonus_ShowStoreBonusPromotion();
        }

        public void ShowCollectedState()
        {
            StoreBonus_HideStoreBonus();
        }

        /// <summary>
        /// The steps run in order. The recorded button's OpenButton transition is awaited first,
        /// then coins start without being awaited, then the matching fade-out is awaited, and last
        /// the panel is sent HideStoreBonus. A null coinsAnimation skips only the coins step.
        /// </summary>
        public async Task StartCollectStoreBonusAnimation(ICoinsAnimation coinsAnimation)
        {
            await _collectButton.PostStateMachineEventAsync("OpenButton");
            if (coinsAnimation != null)
            {
                coinsAnimation.PlayCoinsAnimation();
            }
            await _storeBonus.PostStateMachineEventAsync(_fadeOutEventName);
            StoreBonus_HideStoreBonus();
        }

        /// <summary>
        /// Returns whichever button the last Show call chose, or the normal button if neither Show
        /// method has run.
        /// </summary>
        public AbstractNode CollectButton => _collectButton;

        public void StoreBonus_HideStoreBonus() => _storeBonus.StateMachine.SendEvent(new ParamEvent<string>(
           @"HideStoreBonus"));

        public void StoreBonus_ShowStoreBonusNormal() => _storeBonus.StateMachine.SendEvent(new ParamEvent<string>(
           @"ShowStoreBonusNormal"));

        public void StoreBonus_ShowStoreBonusNormalFadeOut() => _storeBonus.StateMachine.SendEvent(new ParamEvent<string>(
           @"ShowStoreBonusNormalFadeOut"));

        public void StoreBonus_ShowStoreBonusPromotion() => _storeBonus.StateMachine.SendEvent(new ParamEvent<string>(
           @"ShowStoreBonusPromotion"));

        public void StoreBonus_ShowStoreBonusPromotionFadeOut() => _storeBonus.StateMachine.SendEvent(new ParamEvent<string>(
           @"ShowStoreBonusPromotionFadeOut"));
        public void NormalBtn_NoSoundHover() => _normalBtn.StateMachine.SendEvent(new ParamEvent<string>(
           @"noSoundHover"));

        public void NormalBtn_YesSoundHover() => _normalBtn.StateMachine.SendEvent(new ParamEvent<string>(
           @"yesSoundHover"));

        public void NormalBtn_Up() => _normalBtn.StateMachine.SendEvent(new ParamEvent<string>(
           @"up"));

        public void NormalBtn_OpenButton() => _normalBtn.StateMachine.SendEvent(new ParamEvent<string>(
           @"OpenButton"));

        public void PromotionBtn_NoSoundHover() => _promotionBtn.StateMachine.SendEvent(new ParamEvent<string>(
           @"noSoundHover"));

        public void PromotionBtn_YesSoundHover() => _promotionBtn.StateMachine.SendEvent(new ParamEvent<string>(
           @"yesSoundHover"));

        public void PromotionBtn_Up() => _promotionBtn.StateMachine.SendEvent(new ParamEvent<string>(
           @"up"));

        public void PromotionBtn_OpenButton() => _promotionBtn.StateMachine.SendEvent(new ParamEvent<string>(
           @"OpenButton"));

        /// <summary>
        /// Finds the panel node first because every other node is looked up beneath it, and only
        /// then calls the base initializer.
        /// </summary>
        protected override void InitializeComponents()
        {
            _storeBonus = _sceneObject.FindById<ControlNode>("StoreBonus");
            _storeBonusAmount = _storeBonus.FindById<BitmapTextNode>("StoreBonusAmount");
            _storeBonusPromotionAmount = _storeBonus.FindById<BitmapTextNode>("StoreBonusPromotionAmount");
            _storeBonusText = _storeBonus.FindById<BitmapTextNode>("StoreBonusText");
            _storeBonusPromotionText = _storeBonus.FindById<BitmapTextNode>("StoreBonusPromotionText");
            _normalBtn = _storeBonus.FindById<ButtonNode>("NormalBtn");
            _promotionBtn = _storeBonus.FindById<ButtonNode>("PromotionBtn");

            base.InitializeComponents();
        }

        public interface ICoinsAnimation
        {
            void PlayCoinsAnimation();
        }
    }
}
