/*
 * Drives the animated three-box gift popup: the screen builds the box views, forwards their taps,
 * and plays one of three win sequences (normal, multiplier, joker) when the caller reports the
 * outcome through ShowWin. The caller fills the boxes first with SetBoxType, SetBoxAmount,
 * SetBoxMultiplier and SetTopText, then calls FadeIn, StopItem, ShowCracks and ShowWin, and ends
 * with FadeOutAction and CloseWithResult. Each sequence is an awaited chain of state machine
 * events and fixed GameTimer waits, so the order of steps is the order seen on screen. Shared
 * fields record the chosen box, win type and button choice. The balance animation uses these
 * later, and so do fade-out and the popup result.
 */
#region --- using ---

using System;
using System.Linq;
using System.Threading.Tasks;
using ContentSystem.Scenes;
using Core.Utils;
using Evtero;
using Evtero.Components;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Evtero.Content;
using Evtero.Events;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.CommonViews.BalanceAnimation;
using BRITEVEX.CommonViews.Contracts;
using Evtero.Ext;

#endregion

namespace BRITEVEX.Shared.MysteryGift
{
    using UIFactory = SYDENOR.Common.View.UIFactory;
    /// <summary>
    /// Popup view bound to a scene resource. Most public node fields are resolved by id in
    /// InitializeComponents. The public events report taps and animation cues to whoever drives the
    /// game, and the screen itself reports balance settings through IBalanceIndication.
    /// </summary>
    [SceneResource("MysteryGift/MiniGame/sceneMysteryGift@.object", ScreenConstructor.SharedCM, SceneVersion.V3)]
    public class MysteryGiftScreen : PopupV3<SharingPopupResult>, IBalanceIndication
    {
        /// <summary>
        /// Factory that builds the three box views in OnInitialize.
        /// </summary>
        private readonly UIFactory _uiFactory;

        /// <summary>
        /// Starts as an empty array, so loops over it do nothing before OnInitialize. Afterwards it
        /// always holds exactly three views, indexed 0 to 2, and SumAmount relies on that count.
        /// </summary>
        private MysteryGiftBoxView[] _mysteryGiftBoxViews = Array<MysteryGiftBoxView>.Empty;
        /// <summary>
        /// Index of the box that won, or -1 while ShowWin has not run. CloseWithResult only offers
        /// sharing once this is 0 or above.
        /// </summary>
        private int _selectedBox = -1;

        /// <summary>
        /// Length of the multiplier count-up, in the units GameTimer.Wait takes. The same value is
        /// handed to IncreaseAmountForMultiplier listeners and then awaited, so their count-up and
        /// the counting sound finish together.
        /// </summary>
        private const int MultiplierAmountIncreaseDuration = 2400;

        /// <summary>
        /// Set once the confetti particle's "show" state completes. FadeOutAction only fades the
        /// particle while this is still false.
        /// </summary>
        private bool _confettiFinished = false;
        private bool _bigWin = false;
        /// <summary>
        /// Win type saved by ShowWin. FadeOutAction reads it to choose between the joker result
        /// layout and the plain box layout.
        /// </summary>
        private MysteryGiftWinType _winType;
        /// <summary>
        /// True from ShowWin until ShowWinResult finishes. While it is true, OnBackButton skips the
        /// balance animation.
        /// </summary>
        private bool _gameAnimationInProcess;
        /// <summary>
        /// Which result button was pressed last: true for collect, false for close. It defaults to
        /// collect, so a back press with no button click counts as collect.
        /// </summary>
        private bool _isCollectResult = true;
        private MysteryGiftBoxView _selectedBoxView;

        /// <summary>
        /// Exists only after WithShareValueHolder is called, so every use goes through a null
        /// check.
        /// </summary>
        private CheckBoxStateDecorator _checkBoxStateDecorator;

        /// <summary>
        /// Runs the balance update animation. Its IsAnimEnabled setting starts false and is
        /// switched on at the end of ShowWinResult.
        /// </summary>
        public readonly BalanceIndicationAnimator BalanceIndicationAnimator;

        /// <summary>
        /// Scene nodes that receive the named state machine events posted by the wrappers further
        /// down.
        /// </summary>
        public ControlNode _background;
        public ControlNode _mysteryGift;
        public ControlNode _buttons;
        public ControlNode _topText;
        public ControlNode _promotion;
        public ControlNode _money;
        public ControlNode _confettiParticle;
        public RenderTargetNode _confettiRT;
        public RenderTargetNode _jokerConfettiRT;
        public RenderTargetNode _boxCracksRT;
        public ControlNode _timerResultScreen;
        public ControlNode _timer;
        /// <summary>
        /// Sound nodes. Each is driven only through string events such as "play", "off" or "start",
        /// so the names must match the scene's states.
        /// </summary>
        public ControlNode _sound_money;
        public ControlNode _sound_bg;
        public ControlNode _sound_click;
        public ControlNode _sound_congratulations;
        public ControlNode _sound_multiplier_counting;
        public ControlNode _sound_collect_btn;
        public ControlNode _sound_crack;
        public ControlNode _sound_boom;
        public ControlNode _sound_single_win;
        public ControlNode _sound_lucy_laugh;
        public ControlNode _sound_unselected_box_explosion;
        public ControlNode _sound_joker_win_after_lucy_popup;
        public ControlNode _sound_anticipation;
        public ControlNode _sound_joker_final_win;
        public ControlNode _sound_multiplier_stamp;
        public ControlNode _sound_multiplier_increase_win;
        public ControlNode _sound_joker_win_after_lucy_multiplier;
        public ControlNode _sound_normal_win;
        public ControlNode _sound_multiplier_win;
        public ControlNode _sound_joker_win;
        public ControlNode _sound_joker_with_multiplier;
        public ContainerNode _boxesHolder;
        public BitmapTextNode _txtCoins;
        public BitmapTextNode _valueResult;
        public TextureNode _resultConfetti;
        public ButtonNode _collectBtnContainer;
        public ButtonNode _closeBtnContainer;
        public ContainerNode _ckxContainer;
        public ControlNode _topTextContainer;
        public MultilineBitmapTextNode _promotionTxt;
        public BitmapTextNode _titleTxtPromotion;
        public ControlNode _stars;
        public ControlNode _confetti;
        public ControlNode _cracks;
        public BitmapTextNode _btnName;
        public CheckBoxNode _ckx_share;
        public BitmapTextNode _txtBox;
        public BitmapTextNode _txtPick;
        public BitmapTextNode _titleTxt;
        public BitmapTextNode _titleTxtMask;

