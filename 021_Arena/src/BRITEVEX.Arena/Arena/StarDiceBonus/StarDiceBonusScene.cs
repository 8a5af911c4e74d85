/*
 * Runs the star dice bonus popup. Init stores the rolled face, the joker flag and the multipliers
 * and fills the amount texts, and RollDice later uses those stored values. RollDice hooks the dice
 * intro state. When that state's enter action finishes, the face number selects one of six win
 * events through the _diceStates table. Collect clicks are raised with the share checkbox state,
 * which can be bound to a stored setting through WithShareValueHolder. Coin flight starts one
 * frame later through an event bus publish, and the named node state events at the bottom drive
 * the visual changes.
 */
using System;
using EventBus;
using Evtero;
using Evtero.Actions;
using Evtero.Content;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.AnimatedBitmap;
using Evtero.Scene.V3.Widgets;
using BRITEVEX.CoinsFlyAnimation.Api.Settings;
using BRITEVEX.CommonViews.BalanceAnimation;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using BRITEVEX.TextResources;

namespace BRITEVEX.Arena.Arena.StarDiceBonus
{
    [SceneResource("DiceBonus/scene@.object", ScreenConstructor.Popup)]
    public class StarDiceBonusScene : PopupV3<Unit>, IBalanceIndication
    {
        /// <summary>
        /// Holds six win actions in face order: slot 0 sends diceWin_1 and slot 5 sends diceWin_6.
        /// </summary>
        private readonly Action[] _diceStates;
        private readonly IEventBusPublisher _eventBusPublisher;
        /// <summary>
        /// The rolled face, 1 to 6, stored by Init and read after the dice intro finishes.
        /// </summary>
        private int _winIndex;
        /// <summary>
        /// Stored by Init together with _jokerMultiplier for RollDice, which uses them to set the
        /// gold look and the multiplier text.
        /// </summary>
        private bool _isJoker;
        private double _jokerMultiplier;

        public readonly BalanceIndicationAnimator BalanceIndicationAnimator;
        public event Action<bool> CollectClicked = _ => { };

        /// <summary>
        /// Null unless WithShareValueHolder was called, so every use of it is null-guarded.
        /// </summary>
        private CheckBoxStateDecorator _checkBoxStateDecorator;

        public ControlNode _diceAnimationContainer;
        public WidgetNode _backgroundTouchObject;
        public ControlNode _dice;
        public ContainerNode _coinIcon;
        public ControlNode _instructions;
        public ContainerNode _page;
        public ButtonNode _collectBtn;
        public BitmapTextNode _multiplierTxt;
        public CheckBoxNode _shareChbx;
        public ControlNode _diceResultBorder;
        public BitmapTextNode _winTxt;
        public BitmapTextNode _diceResultTxt;
        public ControlNode _specialBonusIndicationContainer;
        public ControlNode _promotion;
        public BitmapTextNode _specialBonusTxt;
        public BitmapTextNode _promotionMultiplierTxt;
        
        public StarDiceBonusScene(
            ContainerNode rootSceneObject,
            IHierarchicContentManager contentManager,
            BalanceIndicationSettings balanceIndicationSettings,
            IEventBusPublisher eventBusPublisher)
            : base(rootSceneObject, contentManager)
        {
            _eventBusPublisher = eventBusPublisher;

            _diceStates = new Action[]
            {
                Dice_DiceWin1,
                Dice_DiceWin2,
                Dice_DiceWin3,
                Dice_DiceWin4,
                Dice_DiceWin5,
                Dice_DiceWin6,
            };
            // Raises CollectClicked with whether the share box is checked at the moment of the
            // click. _collectBtn and _shareChbx must already be looked up by InitializeComponents
            // when this runs.
            _collectBtn.Clicked += () => CollectClicked(_shareChbx.Checked);

            // This scene fills both node arguments, and animateSecondCurrency is false.
            BalanceIndicationAnimator = new BalanceIndicationAnimator(
                balanceIndicationSettings,
                BalanceIndicationScreen.StarDice,
                this,
                this,
                animateSecondCurrency: false);
        }