        /// <summary>
        /// Raised with the index of a tapped box. Each box view's click event subscribes this
        /// delegate in OnInitialize.
        /// </summary>
        public event Action<int> BoxTapped = a => { };
        /// <summary>
        /// Raised with the box index and MultiplierAmountIncreaseDuration, so a listener can count
        /// that box's amount up over the same time the screen waits.
        /// </summary>
        public event Action<int, int> IncreaseAmountForMultiplier = (a, b) => { };
        /// <summary>
        /// Raised in the non-joker ending of ShowWinResult so the driver can dim the boxes that did
        /// not win, for example through ShowDim.
        /// </summary>
        public event Action ShowDimBoxes = () => { };
        /// <summary>
        /// Raised on every back press and on both result buttons, before the balance animation
        /// starts.
        /// </summary>
        public event Action ResultButtonsClicked = () => { };

        /// <summary>
        /// Both result buttons go through OnResultButtonsClicked. The only difference is the flag
        /// that CloseWithResult later turns into the popup result.
        /// </summary>
        public MysteryGiftScreen(ContainerNode rootNode, BalanceIndicationSettings balanceIndicationSettings, IHierarchicContentManager contentManager, UIFactory uiFactory) : base(rootNode, contentManager)
        {
            _uiFactory = uiFactory;
            // These subscriptions need _collectBtnContainer and _closeBtnContainer to be resolved
            // already when this body runs.
            _collectBtnContainer.Clicked += () => OnResultButtonsClicked(true);
            _closeBtnContainer.Clicked += () => OnResultButtonsClicked(false);

            // The screen passes itself as the IBalanceIndication source, and
            // GetBalanceIndicationConfiguration below supplies the timings.
            BalanceIndicationAnimator = new BalanceIndicationAnimator(balanceIndicationSettings, BalanceIndicationScreen.MysteryGift, this, this, true, 0.8f);
        }

        /// <summary>
        /// Builds the three box views, gives them their index and start angle, and puts them under
        /// the boxes holder.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Boxes 0 and 1 get start angles of 5π/4 and 3π/4 radians, and box 2 keeps its
            // default. The index set here is what StopItem, the Set methods and the events use to
            // address a box.
            _mysteryGiftBoxViews = new[]
            {
                _uiFactory.Create<MysteryGiftBoxView, MultiSceneResourceAttribute>(true, 0).WithIndex(0).WithStartPosition(Math.PI * 5 / 4),
                _uiFactory.Create<MysteryGiftBoxView, MultiSceneResourceAttribute>(true, 1).WithIndex(1).WithStartPosition(Math.PI * 3 / 4),
                _uiFactory.Create<MysteryGiftBoxView, MultiSceneResourceAttribute>(true, 2).WithIndex(2)
            };
            foreach (var box in _mysteryGiftBoxViews)
            {
                // Subtracts the holder's X so that, once the box is a child of the holder, it
                // keeps its on-screen X. For example, a box at X 300 with the holder at X 100 gets
                // X 200. Y is left unchanged.
                box.TransformModel.Position = new Evtero.Vector2D(box.TransformModel.Position.X - _boxesHolder.TransformModel.Position.X, box.TransformModel.Position.Y);
                // Forwards the box's click straight to BoxTapped, and Dispose later removes the
                // same handler.
                box.OnBoxClicked += BoxTapped;
                _boxesHolder.AddChild(box);
            }
        }

        /// <summary>
        /// Reports the choice first, then plays the balance animation only when no win sequence is
        /// running. A back press during a sequence therefore still raises ResultButtonsClicked.
        /// </summary>
        protected override async void OnBackButton()
        {
            ResultButtonsClicked();
            if (!_gameAnimationInProcess)
            {
                await BalanceIndicationAnimator.ShowAnim();
            }
        }

        /// <summary>
        /// Records which button was pressed before sharing the back-button path, so that
        /// CloseWithResult can read the choice later.
        /// </summary>
        private void OnResultButtonsClicked(bool isCollectResult)
        {
            _isCollectResult = isCollectResult;
            OnBackButton();
        }

        /// <summary>
        /// Returns every box to its default draw order. The win sequences call it between steps so
        /// that a box raised with SetMaxDrawOrder does not stay on top.
        /// </summary>
        private void ResetDrawOrders()
        {
            foreach (MysteryGiftBoxView box in _mysteryGiftBoxViews)
            {
                box.ResetDrawOrder();
            }
        }

        /// <summary>
        /// Moves the top text into its final static state and hides the masked title. Confetti and
        /// the congratulations sound play only for a big win.
        /// </summary>
        private void ShowCongratulations()
        {
            TopText_Static();
            TopTextContainer_TextTransition();
            _titleTxtMask.Visible = false;

            // The joker confetti render target is reset to "Default" before "ShowConfetti", so the
            // effect restarts on every call. Its texture is shown through _resultConfetti.
            if (_bigWin)
            {
                _jokerConfettiRT.GetFirstChild<ControlNode>().PostStateMachineEvent("Default");
                Sound_congratulations_Play();
                ShowConfettiParticle();
                _resultConfetti.TextureRenderer.Texture = _jokerConfettiRT.Renderer.TargetTexture;
                _jokerConfettiRT.GetFirstChild<ControlNode>().PostStateMachineEvent("ShowConfetti");
            }
        }

        /// <summary>
        /// Waits for the box layout to appear, then shows each box and fades in the "pick" text
        /// before it starts jumping.
        /// </summary>
        private async Task ShowMysteryGiftBoxes()
        {
            await _mysteryGift.PostStateMachineEventAsync("ShowMysteryGiftBoxes");
            foreach (MysteryGiftBoxView box in _mysteryGiftBoxViews)
            {
                // Each box is initialised before its item is shown, in the same pass.
                box.InitBox();
                box.Item_Show();
            }
            await _topTextContainer.PostStateMachineEventAsync("TextFadeIn");
            TopTextContainer_TextJump();
        }

        /// <summary>
        /// Optional builder step. It ties the share check box to a stored setting, and OnShow
        /// refreshes the box from it.
        /// </summary>
        public MysteryGiftScreen WithShareValueHolder(SettingProperty<bool> shareValueHolder)
        {
            _checkBoxStateDecorator = new CheckBoxStateDecorator(shareValueHolder, _ckx_share);
            return this;
        }

        /// <summary>
        /// Brings the share check box up to date with the stored setting each time the popup is
        /// shown. It does nothing if no setting was attached.
        /// </summary>
        public override void OnShow()
        {
            _checkBoxStateDecorator?.UpdateCheckBoxState();
        }

        /// <summary>
        /// Stops every box, passing true only to the box whose index matches, and turns off clicks
        /// on all of them so that no second pick is possible. An index outside 0 to 2 stops all
        /// three boxes with false.
        /// </summary>
        public void StopItem(int box)
        {
            if (_mysteryGiftBoxViews == null)
            {
                return;
            }

            for (int a = 0; a < _mysteryGiftBoxViews.Length; a++)
            {
                _mysteryGiftBoxViews[a].Stop(box == a);
                _mysteryGiftBoxViews[a].Clickable = false;
            }
        }

        /// <summary>
        /// Opening sequence: top text reset, background music, background fade and then the boxes.
        /// It is async void, so the caller does not wait for it to finish.
        /// </summary>
        public async void FadeIn()
        {
            TopTextContainer_Default();
            Sound_bg_Play();
            Background_ShowBackgroundFadeIn();
            await ShowMysteryGiftBoxes();
        }

        /// <summary>
        /// The text is used as a composite format string with the value as argument 0. For example,
        /// "Extra {0}%" with 25 becomes "Extra 25%".
        /// </summary>
        public void SetPromotion(double value, string text)
        {
            _promotionTxt.TextBlockRenderer.Text = string.Format(text, value);
            Promotion_ShowPromotion();
        }

        /// <summary>
        /// Starts the crack stage on the chosen box: the top text fades out fast, the crack sound
        /// replaces the background music, and the box shakes and draws its cracks into the shared
        /// render target.
        /// </summary>
        public void ShowCracks(int box)
        {
            HideText();
            TopText_FadeOutFast();
            Sound_crack_Play();
            Sound_bg_Off();
            var boxView = _mysteryGiftBoxViews[box];
            boxView.ItemItem_Shake();
            boxView.ShowCracks(_boxCracksRT);
            Cracks_ShowCracks();
        }

        /// <summary>
        /// Waits for the fast fade-out to finish before putting the top text container back to
        /// default, so the reset is not visible.
        /// </summary>
        private async void HideText()
        {
            await _topText.PostStateMachineEventAsync("FadeOutFast");
            TopTextContainer_Default();
        }

        /// <summary>
        /// The Set methods below only forward to the box at that index. An index outside 0 to 2
        /// throws.
        /// </summary>
        public void SetBoxAmount(int box, double amount)
        {
            _mysteryGiftBoxViews[box].SetBoxAmount(amount);
        }

        /// <summary>
        /// Shows the total with comma grouping, for example 1234567 as "1,234,567".
        /// </summary>
        public void SetTotalWin(double totalWin)
        {
            _valueResult.TextLineRenderer.Text = totalWin.ToCommaSeparatedString();
        }

        /// <summary>
        /// The same string goes to the title and to its mask copy so both stay matched until
        /// ShowCongratulations hides the mask.
        /// </summary>
        public void SetTopText(double maxWin)
        {
            string text = maxWin.ToCommaSeparatedString();
            _titleTxt.TextLineRenderer.Text = text;
            _titleTxtMask.TextLineRenderer.Text = text;
        }

        public void SetBoxMultiplier(int box, int multiplier)
        {
            _mysteryGiftBoxViews[box].SetBoxMultiplier(multiplier);
        }

        /// <summary>
        /// Returns the box's own dim task so the caller can await it.
        /// </summary>
        public Task ShowDim(int box)
        {
            return _mysteryGiftBoxViews[box].ShowDim();
        }

        public void SetBoxType(int box, MysteryGiftBoxType type)
        {
            _mysteryGiftBoxViews[box].BoxType = type;
        }

        /// <summary>
        /// Saves the win state for FadeOutAction, CloseWithResult and OnBackButton, marks a
        /// sequence as running, then starts the sequence for the win type. Joker and
        /// JokerMultiplier share one sequence.
        /// </summary>
        public void ShowWin(int selectedBox, bool bigWin, MysteryGiftWinType winType)
        {
            _bigWin = bigWin;
            _selectedBox = selectedBox;
            _selectedBoxView = _mysteryGiftBoxViews[_selectedBox];
            _winType = winType;
            _gameAnimationInProcess = true;
            // The sequences are async void and are not awaited here, so ShowWin returns as soon as
            // the first step starts.
            switch (winType)
            {
                case MysteryGiftWinType.Normal:
                    ShowNormalWin();
                    break;

                case MysteryGiftWinType.Multiplier:
                    ShowMultiplierWin();
                    break;

                case MysteryGiftWinType.Joker:
                case MysteryGiftWinType.JokerMultiplier:
                    ShowJokerWin();
                    break;
            }
        }

        /// <summary>
        /// The box's explosion is started but not awaited. The fixed 1500 wait decides when the
        /// cloud appears over the box.
        /// </summary>
        private async Task ShowExplosion()
        {
            _selectedBoxView.ShowExplosion();
            await RunTimerResult();
            _selectedBoxView.CloudTrigger_ShowCloud();
        }