        /// <summary>
        /// Optional fluent step that binds the share checkbox to the stored setting and returns
        /// this scene for chaining. If it is called after Init, the box is still synced on OnShow.
        /// </summary>
        public StarDiceBonusScene WithShareValueHolder(SettingProperty<bool> shareValueHolder)
        {
            _checkBoxStateDecorator = new CheckBoxStateDecorator(shareValueHolder, _shareChbx);
            return this;
        }

        /// <summary>
        /// Must run before RollDice, which reads the stored face, joker flag and joker multiplier.
        /// winMultiplier, baseAmount and totalAmount only fill texts. The share box is hidden when
        /// sharing is off, and the checkbox is synced to the setting when a decorator is set.
        /// </summary>
        public void Init(
            int winIndex,
            double winMultiplier,
            double jokerMultiplier,
            double baseAmount,
            double totalAmount,
            bool isJoker,
            bool isShareEnabled)
        {
            _winIndex = winIndex;
            _isJoker = isJoker;
            _jokerMultiplier = jokerMultiplier;

            _specialBonusTxt.TextLineRenderer.Text = baseAmount.ToCommaSeparatedStringWithFractional();
            _diceResultTxt.TextLineRenderer.Text = winMultiplier.ToCommaSeparatedStringWithFractional();
            _winTxt.TextLineRenderer.Text = string.Format(AppResources.StarDice_WinTxt, totalAmount.ToCommaSeparatedStringWithFractional());
            _shareChbx.Hidden = !isShareEnabled;

            _backgroundTouchObject.AcceptAllTouchEvent();
            
            _checkBoxStateDecorator?.UpdateCheckBoxState();
        }

        public override void OnShow()
        {
            _checkBoxStateDecorator?.UpdateCheckBoxState();
        }
        
        /// <summary>
        /// Shows the promotion and picks the text by multiplier size. Below 2 it shows a percentage
        /// gain, so 1.5 gives 1.5 * 100 - 100 = 50. From 2 up it shows the multiplier itself, so 3
        /// is formatted as 3.
        /// </summary>
        public void EnablePromotion(double multiplier)
        {
            Promotion_Show();
            if (multiplier < 2)
            {
                _promotionMultiplierTxt.TextLineRenderer.Text = string.Format(AppResources.StarDice_PercentMore, (multiplier * 100 - 100));
            }
            else
            {
                _promotionMultiplierTxt.TextLineRenderer.Text = string.Format(AppResources.StarDice_XToday, multiplier.ToCommaSeparatedStringWithFractional());
            }
        }

        /// <summary>
        /// Does not start the intro itself; it hooks the diceIntro state's enter action so the win
        /// face plays once that action is done. A joker roll also switches the instructions to
        /// winStar and the result border to gold. The multiplier text is written from
        /// _jokerMultiplier on every roll, joker or not, and upper-cased.
        /// </summary>
        public void RollDice()
        {
            _dice.StateMachine.FindStateById("diceIntro").EnterAction.Done += EnterActionDiceIntroOnDone;
            if (_isJoker)
            {
                Instructions_WinStar();
                DiceResultBorder_ShowGold();
            }

            _multiplierTxt.TextLineRenderer.Text = string.Format(AppResources.Boosters_DiceBonus_GetXOnThe, _jokerMultiplier.ToCommaSeparatedStringWithFractional()).ToUpper();
        }

        /// <summary>
        /// Maps the face to the table by subtracting one: winIndex 4 runs slot 3, Dice_DiceWin4,
        /// which sends diceWin_4. A value outside 1 to 6 throws IndexOutOfRangeException here.
        /// </summary>
        private void EnterActionDiceIntroOnDone()
        {
            _diceStates[_winIndex - 1]();
        }
        