        /// <summary>
        /// Normal win: explosion, congratulations, the box's win reveal, then the shared result
        /// ending without the joker steps.
        /// </summary>
        private async void ShowNormalWin()
        {
            ResetDrawOrders();

            Sound_normal_win_Start();

            // Unlike the private ShowExplosion, this awaits the box's own explosion and shows no
            // cloud.
            await _selectedBoxView.ShowExplosion();
            // Called again because the explosion may have raised the chosen box's draw order.
            ResetDrawOrders();

            ShowCongratulations();

            await _selectedBoxView.ShowNormalWin();

            await ShowWinResult(false);
        }

        /// <summary>
        /// Multiplier win: explosion and cloud, the multiplier item, a 1500 pause, the stamp and
        /// count-up, a 625 pause, then congratulations and the result ending.
        /// </summary>
        private async void ShowMultiplierWin()
        {
            Sound_multiplier_win_Start();

            await ShowExplosion();

            _selectedBoxView.ItemItem_Multiplier();
            await RunTimerResult();
            await ShowMultiplierIconAnimation(_selectedBox);
            ResetDrawOrders();
            await RunTimer();

            ShowCongratulations();
            await _selectedBoxView.ShowYouWonMultiplier();
            await ShowWinResult(false);
        }

        /// <summary>
        /// Plays the stamp sound while the icon is drawn into the confetti render target. It then
        /// starts the counting sound, tells listeners to count up over 2400, shows stars, waits the
        /// same 2400 and stops the counting sound.
        /// </summary>
        private async Task ShowMultiplierIconAnimation(int box)
        {
            Sound_multiplier_stamp_Play();
            await _mysteryGiftBoxViews[box].ShowMultiplierIcon(_confettiRT);
            Sound_multiplier_counting_Play();
            // Raised before the wait, so the listener's count-up runs alongside the stars and the
            // counting sound.
            IncreaseAmountForMultiplier(box, MultiplierAmountIncreaseDuration);
            ShowStars();
            await GameTimer.Wait(MultiplierAmountIncreaseDuration, FramePulse);
            Sound_multiplier_counting_Off();
        }

        /// <summary>
        /// Short pause of 625, used between most sequence steps.
        /// </summary>
        private Task RunTimer()
        {
            return GameTimer.Wait(625, FramePulse);
        }

        /// <summary>
        /// Pause of 1500, used after explosions and before the multiplier stamp.
        /// </summary>
        private Task RunTimerResult()
        {
            return GameTimer.Wait(1500, FramePulse);
        }

        /// <summary>
        /// Pause of 833 that lets the joker result layout settle before the boxes return to
        /// default.
        /// </summary>
        private Task RunTimerMysteryResult()
        {
            return GameTimer.Wait(833, FramePulse);
        }

        /// <summary>
        /// Joker win: the soundtrack depends on whether any box holds a multiplier. The sequence
        /// explodes the chosen box, shows its amount and joker icon, then opens the other boxes one
        /// after another. It runs the multiplier stamp on the first multiplier box, if any, before
        /// the joker result ending.
        /// </summary>
        private async void ShowJokerWin()
        {
            // Checks every box's type, not only the chosen one, so a multiplier in an unpicked box
            // still changes the sound and adds the stamp step.
            bool hasMultiplier = _mysteryGiftBoxViews.Any(b => b.BoxType == MysteryGiftBoxType.Multiplier);
            if (hasMultiplier)
            {
                Sound_joker_with_multiplier_Start();
            }
            else
            {
                Sound_joker_win_Start();
            }

            await ShowExplosion();

            await _selectedBoxView.ShowJokerAmount();

            await _selectedBoxView.ShowJokerIcon(_jokerConfettiRT);
            await JokerBoxesExplosing();

            if (hasMultiplier)
            {
                // hasMultiplier guarantees a match, so this is not null. If several boxes are
                // multipliers, only the first in index order is animated.
                MysteryGiftBoxView multiplierBox = _mysteryGiftBoxViews.FirstOrDefault(b => b.BoxType == MysteryGiftBoxType.Multiplier);

                await RunTimerResult();
                await ShowMultiplierIconAnimation(multiplierBox.Index);
                // Hides the stamped icon once the count-up is done, before the joker icon is
                // hidden.
                _mysteryGiftBoxViews[multiplierBox.Index].MultiplierIconTrigger_HideMultiplierIcon();
            }

            await _selectedBoxView.HideJokerIcon();

            await ShowWinResult(true);
        }

        /// <summary>
        /// Common ending for all win types. The joker path sums the box amounts, plays
        /// congratulations and shows the result layout. The other paths ask the driver to dim the
        /// boxes. Both then fade in the buttons, enable the balance animation and clear the running
        /// flag.
        /// </summary>
        private async Task ShowWinResult(bool joker)
        {
            ResetDrawOrders();
            await RunTimer();

            // All three boxes show their sum animation together, and congratulations waits until
            // every one of them has finished.
            if (joker)
            {
                await SumAmount();

                ShowCongratulations();
                Sound_joker_final_win_Play();
            }

            // Switches to the result layout, waits 833, then puts each box item back to default
            // for that layout.
            if (joker)
            {
                MysteryGift_MysteryGiftResult();
                await RunTimerMysteryResult();
                foreach (MysteryGiftBoxView box in _mysteryGiftBoxViews)
                {
                    box.Item_Default();
                }
            }
            else
            {
                // The dimming is left to ShowDimBoxes listeners, and the fixed 625 wait gives them
                // time to run.
                ShowDimBoxes();
                await RunTimer();
            }

            // After this, OnBackButton plays the balance animation, and because IsAnimEnabled is
            // now true that animation is active.
            Buttons_ShowButtonsFadeIn();
            BalanceIndicationAnimator.Configuration.IsAnimEnabled = true;
            _gameAnimationInProcess = false;
        }

        /// <summary>
        /// Not awaited by ShowCongratulations. The flag is set only when the "show" state
        /// completes, so FadeOutAction can tell whether the particle is still playing.
        /// </summary>
        private async void ShowConfettiParticle()
        {
            await _confettiParticle.PostStateMachineEventAsync("show");
            _confettiFinished = true;
        }

        /// <summary>
        /// Sends "show" straight to the state machine of the first child of the confetti render
        /// target.
        /// </summary>
        private void ShowStars()
        {
            _confettiRT.GetFirstChild<ControlNode>().StateMachine.SendEvent(new ParamEvent<string>("show"));
        }

        /// <summary>
        /// Uses fixed indices 0 to 2, which matches the three boxes built in OnInitialize.
        /// </summary>
        private Task SumAmount()
        {
            return Task.WhenAll(_mysteryGiftBoxViews[0].ShowSumAmount(), _mysteryGiftBoxViews[1].ShowSumAmount(), _mysteryGiftBoxViews[2].ShowSumAmount());
        }

        /// <summary>
        /// Waits 625, then restarts the explosion sound by turning it off before playing it, so
        /// every opened box gets its own sound even when the previous one has not ended.
        /// </summary>
        private async Task RunExplosionSound()
        {
            await RunTimer();
            Sound_unselected_box_explosion_Off();
            Sound_unselected_box_explosion_Play();
        }

        /// <summary>
        /// Opens each unopened box in turn. Each box is raised to the top draw order and shows its
        /// amount. After a 625 pause with an explosion sound, a cloud covers that box while the
        /// next one opens. For example, with two unopened boxes A and B: A shows its amount; after
        /// the pause, A gets its cloud and B shows its amount; after another pause, B gets its
        /// cloud, and a final 625 wait follows.
        /// </summary>
        private async Task JokerBoxesExplosing()
        {
            ResetDrawOrders();

            // Snapshot taken before any box is opened in the loop, so boxes that open during the
            // loop stay in the list.
            MysteryGiftBoxView[] boxesToOpen = _mysteryGiftBoxViews.Where(b => !b.Opened).ToArray();
            for (var i = 0; i < boxesToOpen.Length; i++)
            {
                // The cloud for the previous box waits until the next iteration, so every box
                // shows its amount for one full pause before it is covered.
                if (i != 0)
                {
                    await RunExplosionSound();
                    boxesToOpen[i - 1].CloudTrigger_ShowCloud();
                }

                ResetDrawOrders();
                MysteryGiftBoxView box = boxesToOpen[i];
                // Draw orders are reset first, so only the box being opened sits above the others.
                box.SetMaxDrawOrder();
                box.ItemItem_Amount();
            }

            // Closes the last box, which the loop never covers because there is no iteration after
            // it.
            await RunExplosionSound();
            boxesToOpen[boxesToOpen.Length - 1].CloudTrigger_ShowCloud();
            await RunTimer();
        }