        public void ShowSlotoClubIndication()
        {
            SpecialBonusIndicationContainer_BoostedSpecialBonus();
        }

        /// <summary>
        /// On explicit disposal the animator is always disposed, and the decorator only if
        /// WithShareValueHolder created it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                BalanceIndicationAnimator.Dispose();
                _checkBoxStateDecorator?.DisposeIfNotNull();
            }

            base.Dispose(disposing);
        }

        public void FadeOutAction()
        {
            DiceAnimationContainer_Fadeout();
        }

        /// <summary>
        /// Publishing is deferred to the next frame, and the coin flight settings are built from
        /// the coin icon node by DefaultFromNode.
        /// </summary>
        public void MoneyAnim()
        {
            this.Game.ExecuteOnNextFrame(() =>
            {
                _eventBusPublisher.Publish("BRITEVEX.Arena:Coins", "StartCoinsAnimation", CoinsFlyAnimationSettingsFactory.DefaultFromNode(_coinIcon));
            });
        }

        public void PlayCoinsSound()
        {
        }

        /// <summary>
        /// Disables the collect button and the share box together, so neither accepts input after
        /// this.
        /// </summary>
        public void DisableButtons()
        {
            _collectBtn.Disabled = true;
            _shareChbx.Disabled = true;
        }

        public void CloseWithResult()
        {
        }

        /// <summary>
        /// Returns a new default configuration on each call.
        /// </summary>
        public BalanceIndicationConfiguration GetBalanceIndicationConfiguration()
        {
            return new BalanceIndicationConfiguration();
        }



        #region Auto tansition functions

        /// <summary>
        /// Each method below sends one named event to a node's state machine. The six diceWin
        /// methods are reached through _diceStates, and the static variants are not in that table.
        /// </summary>
        public void DiceAnimationContainer_Default()
        {
            _diceAnimationContainer.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }
        public void DiceAnimationContainer_Fadeout()
        {
            _diceAnimationContainer.StateMachine.SendEvent(new ParamEvent<string>("fadeout"));
        }
        public void Dice_DiceIntro()
        {
            _dice.StateMachine.SendEvent(new ParamEvent<string>("diceIntro"));
        }
        public void Dice_DiceWin1()
        {
            _dice.StateMachine.SendEvent(new ParamEvent<string>("diceWin_1"));
        }
        public void Dice_DiceWin2()
        {
            _dice.StateMachine.SendEvent(new ParamEvent<string>("diceWin_2"));
        }
        public void Dice_DiceWin3()
        {
            _dice.StateMachine.SendEvent(new ParamEvent<string>("diceWin_3"));
        }
        public void Dice_DiceWin4()
        {
            _dice.StateMachine.SendEvent(new ParamEvent<string>("diceWin_4"));
        }
        public void Dice_DiceWin5()
        {
            _dice.StateMachine.SendEvent(new ParamEvent<string>("diceWin_5"));
        }
        public void Dice_DiceWin6()
        {
            _dice.StateMachine.SendEvent(new ParamEvent<string>("diceWin_6"));
        }
        public void Dice_DiceWin1Static()
        {
            _dice.StateMachine.SendEvent(new ParamEvent<string>("diceWin_1_static"));
        }
        public void Dice_DiceWin2Static()
        {
            _dice.StateMachine.SendEvent(new ParamEvent<string>("diceWin_2_static"));
        }
        public void Dice_DiceWin3Static()
        {
            _dice.StateMachine.SendEvent(new ParamEvent<string>("diceWin_3_static"));
        }
        public void Dice_DiceWin4Static()
        {
            _dice.StateMachine.SendEvent(new ParamEvent<string>("diceWin_4_static"));
        }
        public void Dice_DiceWin5Static()
        {
            _dice.StateMachine.SendEvent(new ParamEvent<string>("diceWin_5_static"));
        }
        public void Dice_DiceWin6Static()
        {
            _dice.StateMachine.SendEvent(new ParamEvent<string>("diceWin_6_static"));
        }
        public void Instructions_Default()
        {
            _instructions.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }
        public void Instructions_WinStar()
        {
            _instructions.StateMachine.SendEvent(new ParamEvent<string>("winStar"));
        }
        public void Instructions_WinStarStatic()
        {
            _instructions.StateMachine.SendEvent(new ParamEvent<string>("winStarStatic"));
        }
        public void ShareChbx_NoSoundHover()
        {
            _shareChbx.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
        }
        public void ShareChbx_YesSoundHover()
        {
            _shareChbx.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
        }
        public void ShareChbx_Up()
        {
            _shareChbx.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }
        public void DiceResultBorder_ShowGray()
        {
            _diceResultBorder.StateMachine.SendEvent(new ParamEvent<string>("showGray"));
        }
        public void DiceResultBorder_ShowGold()
        {
            _diceResultBorder.StateMachine.SendEvent(new ParamEvent<string>("showGold"));
        }
        public void SpecialBonusIndicationContainer_Default()
        {
            _specialBonusIndicationContainer.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }
        public void SpecialBonusIndicationContainer_BoostedSpecialBonus()
        {
            _specialBonusIndicationContainer.StateMachine.SendEvent(new ParamEvent<string>("BoostedSpecialBonus"));
        }
        public void Promotion_Hide()
        {
            _promotion.StateMachine.SendEvent(new ParamEvent<string>("hide"));
        }
        public void Promotion_Show()
        {
            _promotion.StateMachine.SendEvent(new ParamEvent<string>("show"));
        }
        public void CollectBtn_NoSoundHover()
        {
            _collectBtn.StateMachine.SendEvent(new ParamEvent<string>("noSoundHover"));
        }
        public void CollectBtn_YesSoundHover()
        {
            _collectBtn.StateMachine.SendEvent(new ParamEvent<string>("yesSoundHover"));
        }
        public void CollectBtn_Up()
        {
            _collectBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }
        #endregion

        /// <summary>
        /// Lookups run from the scene downward: the dice container first, then the instructions and
        /// page inside it, then the text nodes inside the special bonus container and the
        /// promotion. Each parent must be found before its children.
        /// </summary>
        protected override void InitializeComponents()
        {
            _diceAnimationContainer = _sceneObject.FindById<ControlNode>("diceAnimationContainer");
            _backgroundTouchObject = _diceAnimationContainer.FindById<WidgetNode>("backgroundTouchObject");
            _dice = _diceAnimationContainer.FindById<ControlNode>("dice");
            _coinIcon = _diceAnimationContainer.FindById<ContainerNode>("CoinIcon");
            _instructions = _diceAnimationContainer.FindById<ControlNode>("instructions");
            _page = _diceAnimationContainer.FindById<ContainerNode>("page");
            _collectBtn = _diceAnimationContainer.FindById<ButtonNode>("collectBtn");
            _multiplierTxt = _instructions.FindById<BitmapTextNode>("multiplierTxt");
            _shareChbx = _page.FindById<CheckBoxNode>("shareChbx");
            _diceResultBorder = _page.FindById<ControlNode>("diceResultBorder");
            _winTxt = _page.FindById<BitmapTextNode>("winTxt");
            _diceResultTxt = _page.FindById<BitmapTextNode>("diceResultTxt");
            _specialBonusIndicationContainer = _page.FindById<ControlNode>("SpecialBonusIndicationContainer");
            _promotion = _page.FindById<ControlNode>("promotion");
            _specialBonusTxt = _specialBonusIndicationContainer.FindById<BitmapTextNode>("specialBonusTxt");
            _promotionMultiplierTxt = _promotion.FindById<BitmapTextNode>("promotionMultiplierTxt");


            base.InitializeComponents();
        }
    }
}