        /// <summary>
        /// Managed cleanup runs only when disposing. It releases the animator and the optional
        /// check box decorator and removes the forwarded click handlers before the base dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                BalanceIndicationAnimator.Dispose();
                // Null-tolerant because the decorator exists only after WithShareValueHolder.
                _checkBoxStateDecorator.DisposeIfNotNull();
                foreach (MysteryGiftBoxView box in _mysteryGiftBoxViews)
                {
                    box.OnBoxClicked -= BoxTapped;
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Closing transition. The background, top text and buttons always fade. Joker wins fade
        /// the result layout and any big-win effects. Other wins fade the box layout and move the
        /// boxes back to their saved positions.
        /// </summary>
        public void FadeOutAction()
        {
            Background_ShowBackgroundFadeOut();
            TopText_FadeOut();
            Buttons_ShowButtonsFadeOut();

            // Matches the same pair of types that ShowWin sends to the joker sequence.
            if (_winType == MysteryGiftWinType.Joker || _winType == MysteryGiftWinType.JokerMultiplier)
            {
                MysteryGift_MysteryGiftResultFadeOut();
                if (_bigWin)
                {
                    // The particle fade is skipped when its "show" state has already completed,
                    // while the congratulations sound is always turned off for a big win.
                    if (!_confettiFinished)
                    {
                        ConfettiParticle_FadeOut();
                    }

                    Sound_congratulations_Off();
                }
            }
            else
            {
                MysteryGift_ShowMysteryGiftFadeOut();
                foreach (MysteryGiftBoxView box in _mysteryGiftBoxViews)
                {
                    // Moves each box back to its last saved position for the next showing of the
                    // box layout.
                    box.SetToLastSavedPosition();
                }
            }
        }

        public void MoneyAnim()
        {
            Money_On();
        }

        public void PlayCoinsSound()
        {
            Sound_money_On();
        }

        /// <summary>
        /// Disables the share check box and both result buttons in one chained assignment.
        /// </summary>
        public void DisableButtons()
        {
            _ckx_share.Disabled = _collectBtnContainer.Disabled = _closeBtnContainer.Disabled = true;
        }

        /// <summary>
        /// Maps the choice to the popup result. A close press gives Close. A collect press gives
        /// CloseAndShare only when sharing is checked and a box was won, and Other in every
        /// remaining case. For example, collect with sharing checked but ShowWin never called gives
        /// Other, because _selectedBox is still -1.
        /// </summary>
        public void CloseWithResult()
        {
            SharingPopupResult result = SharingPopupResult.Close;
            if (_isCollectResult)
            {
                // _selectedBox stays -1 until ShowWin runs, so sharing needs a played game.
                if (_ckx_share.Checked && _selectedBox >= 0)
                {
                    result = SharingPopupResult.CloseAndShare;
                }
                else
                {
                    result = SharingPopupResult.Other;
                }
            }

            DoClose(result);
        }

        /// <summary>
        /// Builds a new configuration on each call. The timings are fixed, and the animation starts
        /// disabled until ShowWinResult turns it on for the animator.
        /// </summary>
        public BalanceIndicationConfiguration GetBalanceIndicationConfiguration()
        {
            return new BalanceIndicationConfiguration
            {
                AnimCommonDuration = 4200,
                BalanceAnimDuration = 0,
                FadeOutDuration = 3250,
                StartBalanceUpdateTime = 3000,
                IsAnimEnabled = false,
            };
        }

        #region StateMachineEvents

        /// <summary>
        /// Each wrapper below posts one named event to one scene node without waiting. The string
        /// must match a state in that node's state machine, or the node will not change.
        /// </summary>
        public void Background_ShowBackgroundFadeIn()
        {
            _background.PostStateMachineEvent("ShowBackgroundFadeIn");
        }

        public void Background_ShowBackgroundFadeOut()
        {
            _background.PostStateMachineEvent("ShowBackgroundFadeOut");
        }

        /// <summary>
        /// Fire-and-forget form of the event that ShowMysteryGiftBoxes posts and awaits.
        /// </summary>
        public void MysteryGift_ShowMysteryGiftBoxes()
        {
            _mysteryGift.PostStateMachineEvent("ShowMysteryGiftBoxes");
        }

        public void MysteryGift_ShowMysteryGiftFadeOut()
        {
            _mysteryGift.PostStateMachineEvent("ShowMysteryGiftFadeOut");
        }

        public void MysteryGift_MysteryGiftResult()
        {
            _mysteryGift.PostStateMachineEvent("MysteryGiftResult");
        }

        public void MysteryGift_MysteryGiftResultFadeOut()
        {
            _mysteryGift.PostStateMachineEvent("MysteryGiftResultFadeOut");
        }

        public void Buttons_Default()
        {
            _buttons.PostStateMachineEvent("default");
        }

        public void Buttons_ShowButtonsFadeIn()
        {
            _buttons.PostStateMachineEvent("ShowButtonsFadeIn");
        }

        public void Buttons_ShowButtonsFadeOut()
        {
            _buttons.PostStateMachineEvent("ShowButtonsFadeOut");
        }

        /// <summary>
        /// These "up" events go to the buttons and the check box themselves, not to the buttons
        /// container.
        /// </summary>
        public void CollectBtnContainer_Up()
        {
            _collectBtnContainer.PostStateMachineEvent("up");
        }

        public void CloseBtnContainer_Up()
        {
            _closeBtnContainer.PostStateMachineEvent("up");
        }

        public void Ckx_share_Up()
        {
            _ckx_share.PostStateMachineEvent("up");
        }

        public void TopText_Static()
        {
            _topText.PostStateMachineEvent("static");
        }

        public void TopText_FadeOut()
        {
            _topText.PostStateMachineEvent("FadeOut");
        }

        public void TopText_FadeOutFast()
        {
            _topText.PostStateMachineEvent("FadeOutFast");
        }

        public void TopTextContainer_Default()
        {
            _topTextContainer.PostStateMachineEvent("Default");
        }

        public void TopTextContainer_TextFadeIn()
        {
            _topTextContainer.PostStateMachineEvent("TextFadeIn");
        }

        public void TopTextContainer_TextJump()
        {
            _topTextContainer.PostStateMachineEvent("TextJump");
        }

        public void TopTextContainer_TextTransition()
        {
            _topTextContainer.PostStateMachineEvent("TextTransition");
        }

        public void Promotion_Default()
        {
            _promotion.PostStateMachineEvent("Default");
        }

        public void Promotion_ShowPromotion()
        {
            _promotion.PostStateMachineEvent("ShowPromotion");
        }

        public void Promotion_HidePromotion()
        {
            _promotion.PostStateMachineEvent("HidePromotion");
        }

        public void Promotion_PromotionFadeOut()
        {
            _promotion.PostStateMachineEvent("PromotionFadeOut");
        }

        public void Money_Off()
        {
            _money.PostStateMachineEvent("off");
        }

        public void Money_On()
        {
            _money.PostStateMachineEvent("on");
        }

        /// <summary>
        /// The confetti particle can be reset, shown or faded. Only ShowConfettiParticle waits for
        /// "show" to complete and sets the finished flag.
        /// </summary>
        public void ConfettiParticle_Default()
        {
            _confettiParticle.PostStateMachineEvent("Default");
        }

        /// <summary>
        /// Posts "show" without awaiting it, so unlike ShowConfettiParticle it never sets
        /// _confettiFinished.
        /// </summary>
        public void ConfettiParticle_Show()
        {
            _confettiParticle.PostStateMachineEvent("show");
        }

        public void ConfettiParticle_FadeOut()
        {
            _confettiParticle.PostStateMachineEvent("FadeOut");
        }

        public void Stars_Default()
        {
            _stars.PostStateMachineEvent("default");
        }

        public void Stars_Show()
        {
            _stars.PostStateMachineEvent("show");
        }

        public void Confetti_Default()
        {
            _confetti.PostStateMachineEvent("Default");
        }

        public void Confetti_ShowConfetti()
        {
            _confetti.PostStateMachineEvent("ShowConfetti");
        }

        public void Cracks_Default()
        {
            _cracks.PostStateMachineEvent("default");
        }

        public void Cracks_ShowCracks()
        {
            _cracks.PostStateMachineEvent("ShowCracks");
        }

        public void TimerResultScreen_Default()
        {
            _timerResultScreen.PostStateMachineEvent("default");
        }

        public void TimerResultScreen_Start()
        {
            _timerResultScreen.PostStateMachineEvent("start");
        }

        public void Timer_Default()
        {
            _timer.PostStateMachineEvent("default");
        }

        public void Timer_Start()
        {
            _timer.PostStateMachineEvent("start");
        }

        /// <summary>
        /// Sound wrappers. Most offer "off" and "play", some offer extra cue events, and the win
        /// tracks use "start" to begin a scripted soundtrack.
        /// </summary>
        public void Sound_money_Off()
        {
            _sound_money.PostStateMachineEvent("off");
        }

        public void Sound_money_On()
        {
            _sound_money.PostStateMachineEvent("on");
        }

        public void Sound_bg_Off()
        {
            _sound_bg.PostStateMachineEvent("off");
        }

        public void Sound_bg_Play()
        {
            _sound_bg.PostStateMachineEvent("play");
        }

        public void Sound_click_Off()
        {
            _sound_click.PostStateMachineEvent("off");
        }

        public void Sound_click_Play()
        {
            _sound_click.PostStateMachineEvent("play");
        }

        public void Sound_congratulations_Off()
        {
            _sound_congratulations.PostStateMachineEvent("off");
        }

        public void Sound_congratulations_Play()
        {
            _sound_congratulations.PostStateMachineEvent("play");
        }

        public void Sound_congratulations_CongratulationsFadeOut()
        {
            _sound_congratulations.PostStateMachineEvent("congratulationsFadeOut");
        }

        public void Sound_multiplier_counting_Off()
        {
            _sound_multiplier_counting.PostStateMachineEvent("off");
        }

        public void Sound_multiplier_counting_Play()
        {
            _sound_multiplier_counting.PostStateMachineEvent("play");
        }

        public void Sound_collect_btn_Off()
        {
            _sound_collect_btn.PostStateMachineEvent("off");
        }

        public void Sound_collect_btn_Play()
        {
            _sound_collect_btn.PostStateMachineEvent("play");
        }

        public void Sound_crack_Off()
        {
            _sound_crack.PostStateMachineEvent("off");
        }

        public void Sound_crack_Play()
        {
            _sound_crack.PostStateMachineEvent("play");
        }

        public void Sound_boom_Off()
        {
            _sound_boom.PostStateMachineEvent("off");
        }

        public void Sound_boom_Play()
        {
            _sound_boom.PostStateMachineEvent("play");
        }

        public void Sound_single_win_Off()
        {
            _sound_single_win.PostStateMachineEvent("off");
        }

        public void Sound_single_win_Play()
        {
            _sound_single_win.PostStateMachineEvent("play");
        }

        public void Sound_lucy_laugh_Off()
        {
            _sound_lucy_laugh.PostStateMachineEvent("off");
        }

        public void Sound_lucy_laugh_Play()
        {
            _sound_lucy_laugh.PostStateMachineEvent("play");
        }

        public void Sound_unselected_box_explosion_Off()
        {
            _sound_unselected_box_explosion.PostStateMachineEvent("off");
        }

        public void Sound_unselected_box_explosion_Play()
        {
            _sound_unselected_box_explosion.PostStateMachineEvent("play");
        }

        public void Sound_joker_win_after_lucy_popup_Off()
        {
            _sound_joker_win_after_lucy_popup.PostStateMachineEvent("off");
        }

        public void Sound_joker_win_after_lucy_popup_Play()
        {
            _sound_joker_win_after_lucy_popup.PostStateMachineEvent("play");
        }

        public void Sound_anticipation_Off()
        {
            _sound_anticipation.PostStateMachineEvent("off");
        }

        public void Sound_anticipation_Play()
        {
            _sound_anticipation.PostStateMachineEvent("play");
        }

        public void Sound_joker_final_win_Off()
        {
            _sound_joker_final_win.PostStateMachineEvent("off");
        }

        public void Sound_joker_final_win_Play()
        {
            _sound_joker_final_win.PostStateMachineEvent("play");
        }

        public void Sound_joker_final_win_Sound()
        {
            _sound_joker_final_win.PostStateMachineEvent("sound");
        }

        public void Sound_multiplier_stamp_Off()
        {
            _sound_multiplier_stamp.PostStateMachineEvent("off");
        }

        public void Sound_multiplier_stamp_Play()
        {
            _sound_multiplier_stamp.PostStateMachineEvent("play");
        }

        public void Sound_multiplier_stamp_Stamp()
        {
            _sound_multiplier_stamp.PostStateMachineEvent("stamp");
        }

        public void Sound_multiplier_increase_win_Off()
        {
            _sound_multiplier_increase_win.PostStateMachineEvent("off");
        }

        public void Sound_multiplier_increase_win_Play()
        {
            _sound_multiplier_increase_win.PostStateMachineEvent("play");
        }

        public void Sound_joker_win_after_lucy_multiplier_Off()
        {
            _sound_joker_win_after_lucy_multiplier.PostStateMachineEvent("off");
        }

        public void Sound_joker_win_after_lucy_multiplier_Play()
        {
            _sound_joker_win_after_lucy_multiplier.PostStateMachineEvent("play");
        }

        /// <summary>
        /// The win soundtracks accept their cue names as separate events, and each win sequence
        /// posts only "start".
        /// </summary>
        public void Sound_normal_win_Default()
        {
            _sound_normal_win.PostStateMachineEvent("default");
        }

        public void Sound_normal_win_Start()
        {
            _sound_normal_win.PostStateMachineEvent("start");
        }

        public void Sound_normal_win_SoundBoom()
        {
            _sound_normal_win.PostStateMachineEvent("sound_boom");
        }

        public void Sound_normal_win_SingleWin()
        {
            _sound_normal_win.PostStateMachineEvent("single_win");
        }

        public void Sound_multiplier_win_Default()
        {
            _sound_multiplier_win.PostStateMachineEvent("default");
        }

        public void Sound_multiplier_win_Start()
        {
            _sound_multiplier_win.PostStateMachineEvent("start");
        }

        public void Sound_multiplier_win_SoundBoom()
        {
            _sound_multiplier_win.PostStateMachineEvent("sound_boom");
        }

        public void Sound_multiplier_win_IncreaseSound()
        {
            _sound_multiplier_win.PostStateMachineEvent("increase_sound");
        }

        public void Sound_joker_win_Default()
        {
            _sound_joker_win.PostStateMachineEvent("default");
        }

        public void Sound_joker_win_Start()
        {
            _sound_joker_win.PostStateMachineEvent("start");
        }

        public void Sound_joker_win_SoundBoom()
        {
            _sound_joker_win.PostStateMachineEvent("sound_boom");
        }

        public void Sound_joker_win_SoundLaugh()
        {
            _sound_joker_win.PostStateMachineEvent("sound_laugh");
        }

        public void Sound_joker_win_SoundJoker()
        {
            _sound_joker_win.PostStateMachineEvent("sound_joker");
        }

        public void Sound_joker_with_multiplier_Default()
        {
            _sound_joker_with_multiplier.PostStateMachineEvent("default");
        }

        public void Sound_joker_with_multiplier_Start()
        {
            _sound_joker_with_multiplier.PostStateMachineEvent("start");
        }

        public void Sound_joker_with_multiplier_SoundBoom()
        {
            _sound_joker_with_multiplier.PostStateMachineEvent("sound_boom");
        }

        public void Sound_joker_with_multiplier_SoundLaugh()
        {
            _sound_joker_with_multiplier.PostStateMachineEvent("sound_laugh");
        }

        public void Sound_joker_with_multiplier_WinSound()
        {
            _sound_joker_with_multiplier.PostStateMachineEvent("win_sound");
        }

        public void Sound_joker_with_multiplier_SoundAnticipation()
        {
            _sound_joker_with_multiplier.PostStateMachineEvent("sound_anticipation");
        }

        #endregion

        /// <summary>
        /// Resolves every scene node by id. Top-level nodes are searched on the whole scene object
        /// and child nodes inside their parent. Parents are therefore assigned before the children
        /// looked up under them, for example _topTextContainer before the title texts.
        /// </summary>
        protected override void InitializeComponents()
        {
            _background = _sceneObject.FindById<ControlNode>("background");
            _mysteryGift = _sceneObject.FindById<ControlNode>("MysteryGift");
            _buttons = _sceneObject.FindById<ControlNode>("buttons");
            _topText = _sceneObject.FindById<ControlNode>("TopText");
            _promotion = _sceneObject.FindById<ControlNode>("Promotion");
            _money = _sceneObject.FindById<ControlNode>("money");
            _confettiParticle = _sceneObject.FindById<ControlNode>("ConfettiParticle");
            _confettiRT = _sceneObject.FindById<RenderTargetNode>("ConfettiRT");
            _jokerConfettiRT = _sceneObject.FindById<RenderTargetNode>("JokerConfettiRT");
            _boxCracksRT = _sceneObject.FindById<RenderTargetNode>("BoxCracksRT");
            _timerResultScreen = _sceneObject.FindById<ControlNode>("TimerResultScreen");
            _timer = _sceneObject.FindById<ControlNode>("Timer");
            _sound_money = _sceneObject.FindById<ControlNode>("sound_money");
            _sound_bg = _sceneObject.FindById<ControlNode>("sound_bg");
            _sound_click = _sceneObject.FindById<ControlNode>("sound_click");
            _sound_congratulations = _sceneObject.FindById<ControlNode>("sound_congratulations");
            _sound_multiplier_counting = _sceneObject.FindById<ControlNode>("sound_multiplier_counting");
            _sound_collect_btn = _sceneObject.FindById<ControlNode>("sound_collect_btn");
            _sound_crack = _sceneObject.FindById<ControlNode>("sound_crack");
            _sound_boom = _sceneObject.FindById<ControlNode>("sound_boom");
            _sound_single_win = _sceneObject.FindById<ControlNode>("sound_single_win");
            _sound_lucy_laugh = _sceneObject.FindById<ControlNode>("sound_lucy_laugh");
            _sound_unselected_box_explosion = _sceneObject.FindById<ControlNode>("sound_unselected_box_explosion");
            _sound_joker_win_after_lucy_popup = _sceneObject.FindById<ControlNode>("sound_joker_win_after_lucy_popup");
            _sound_anticipation = _sceneObject.FindById<ControlNode>("sound_anticipation");
            _sound_joker_final_win = _sceneObject.FindById<ControlNode>("sound_joker_final_win");
            _sound_multiplier_stamp = _sceneObject.FindById<ControlNode>("sound_multiplier_stamp");
            _sound_multiplier_increase_win = _sceneObject.FindById<ControlNode>("sound_multiplier_increase_win");
            _sound_joker_win_after_lucy_multiplier = _sceneObject.FindById<ControlNode>("sound_joker_win_after_lucy_multiplier");
            _sound_normal_win = _sceneObject.FindById<ControlNode>("sound_normal_win");
            _sound_multiplier_win = _sceneObject.FindById<ControlNode>("sound_multiplier_win");
            _sound_joker_win = _sceneObject.FindById<ControlNode>("sound_joker_win");
            _sound_joker_with_multiplier = _sceneObject.FindById<ControlNode>("sound_joker_with_multiplier");

            // Box holder, coin and result texts and the result confetti texture are searched only
            // inside the gift layout node.
            _boxesHolder = _mysteryGift.FindById<ContainerNode>("BoxesHolder");
            _txtCoins = _mysteryGift.FindById<BitmapTextNode>("txtCoins");
            _valueResult = _mysteryGift.FindById<BitmapTextNode>("ValueResult");
            _resultConfetti = _mysteryGift.FindById<TextureNode>("ResultConfetti");

            _collectBtnContainer = _buttons.FindById<ButtonNode>("CollectBtnContainer");
            _closeBtnContainer = _buttons.FindById<ButtonNode>("CloseBtnContainer");
            _ckxContainer = _buttons.FindById<ContainerNode>("CkxContainer");

            _topTextContainer = _topText.FindById<ControlNode>("TopTextContainer");

            _promotionTxt = _promotion.FindById<MultilineBitmapTextNode>("PromotionTxt");
            _titleTxtPromotion = _promotion.FindById<BitmapTextNode>("TitleTxtPromotion");

            _stars = _confettiRT.FindById<ControlNode>("Stars");

            _confetti = _jokerConfettiRT.FindById<ControlNode>("Confetti");

            _cracks = _boxCracksRT.FindById<ControlNode>("Cracks");

            _btnName = _collectBtnContainer.FindById<BitmapTextNode>("BtnName");

            _ckx_share = _ckxContainer.FindById<CheckBoxNode>("ckx_share");
            _txtBox = _ckxContainer.FindById<BitmapTextNode>("txtBox");

            _txtPick = _topTextContainer.FindById<BitmapTextNode>("txtPick");
            _titleTxt = _topTextContainer.FindById<BitmapTextNode>("TitleTxt");
            _titleTxtMask = _topTextContainer.FindById<BitmapTextNode>("TitleTxtMask");

            // Called after all fields are assigned, so the base step runs with the nodes already
            // in place.
            base.InitializeComponents();
        }

    }
}
