/*
 * Runs a slot-machine popup that offers to multiply a coin purchase. SetValues fills the offer
 * texts, SetupSpin switches to the machine and arms three spin triggers (spin button, hand lever,
 * upward swipe), and Spin locks input, raises SpinClicked and starts the three reels. The reels
 * keep spinning until ConfigureSpin lands them, highlights the won multiplier and turns the main
 * button into Collect, or ShowInfoError stops them and turns it into SPIN AGAIN. _buttonState
 * decides what the main button does, and _isError carries an error from ShowInfoError into the
 * next Spin. SetupSpin must run before ConfigureSpin, because it stores the multipliers that
 * ConfigureSpin searches; Finish plays the closing animation and closes the popup after six
 * seconds.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using Evtero.Events;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Input;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Resources;
namespace BRITEVEX.Shared.LuckySpin.View
{
    /// <summary>
    /// The scene behind this resource supplies every id passed to FindById and every state event
    /// name posted below, such as "show", "spin", "icon3" or "loop". Renaming an object or state in
    /// the scene needs the matching string changed here.
    /// </summary>
    [SceneResource("LuckySpin/scene@.object", ScreenConstructor.StateMachineBased)]
    public class BuyLuckySpinPopup : Popup<Unit>
    {
        /// <summary>
        /// Reel layout shown from construction: three rows, one per reel, with five slot values
        /// each. Every value must be in 1..5, because SetReel uses value − 1 as an index into
        /// _itemsIndexes.
        /// </summary>
        private readonly int[][] _reelsConfigurationDefault = new[]
        {
            new[] { 1, 3, 2, 5, 4 },
            new[] { 2, 5, 3, 1, 4 },
            new[] { 4, 3, 5, 1, 4 }
        };

        /// <summary>
        /// Working layout for the landing result. It starts with the same values as the default,
        /// but ConfigureSpin overwrites slots 4, 0 and 1 of each row in place and never resets
        /// them, so slots 2 and 3 keep these initial values across spins.
        /// </summary>
        private readonly int[][] _reelsConfigurationWin = new[]
        {
            new[] { 1, 3, 2, 5, 4 },
            new[] { 2, 5, 3, 1, 4 },
            new[] { 4, 3, 5, 1, 4 }
        };

        /// <summary>
        /// Maps a position in the multipliers array to the numeric suffix of the scene ids:
        /// position 0 → MultiplierWhiteTxt4, MultiplierBlueTxt4 and MultiplierWhiteArea4; position
        /// 3 → suffix 1; position 5 → suffix 3. SetMultipliers uses it to write the labels and
        /// ConfigureSpin uses it to pick the highlight, so labels and highlight line up because
        /// both read this one table.
        /// </summary>
        private readonly int[] _multipliersOrder = new[]
        {
            4, 5, 6, 1, 2, 3
        };

        /// <summary>
        /// Maps a reel slot value 1..5 to the number in the "icon" event sent to a slot container.
        /// Value v uses _itemsIndexes[v − 1], so 1 → icon1, 2 → icon3, 3 → icon2, 4 → icon4 and 5 →
        /// icon0.
        /// </summary>
        private readonly int[] _itemsIndexes = new[]
        {
            1, 3, 2, 4, 0
        };

        /// <summary>
        /// Each event starts with an empty handler, so the class raises it directly without
        /// checking for subscribers. This one fires when the main button is pressed while
        /// _buttonState is Buy.
        /// </summary>
        public event Action BuyLuckySpinClicked = () => { };
        /// <summary>
        /// Raised once per spin from Spin, after input is locked and before the reels start. The
        /// outcome comes back later through ConfigureSpin or ShowInfoError.
        /// </summary>
        public event Action SpinClicked = () => { };
        /// <summary>
        /// Raised from OnCollectClicked with the share checkbox's Down value at the moment of the
        /// press. The constructor sets that value to true.
        /// </summary>
        public event Action<bool> CollectClicked = param0 => { };

        /// <summary>
        /// Base amount from ConfigureSpin; SetAmountResult writes it to T1.
        /// </summary>
        private double _amount;
        /// <summary>
        /// Multiplier from the last ConfigureSpin. It is written to T3 and looked up in
        /// _multipliers to choose which area lights up.
        /// </summary>
        private double _multiplier;
        /// <summary>
        /// Offer price from SetValues, rendered with fractional digits by SetInfo. It stays 0 until
        /// SetValues runs.
        /// </summary>
        private double _cost;
        /// <summary>
        /// Largest multiplier for the offer texts in SetInfo. SetValues also puts it in the top
        /// labels, but SetMultipliers later replaces those labels with the last multiplier.
        /// </summary>
        private double _maxMultiplier;
        /// <summary>
        /// The array passed to SetupSpin, stored by reference. ConfigureSpin searches it by value,
        /// so it must be set before a result arrives.
        /// </summary>
        private double[] _multipliers;
        /// <summary>
        /// Chooses what the main button does: Buy from construction, Collect after ConfigureSpin,
        /// SpinAgain after ShowInfoError.
        /// </summary>
        private ButtonState _buttonState;
        /// <summary>
        /// When true, ShowShareCheckBox hides the share checkbox together with its caption.
        /// </summary>
        private bool _isSA;
        /// <summary>
        /// Set by ShowInfoError and read by the next Spin. Spin uses it to choose the info
        /// transition and the reel start event, then clears it once all three reels have been
        /// started.
        /// </summary>
        private bool _isError;
        /// <summary>
        /// Amount shown in ResultText. ConfigureSpin computes it as amount + bonusValue, so 5000
        /// and 1500 give 6500.
        /// </summary>
        private double _winAmount;

        /// <summary>
        /// Public switch read by OnBackButton: while it is false the back key does nothing. The
        /// constructor sets it to true.
        /// </summary>
        public bool CanCancel;

        /// <summary>
        /// These scene components are filled by id lookups in InitializeComponents. The wrapper
        /// methods further down post state events to them.
        /// </summary>
        protected SceneObject _halfCoinWidth;
        protected Button _closeBtn;
        protected SceneObject _info;
        protected SceneObject _machine;
        protected SceneObject _luckyBackground;
        protected MultilineTextSceneObject _line1Txt;
        protected SceneObject _coinsAnimation;
        protected MultilineTextSceneObject _instrTxt;
        protected MultilineTextSceneObject _oppsText;
        protected SceneObject _resultTxtContainer;
        protected TextSceneObject _t1;
        protected TextSceneObject _t2;
        protected TextSceneObject _t3;
        protected CheckBox _share;
        protected MultilineTextSceneObject _offerTopTxt;
        protected TextSceneObject _shareFreeCoinsTxt;
        protected MultilineTextSceneObject _offerMiddleTxt;
        protected MultilineTextSceneObject _offerBottomTxt;
        protected MultilineTextSceneObject _instrTxt1;
        protected Button _btn;
        protected SceneObject _lantern;
        protected TextSceneObject _multiplierTopTxt1;
        protected TextSceneObject _multiplierTopTxt2;
        protected TextSceneObject _multiplierWhiteTxt4;
        protected TextSceneObject _multiplierBlueTxt4;
        protected TextSceneObject _multiplierWhiteTxt5;
        protected TextSceneObject _multiplierBlueTxt5;
        protected TextSceneObject _multiplierWhiteTxt6;
        protected TextSceneObject _multiplierBlueTxt6;
        protected TextSceneObject _multiplierWhiteTxt1;
        protected TextSceneObject _multiplierBlueTxt1;
        protected TextSceneObject _multiplierWhiteTxt2;
        protected TextSceneObject _multiplierBlueTxt2;
        protected TextSceneObject _multiplierWhiteTxt3;
        protected TextSceneObject _multiplierBlueTxt3;
        protected SceneObject _multiplierWhiteArea6;
        protected SceneObject _multiplierWhiteArea5;
        protected SceneObject _multiplierWhiteArea4;
        protected SceneObject _multiplierWhiteArea3;
        protected SceneObject _multiplierWhiteArea2;
        protected SceneObject _multiplierWhiteArea1;
        protected Button _handBtn;
        protected SceneObject _shine;
        protected SceneObject _bl2;
        protected Button _spinBtn;
        protected SceneObject _coin;
        protected SceneObject _line;
        protected SceneObject _sun;
        protected SceneObject _bl;
        protected SceneObject _sound;
        protected SceneObject _reel0;
        protected SceneObject _reel1;
        protected SceneObject _reel2;
        protected SceneObject _swipeTouchObject;
        protected TextSceneObject _resultText;
        protected MultilineTextSceneObject _btnTxt;
        protected SceneObject _redBall;
        protected SceneObject _reel0IconCont0;
        protected SceneObject _reel1IconCont0;
        protected SceneObject _reel2IconCont0;
        protected SceneObject _reel0IconCont1;
        protected SceneObject _reel1IconCont1;
        protected SceneObject _reel2IconCont1;
        protected SceneObject _reel0IconCont2;
        protected SceneObject _reel1IconCont2;
        protected SceneObject _reel2IconCont2;
        protected SceneObject _reel0IconCont3;
        protected SceneObject _reel1IconCont3;
        protected SceneObject _reel2IconCont3;
        protected SceneObject _reel0IconCont4;
        protected SceneObject _reel1IconCont4;
        protected SceneObject _reel2IconCont4;

        /// <summary>
        /// The body uses _closeBtn, _btn, _btnTxt, _share and the reels, and only
        /// InitializeComponents assigns these, so those lookups must already have run when this
        /// body starts. The main button is wired to OnButtonClicked here exactly once.
        /// </summary>
        public BuyLuckySpinPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            HandleCloseButton(_closeBtn);
            _btn.Clicked += OnButtonClicked;
            _btnTxt.Text = "SPIN NOW!";

            // The popup opens in the Buy state, so the first press of the main button raises
            // BuyLuckySpinClicked rather than spinning.
            _buttonState = ButtonState.Buy;
            // Pre-checks the share box, so CollectClicked passes true unless the user unticks it.
            _share.Down = true;
            CanCancel = true;
            // Until ConfigureSpin supplies a result, the reels show the default layout.
            SetReel(_reelsConfigurationDefault);
        }

        /// <summary>
        /// Single handler for the main button, dispatching on _buttonState. OnCollectClicked
        /// detaches it, so once Collect is pressed the button no longer dispatches anything.
        /// </summary>
        private void OnButtonClicked()
        {
            switch (_buttonState)
            {
                case ButtonState.Buy:
                    {
                        BuyLuckySpinClicked();
                        break;
                    }
                case ButtonState.Collect:
                    {
                        OnCollectClicked();
                        break;
                    }
                // The retry path resets the lever and ball to default and spins again. Unlike the
                // spin-button handler in SetupSpin, it does not post goDown to the spin button.
                case ButtonState.SpinAgain:
                    {
                        HandBtn_Default();
                        RedBall_Default();
                        Spin();
                        break;
                    }
            }
        }

        /// <summary>
        /// Stores the offer values and at once rewrites the offer texts and the top multiplier
        /// labels from them. Later SetInfo calls reuse these stored values.
        /// </summary>
        public void SetValues(double cost, double maxMultiplier, bool isSA)
        {
            _cost = cost;
            _maxMultiplier = maxMultiplier;
            _isSA = isSA;
            SetInfo();
            // These labels hold the maximum only until SetupSpin calls SetMultipliers, which
            // writes the last array element into them.
            SetMainMultiplier(_maxMultiplier);
        }

        /// <summary>
        /// Switches the popup from the offer to a machine that is ready to spin. With isRestore
        /// set, it hides the close button directly and uses the static info state instead of the
        /// animated buy transition. The main button is made untouchable, so a spin can start only
        /// from the spin button, the lever or an upward swipe.
        /// </summary>
        public void SetupSpin(double[] multipliers, bool isRestore)
        {
            // Must come first, because it stores _multipliers, which ConfigureSpin later searches.
            SetMultipliers(multipliers);
            Bl_Hide();
            Lantern_Buy();
            CloseBtn_Hide();
            if (isRestore)
            {
                _closeBtn.Visible = false;
                Info_BuyStatic();
            }
            else
            {
                Info_Buy();
            }

            // Stays untouchable until ConfigureSpin or ShowInfoError turns it on again.
            _btn.IsTouchable = false;
            SetInfo();
            HandBtn_Impulse();
            RedBall_Impulse();
            SpinBtn_On();
            Bl2_On();

            // Each trigger sets the lever and ball animations and then calls Spin. Spin disables
            // all three triggers at once, so the first one used wins until ShowInfoError turns
            // them back on.
            _spinBtn.Clicked += () =>
            {
                HandBtn_Default();
                RedBall_Default();
                SpinBtn_GoDown();
                Spin();
            };

            // The lever plays its "put" animation instead of returning to default, and the ball
            // follows with its own "put".
            _handBtn.Clicked += () =>
            {
                HandBtn_Put();
                RedBall_Put(); 
                Spin();
            };

            // Only a SwipeEvent with Direction Up starts a spin. Any other touch event, or a swipe
            // in another direction, returns without effect.
            _swipeTouchObject.TouchEvent += (o, @event) =>
            {
                var swipeEvent = @event as SwipeEvent;
                if (swipeEvent == null)
                {
                    return;
                }

                if (swipeEvent.Direction != SwipeDirection.Up)
                {
                    return;
                }

                HandBtn_Default();
                RedBall_Default();
                Spin();
            };
        }

        /// <summary>
        /// async void, so the click handlers that call it go on without waiting. It disables all
        /// four inputs first so a second trigger cannot start an overlapping spin, then raises
        /// SpinClicked and starts the reels; stopping them is left to ConfigureSpin or
        /// ShowInfoError.
        /// </summary>
        private async void Spin()
        {
            _spinBtn.IsTouchable = false;
            _handBtn.IsTouchable = false;
            _swipeTouchObject.IsTouchable = false;
            _btn.IsTouchable = false;
            // After an error, the info panel moves from the error state back to the buy state
            // before SetInfo refreshes its texts.
            if (_isError)
            {
                Info_ErrorToBuy();
            }

            SetInfo();
            SpinClicked();
            Bl2_Default();
            Sound_Start();


            // _isError is passed by value here and cleared only after StartReels returns, which is
            // about 100 ms later, once the third reel has been sent its start event.
            await StartReels(_isError);
            _isError = false;
        }
        
        /// <summary>
        /// Receives the spin result and lands the reels. It is async void, so it returns to the
        /// caller at the first await. The timeline is a 300 ms pause, new reel icons, 3000 ms more
        /// spinning, a staggered stop, then the highlight, result texts and Collect button, and
        /// finally a sound reset 4000 ms later.
        /// </summary>
        public async void ConfigureSpin(double amount, double bonusValue, double multiplier, int[][] reelsConfiguration)
        {
            _amount = amount;
            // The result text shows the sum, while T1 shows only the amount; for example amount
            // 5000 and bonusValue 1500 store 6500 here.
            _winAmount = _amount + bonusValue;
            _multiplier = multiplier;
            await GameTimer.Wait(300);

            // Reads only the first three values of the first three rows. reelsConfiguration needs
            // at least three rows of at least three entries, each in 1..5 for SetReel.
            for (var i = 0; i < 3; i++)
            {
                for (var j = 0; j < 3; j++)
                {
                    // (j + 4) % 5 sends j = 0, 1, 2 to slots 4, 0, 1. For example, row 0 given as
                    // {3, 1, 2} turns {1, 3, 2, 5, 4} into {1, 2, 2, 5, 3}.
                    _reelsConfigurationWin[i][(j + 4) % 5] = reelsConfiguration[i][j];
                }
            }
            // The icons are swapped while the reels are still spinning, so the result faces are
            // already in place when StopReels runs.
            SetReel(_reelsConfigurationWin);

            await GameTimer.Wait(3000);
            await StopReels();

            // The lookup uses exact double equality, so multiplier must be one of the values
            // passed to SetupSpin. Otherwise IndexOf returns −1 and the _multipliersOrder lookup
            // below throws.
            var index = Array.IndexOf(_multipliers, multiplier);
            // The last element, the same value shown in the top labels, gets the shine glow
            // instead of a white area. With six multipliers, a win at index 1 maps through
            // _multipliersOrder to "MultiplierWhiteArea5".
            if (index == _multipliers.Length - 1)
            {
                Shine_Glow();
            }
            else
            {
                // This finds the same objects the MultiplierWhiteArea wrappers use, but by id
                // built from the table, so no switch over the six areas is needed.
                var white = _machine.FindById<SceneObject>((FastString)("MultiplierWhiteArea" + _multipliersOrder[index]));
                white.PostStateMachineEvent(FastString.Make("show"));
            }

            Sun_Win();
            Line_Win();
            Info_Spin();
            // SetInfo follows the move to the spin info state so the offer texts are rewritten
            // from the stored values.
            SetInfo();
            ShowShareCheckBox();
            SetAmountResult();
            Coin_Win();
            Lantern_Buy();
            // The main button is turned on again in the Collect state, so its next press goes to
            // OnCollectClicked.
            _btn.IsTouchable = true;
            // This label comes from AppResources, while the other button labels in this class are
            // literal strings.
            _btnTxt.Text = AppResources.Popups_btnName_Collect;
            _buttonState = ButtonState.Collect;

            // The sound is reset only after this delay. The popup is already interactive during
            // it, because the button was turned on above.
            await GameTimer.Wait(4000);
            Sound_Default();
        }

        /// <summary>
        /// Starts reels 0, 1 and 2 in that order, 50 ms apart. The returned task completes once the
        /// last start event is posted, not when the reels stop.
        /// </summary>
        private async Task StartReels(bool isError)
        {
            StartReel(_reel0, isError);
            await GameTimer.Wait(50);
            StartReel(_reel1, isError);
            await GameTimer.Wait(50);
            StartReel(_reel2, isError);
        }

        private void StartReel(SceneObject reel, bool isError)
        {
            // After ShowInfoError the reels have been stopped, so they get "from_stop_to_start"
            // instead of the plain "start" used for a first spin.
            var to = isError ? "from_stop_to_start" : "start";
            reel.PostStateMachineEvent(FastString.Make(to));
        }

        /// <summary>
        /// Stops the reels one at a time. Each reel first waits for its current loop pass to end
        /// and then has its stop event marshalled to Game; 750 ms and then 700 ms separate the
        /// reels, and Sound_Stop follows right after the third stop is handed off.
        /// </summary>
        private async Task StopReels()
        {
            await WaitReelLoopEnd(_reel0);
            // MarshalAsync is not awaited, so the next delay starts as soon as the stop is queued
            // rather than when it runs.
            ContextMarshaller.MarshalAsync(Game, Reel0_Stop);
            await GameTimer.Wait(750);
            await WaitReelLoopEnd(_reel1);
            ContextMarshaller.MarshalAsync(Game, Reel1_Stop);
            await GameTimer.Wait(700);
            await WaitReelLoopEnd(_reel2);
            ContextMarshaller.MarshalAsync(Game, Reel2_Stop);
            Sound_Stop();
        }

        /// <summary>
        /// Completes when the enter action of the reel's "loop" or "loop2" state raises Done,
        /// whichever happens first, so the stop is issued at the end of a loop pass. If the reel
        /// enters neither state, the task does not complete.
        /// </summary>
        private async Task WaitReelLoopEnd(SceneObject reel)
        {
            var reelLoopAction = reel.StateMachine.FindStateById((FastString) "loop").EnterAction;
            var reelLoop2Action = reel.StateMachine.FindStateById((FastString) "loop2").EnterAction;
            // Each task is built from the add and remove delegates for one action's Done event.
            // WhenAny resumes on the first, and the other task is left pending.
            var task1 = TaskUtils.FromEvent(a => reelLoopAction.Done += a, a => reelLoopAction.Done -= a);
            var task2 = TaskUtils.FromEvent(a => reelLoop2Action.Done += a, a => reelLoop2Action.Done -= a);
            await Task.WhenAny(task1, task2);
        }

        /// <summary>
        /// Detaches OnButtonClicked and locks the button and checkbox, so the share choice is read
        /// once, at this moment, and cannot be changed or reported again.
        /// </summary>
        private void OnCollectClicked()
        {
            _btn.Clicked -= OnButtonClicked;
            _btn.IsTouchable = false;
            _share.IsTouchable = false;
            CollectClicked(_share.Down);
        }

        /// <summary>
        /// Ending sequence: hides the info panel and background, plays the machine's end state,
        /// shows the result again and launches coins from the result text. It then waits 6000 ms
        /// and closes the popup, so awaiting it tells the caller when DoClose has been called.
        /// </summary>
        public async Task Finish()
        {
            Info_Hide();
            ShowShareCheckBox();
            Machine_End();
            LuckyBackground_Hide();
            // Rewrites the result texts from the values ConfigureSpin stored. If no ConfigureSpin
            // ran before, these values are 0.
            SetAmountResult();
            StartCoinsAnimation();
            await GameTimer.Wait(6000);
            DoClose(Unit.Nothing);
        }

        /// <summary>
        /// Places the coins animation next to the result text, assuming the text is centred in its
        /// box. The rendered width comes from TextBounds, so (box width − text width) / 2 is the
        /// text's left margin. For example, container X 100, box width 300, text width 120 and half
        /// coin width 20 give x = 100 + 90 + 20 = 210, and y is the container Y plus half the box
        /// height.
        /// </summary>
        private void StartCoinsAnimation()
        {
            var width = _resultText.TextLineRenderer.TextBounds.Width;
            var x = _resultTxtContainer.Model.Position.X + (_resultText.Model.Size.Width - width) / 2 + _halfCoinWidth.Model.Size.Width;
            var y = _resultTxtContainer.Model.Position.Y + _resultText.Model.Size.Height / 2;
            _coinsAnimation.Model.Position = new Vector2D(x, y);
            // Start is posted only after the position is set, so the animation begins from the
            // computed point.
            CoinsAnimation_Start();
        }

        /// <summary>
        /// Rebuilds all offer and instruction texts from _maxMultiplier and _cost only, so calling
        /// it again after each info state change repeats the same text.
        /// </summary>
        private void SetInfo()
        {
            // Lines are joined with "\r\n". The maximum uses ToCommaSeparatedString, while the
            // cost uses the variant with fractional digits.
            _instrTxt.Text = "Multiply your coin package" + "\r\n" +
                             "purchase by up to X" + _maxMultiplier.ToCommaSeparatedString() + "\r\n" +
                             "for just another $" + _cost.ToCommaSeparatedStringWithFractional() + "!";

            _offerTopTxt.Text = "Multiply your\r\npurchase by up to";
            _offerMiddleTxt.Text = "X" + _maxMultiplier.ToCommaSeparatedString();
            _offerBottomTxt.Text = "For another $" + _cost.ToCommaSeparatedStringWithFractional();
            _instrTxt1.Text = "Spin to Multiply your Coin" + "\r\n" + "Package Purchase NOW!";
        }

        /// <summary>
        /// Writes a full 3×5 layout into the reel slot containers, finding each IconCont by id
        /// under its reel on every call. Each row must have at least five values, and each value
        /// must be in 1..5.
        /// </summary>
        private void SetReel(int[][] reelsConfiguration)
        {
            for (var i = 0; i < 5; i++)
            {
                var reel0Cont = _reel0.FindById<SceneObject>((FastString) ("IconCont" + i));
                // Each container first gets icon0 and then its mapped icon; for example value 2 →
                // _itemsIndexes[1] = 3 → "icon3". A value of 5 maps to icon0, so that container
                // gets icon0 twice.
                reel0Cont.PostStateMachineEvent(FastString.Make("icon0"));
                reel0Cont
                    .PostStateMachineEvent(FastString.Make("icon" + _itemsIndexes[reelsConfiguration[0][i] - 1]));

                var reel1Cont = _reel1.FindById<SceneObject>((FastString) ("IconCont" + i));
                reel1Cont.PostStateMachineEvent(FastString.Make("icon0"));
                reel1Cont
                    .PostStateMachineEvent(FastString.Make("icon" + _itemsIndexes[reelsConfiguration[1][i] - 1]));

                var reel2Cont = _reel2.FindById<SceneObject>((FastString) ("IconCont" + i));
                reel2Cont.PostStateMachineEvent(FastString.Make("icon0"));
                reel2Cont
                    .PostStateMachineEvent(FastString.Make("icon" + _itemsIndexes[reelsConfiguration[2][i] - 1]));
            }
        }

        /// <summary>
        /// Stores the array by reference and writes its first six values into the white and blue
        /// labels whose suffix comes from _multipliersOrder; for example multipliers[0] fills
        /// MultiplierWhiteTxt4 and MultiplierBlueTxt4. The array needs at least six elements.
        /// </summary>
        private void SetMultipliers(double[] multipliers)
        {
            _multipliers = multipliers;

            for (var i = 0; i < 6; i++)
            {
                _machine.FindById<TextSceneObject>((FastString) ("MultiplierWhiteTxt" + _multipliersOrder[i])).Text =
                    "x" + multipliers[i].ToCommaSeparatedStringWithFractional();

                _machine.FindById<TextSceneObject>((FastString) ("MultiplierBlueTxt" + _multipliersOrder[i])).Text =
                    "x" + multipliers[i].ToCommaSeparatedStringWithFractional();
            }

            // The top labels take the last element and replace the maximum set by SetValues. If
            // the array has more than six elements, this last value is not among the six labels
            // written above.
            SetMainMultiplier(multipliers[multipliers.Length - 1]);
        }

        /// <summary>
        /// Writes the same "x"-prefixed value into both MultiplierTopTxt1 and MultiplierTopTxt2,
        /// finding each by id on every call.
        /// </summary>
        private void SetMainMultiplier(double multiplier)
        {
            for (var i = 1; i <= 2; i++)
            {
                _machine.FindById<TextSceneObject>((FastString) ("MultiplierTopTxt" + i)).Text = "x" +
                    multiplier.ToCommaSeparatedStringWithFractional();
            }
        }
        
        /// <summary>
        /// The checkbox and its caption are shown or hidden together, and hidden whenever _isSA is
        /// true.
        /// </summary>
        private void ShowShareCheckBox()
        {
            _share.Visible = !_isSA;
            _shareFreeCoinsTxt.Visible = !_isSA;
        }

        /// <summary>
        /// Fills ResultText with "$" and the win amount, T1 with the base amount and T3 with the
        /// multiplier; T2 is left unchanged.
        /// </summary>
        private void SetAmountResult()
        {
            _resultText.Text = $"${_winAmount.ToCommaSeparatedString()}";
            _t1.Text = _amount.ToCommaSeparatedString();
            _t3.Text = _multiplier.ToCommaSeparatedStringWithFractional();
        }

        /// <summary>
        /// Failure path after a spin. It marks the error, switches the info panel to the error
        /// state, turns the main button into SPIN AGAIN and raises the spin button, then waits for
        /// the reels to stop at a loop end. It leaves the reel icons and result texts unchanged.
        /// </summary>
        public async Task ShowInfoError()
        {

            // Set before anything else so that the next Spin, whichever input starts it, restarts
            // the reels with the error variant.
            _isError = true;
            Info_BuyToError();
            SetInfo();
            _btnTxt.Text = "SPIN AGAIN";
            _buttonState = ButtonState.SpinAgain;
            SpinBtn_GoUp();
            // The remaining steps wait here, so the inputs stay locked while the reels are still
            // running.
            await StopReels();
            Sound_Default();
            Bl2_On();
            // All four inputs come back together, and the lever and ball return to their impulse
            // animation as they were after SetupSpin.
            _spinBtn.IsTouchable = true;
            _handBtn.IsTouchable = true;
            _swipeTouchObject.IsTouchable = true;
            _btn.IsTouchable = true;
            HandBtn_Impulse();
            RedBall_Impulse();
        }

        /// <summary>
        /// The back key goes through the base handler only while CanCancel is true; otherwise it is
        /// ignored.
        /// </summary>
        protected override void OnBackButton()
        {
            if (CanCancel)
            {
                base.OnBackButton();
            }
        }

        /// <summary>
        /// Each public wrapper below posts one fixed event name, wrapped in
        /// ParamEvent&lt;FastString&gt;, to a single component's state machine. SetupSpin hides the
        /// close button through this wrapper.
        /// </summary>
        public void CloseBtn_Hide()
        {
            _closeBtn.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"hide"));
        }

        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"up"));
        }

        public void CloseBtn_Show()
        {
            _closeBtn.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"show"));
        }

        /// <summary>
        /// SetupSpin posts buy or buy_static to the info panel, Spin posts error_to_buy,
        /// ConfigureSpin posts spin, ShowInfoError posts buy_to_error and Finish posts hide.
        /// </summary>
        public void Info_HideOld()
        {
            _info.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"hideOld"));
        }

        public void Info_Buy()
        {
            _info.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"buy"));
        }

        public void Info_Hide()
        {
            _info.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"hide"));
        }

        public void Info_Default()
        {
            _info.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"default"));
        }

        public void Info_SpinBigWin()
        {
            _info.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"spin_big_win"));
        }

        public void Info_BuyToError()
        {
            _info.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"buy_to_error"));
        }

        public void Info_BuyStatic()
        {
            _info.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"buy_static"));
        }

        public void Info_Spin()
        {
            _info.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"spin"));
        }

        public void Info_ErrorToBuy()
        {
            _info.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"error_to_buy"));
        }

        /// <summary>
        /// StartCoinsAnimation posts start only after it has moved the coins animation next to the
        /// result text.
        /// </summary>
        public void CoinsAnimation_Default()
        {
            _coinsAnimation.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"default"));
        }

        public void CoinsAnimation_Start()
        {
            _coinsAnimation.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"start"));
        }

        /// <summary>
        /// Finish posts end to the machine.
        /// </summary>
        public void Machine_Default()
        {
            _machine.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"default"));
        }

        public void Machine_End()
        {
            _machine.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"end"));
        }

        /// <summary>
        /// SetupSpin and ConfigureSpin both post buy to the lantern.
        /// </summary>
        public void Lantern_Default()
        {
            _lantern.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"default"));
        }

        public void Lantern_Buy()
        {
            _lantern.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"buy"));
        }

        /// <summary>
        /// ConfigureSpin shows these same areas by building their ids with _multipliersOrder rather
        /// than by calling these wrappers.
        /// </summary>
        public void MultiplierWhiteArea6_Default()
        {
            _multiplierWhiteArea6.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"default"));
        }

        public void MultiplierWhiteArea6_Show()
        {
            _multiplierWhiteArea6.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"show"));
        }

        public void MultiplierWhiteArea5_Default()
        {
            _multiplierWhiteArea5.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"default"));
        }

        public void MultiplierWhiteArea5_Show()
        {
            _multiplierWhiteArea5.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"show"));
        }

        public void MultiplierWhiteArea4_Default()
        {
            _multiplierWhiteArea4.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"default"));
        }

        public void MultiplierWhiteArea4_Show()
        {
            _multiplierWhiteArea4.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"show"));
        }

        public void MultiplierWhiteArea3_Default()
        {
            _multiplierWhiteArea3.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"default"));
        }

        public void MultiplierWhiteArea3_Show()
        {
            _multiplierWhiteArea3.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"show"));
        }

        public void MultiplierWhiteArea2_Default()
        {
            _multiplierWhiteArea2.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"default"));
        }

        public void MultiplierWhiteArea2_Show()
        {
            _multiplierWhiteArea2.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"show"));
        }

        public void MultiplierWhiteArea1_Default()
        {
            _multiplierWhiteArea1.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"default"));
        }

        public void MultiplierWhiteArea1_Show()
        {
            _multiplierWhiteArea1.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"show"));
        }

        /// <summary>
        /// The lever gets impulse while waiting for a spin (SetupSpin, ShowInfoError), put when it
        /// is pulled, and default when another trigger starts the spin.
        /// </summary>
        public void HandBtn_1()
        {
            _handBtn.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"1"));
        }

        public void HandBtn_Default()
        {
            _handBtn.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"default"));
        }

        public void HandBtn_Put()
        {
            _handBtn.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"put"));
        }

        public void HandBtn_Impulse()
        {
            _handBtn.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"impulse"));
        }

        /// <summary>
        /// RedBall is found under HandBtn, and in this class's flow every HandBtn event is paired
        /// with the RedBall event of the same name.
        /// </summary>
        public void RedBall_Default()
        {
            _redBall.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"default"));
        }

        public void RedBall_Put()
        {
            _redBall.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"put"));
        }

        public void RedBall_Impulse()
        {
            _redBall.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"impulse"));
        }

        /// <summary>
        /// ConfigureSpin posts glow when the won multiplier is the last element of _multipliers.
        /// </summary>
        public void Shine_Default()
        {
            _shine.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"default"));
        }

        public void Shine_Glow()
        {
            _shine.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"glow"));
        }

        /// <summary>
        /// SetupSpin and ShowInfoError post on to Bl2, and each Spin start returns it to default.
        /// </summary>
        public void Bl2_Default()
        {
            _bl2.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"default"));
        }

        public void Bl2_On()
        {
            _bl2.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"on"));
        }

        /// <summary>
        /// SetupSpin posts on to the spin button, its own click handler posts goDown, and
        /// ShowInfoError posts goUp to make it usable again.
        /// </summary>
        public void SpinBtn_Up()
        {
            _spinBtn.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"up"));
        }

        public void SpinBtn_On()
        {
            _spinBtn.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"on"));
        }

        public void SpinBtn_GoDown()
        {
            _spinBtn.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"goDown"));
        }

        public void SpinBtn_Off()
        {
            _spinBtn.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"off"));
        }

        public void SpinBtn_GoUp()
        {
            _spinBtn.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"goUp"));
        }

        /// <summary>
        /// ConfigureSpin posts win to the coin, together with the win events for Line and Sun
        /// below.
        /// </summary>
        public void Coin_Default()
        {
            _coin.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"default"));
        }

        public void Coin_Win()
        {
            _coin.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"win"));
        }

        public void Coin_Loop()
        {
            _coin.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"loop"));
        }

        public void Line_Default()
        {
            _line.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"default"));
        }

        public void Line_Win()
        {
            _line.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"win"));
        }

        public void Sun_Default()
        {
            _sun.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"default"));
        }

        public void Sun_Win()
        {
            _sun.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"win"));
        }

        /// <summary>
        /// SetupSpin hides Bl when the machine takes over from the offer.
        /// </summary>
        public void Bl_Default()
        {
            _bl.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"default"));
        }

        public void Bl_Hide()
        {
            _bl.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"hide"));
        }

        /// <summary>
        /// Spin posts start to the sound, StopReels posts stop after the last reel stop, and
        /// ConfigureSpin (4000 ms after the win) and ShowInfoError return it to default.
        /// </summary>
        public void Sound_Default()
        {
            _sound.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"default"));
        }

        public void Sound_Start()
        {
            _sound.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"start"));
        }

        public void Sound_Stop()
        {
            _sound.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"stop"));
        }

        public void Sound_Off()
        {
            _sound.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"off"));
        }

        public void Sound_Loop()
        {
            _sound.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"loop"));
        }

        /// <summary>
        /// start and from_stop_to_start are the names StartReel posts, stop is what StopReels
        /// marshals, and loop and loop2 match the state ids that WaitReelLoopEnd watches.
        /// </summary>
        public void Reel0_Default()
        {
            _reel0.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"default"));
        }

        public void Reel0_Stop()
        {
            _reel0.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"stop"));
        }

        public void Reel0_Start()
        {
            _reel0.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"start"));
        }

        public void Reel0_FromStopToStart()
        {
            _reel0.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"from_stop_to_start"));
        }

        public void Reel0_Loop2()
        {
            _reel0.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"loop2"));
        }

        public void Reel0_Loop()
        {
            _reel0.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"loop"));
        }

        /// <summary>
        /// These post the same icon events as SetReel, but to the containers cached in
        /// InitializeComponents, whereas SetReel finds the containers by id on every call.
        /// </summary>
        public void Reel0IconCont0_Icon4()
        {
            _reel0IconCont0.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon4"));
        }

        public void Reel0IconCont0_Icon0()
        {
            _reel0IconCont0.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon0"));
        }

        public void Reel0IconCont0_Icon1()
        {
            _reel0IconCont0.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon1"));
        }

        public void Reel0IconCont0_Icon2()
        {
            _reel0IconCont0.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon2"));
        }

        public void Reel0IconCont0_Icon3()
        {
            _reel0IconCont0.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon3"));
        }

        public void Reel0IconCont1_Icon4()
        {
            _reel0IconCont1.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon4"));
        }

        public void Reel0IconCont1_Icon0()
        {
            _reel0IconCont1.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon0"));
        }

        public void Reel0IconCont1_Icon1()
        {
            _reel0IconCont1.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon1"));
        }

        public void Reel0IconCont1_Icon2()
        {
            _reel0IconCont1.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon2"));
        }

        public void Reel0IconCont1_Icon3()
        {
            _reel0IconCont1.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon3"));
        }

        public void Reel0IconCont2_Icon4()
        {
            _reel0IconCont2.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon4"));
        }

        public void Reel0IconCont2_Icon0()
        {
            _reel0IconCont2.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon0"));
        }

        public void Reel0IconCont2_Icon1()
        {
            _reel0IconCont2.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon1"));
        }

        public void Reel0IconCont2_Icon2()
        {
            _reel0IconCont2.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon2"));
        }

        public void Reel0IconCont2_Icon3()
        {
            _reel0IconCont2.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon3"));
        }

        public void Reel0IconCont3_Icon4()
        {
            _reel0IconCont3.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon4"));
        }

        public void Reel0IconCont3_Icon0()
        {
            _reel0IconCont3.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon0"));
        }

        public void Reel0IconCont3_Icon1()
        {
            _reel0IconCont3.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon1"));
        }

        public void Reel0IconCont3_Icon2()
        {
            _reel0IconCont3.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon2"));
        }

        public void Reel0IconCont3_Icon3()
        {
            _reel0IconCont3.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon3"));
        }

        public void Reel0IconCont4_Icon4()
        {
            _reel0IconCont4.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon4"));
        }

        public void Reel0IconCont4_Icon0()
        {
            _reel0IconCont4.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon0"));
        }

        public void Reel0IconCont4_Icon1()
        {
            _reel0IconCont4.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon1"));
        }

        public void Reel0IconCont4_Icon2()
        {
            _reel0IconCont4.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon2"));
        }

        public void Reel0IconCont4_Icon3()
        {
            _reel0IconCont4.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon3"));
        }

        /// <summary>
        /// Reel 1 takes the same event names as reel 0. StopReels stops it second, after 750 ms and
        /// after its own loop pass ends.
        /// </summary>
        public void Reel1_Default()
        {
            _reel1.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"default"));
        }

        public void Reel1_Stop()
        {
            _reel1.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"stop"));
        }

        public void Reel1_Start()
        {
            _reel1.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"start"));
        }

        public void Reel1_FromStopToStart()
        {
            _reel1.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"from_stop_to_start"));
        }

        public void Reel1_Loop2()
        {
            _reel1.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"loop2"));
        }

        public void Reel1_Loop()
        {
            _reel1.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"loop"));
        }

        /// <summary>
        /// Slot containers of reel 1, cached from the same IconCont ids that SetReel looks up under
        /// _reel1.
        /// </summary>
        public void Reel1IconCont0_Icon4()
        {
            _reel1IconCont0.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon4"));
        }

        public void Reel1IconCont0_Icon0()
        {
            _reel1IconCont0.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon0"));
        }

        public void Reel1IconCont0_Icon1()
        {
            _reel1IconCont0.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon1"));
        }

        public void Reel1IconCont0_Icon2()
        {
            _reel1IconCont0.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon2"));
        }

        public void Reel1IconCont0_Icon3()
        {
            _reel1IconCont0.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon3"));
        }

        public void Reel1IconCont1_Icon4()
        {
            _reel1IconCont1.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon4"));
        }

        public void Reel1IconCont1_Icon0()
        {
            _reel1IconCont1.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon0"));
        }

        public void Reel1IconCont1_Icon1()
        {
            _reel1IconCont1.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon1"));
        }

        public void Reel1IconCont1_Icon2()
        {
            _reel1IconCont1.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon2"));
        }

        public void Reel1IconCont1_Icon3()
        {
            _reel1IconCont1.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon3"));
        }

        public void Reel1IconCont2_Icon4()
        {
            _reel1IconCont2.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon4"));
        }

        public void Reel1IconCont2_Icon0()
        {
            _reel1IconCont2.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon0"));
        }

        public void Reel1IconCont2_Icon1()
        {
            _reel1IconCont2.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon1"));
        }

        public void Reel1IconCont2_Icon2()
        {
            _reel1IconCont2.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon2"));
        }

        public void Reel1IconCont2_Icon3()
        {
            _reel1IconCont2.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon3"));
        }

        public void Reel1IconCont3_Icon4()
        {
            _reel1IconCont3.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon4"));
        }

        public void Reel1IconCont3_Icon0()
        {
            _reel1IconCont3.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon0"));
        }

        public void Reel1IconCont3_Icon1()
        {
            _reel1IconCont3.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon1"));
        }

        public void Reel1IconCont3_Icon2()
        {
            _reel1IconCont3.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon2"));
        }

        public void Reel1IconCont3_Icon3()
        {
            _reel1IconCont3.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon3"));
        }

        public void Reel1IconCont4_Icon4()
        {
            _reel1IconCont4.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon4"));
        }

        public void Reel1IconCont4_Icon0()
        {
            _reel1IconCont4.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon0"));
        }

        public void Reel1IconCont4_Icon1()
        {
            _reel1IconCont4.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon1"));
        }

        public void Reel1IconCont4_Icon2()
        {
            _reel1IconCont4.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon2"));
        }

        public void Reel1IconCont4_Icon3()
        {
            _reel1IconCont4.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon3"));
        }

        /// <summary>
        /// Reel 2 stops last, and Sound_Stop is posted right after its stop is handed off.
        /// </summary>
        public void Reel2_Default()
        {
            _reel2.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"default"));
        }

        public void Reel2_Stop()
        {
            _reel2.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"stop"));
        }

        public void Reel2_Start()
        {
            _reel2.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"start"));
        }

        public void Reel2_FromStopToStart()
        {
            _reel2.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"from_stop_to_start"));
        }

        public void Reel2_Loop2()
        {
            _reel2.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"loop2"));
        }

        public void Reel2_Loop()
        {
            _reel2.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"loop"));
        }

        /// <summary>
        /// Slot containers of reel 2, cached from the same IconCont ids that SetReel looks up under
        /// _reel2.
        /// </summary>
        public void Reel2IconCont0_Icon4()
        {
            _reel2IconCont0.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon4"));
        }

        public void Reel2IconCont0_Icon0()
        {
            _reel2IconCont0.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon0"));
        }

        public void Reel2IconCont0_Icon1()
        {
            _reel2IconCont0.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon1"));
        }

        public void Reel2IconCont0_Icon2()
        {
            _reel2IconCont0.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon2"));
        }

        public void Reel2IconCont0_Icon3()
        {
            _reel2IconCont0.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon3"));
        }

        public void Reel2IconCont1_Icon4()
        {
            _reel2IconCont1.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon4"));
        }

        public void Reel2IconCont1_Icon0()
        {
            _reel2IconCont1.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon0"));
        }

        public void Reel2IconCont1_Icon1()
        {
            _reel2IconCont1.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon1"));
        }

        public void Reel2IconCont1_Icon2()
        {
            _reel2IconCont1.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon2"));
        }

        public void Reel2IconCont1_Icon3()
        {
            _reel2IconCont1.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon3"));
        }

        public void Reel2IconCont2_Icon4()
        {
            _reel2IconCont2.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon4"));
        }

        public void Reel2IconCont2_Icon0()
        {
            _reel2IconCont2.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon0"));
        }

        public void Reel2IconCont2_Icon1()
        {
            _reel2IconCont2.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon1"));
        }

        public void Reel2IconCont2_Icon2()
        {
            _reel2IconCont2.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon2"));
        }

        public void Reel2IconCont2_Icon3()
        {
            _reel2IconCont2.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon3"));
        }

        public void Reel2IconCont3_Icon4()
        {
            _reel2IconCont3.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon4"));
        }

        public void Reel2IconCont3_Icon0()
        {
            _reel2IconCont3.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon0"));
        }

        public void Reel2IconCont3_Icon1()
        {
            _reel2IconCont3.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon1"));
        }

        public void Reel2IconCont3_Icon2()
        {
            _reel2IconCont3.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon2"));
        }

        public void Reel2IconCont3_Icon3()
        {
            _reel2IconCont3.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon3"));
        }

        public void Reel2IconCont4_Icon4()
        {
            _reel2IconCont4.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon4"));
        }

        public void Reel2IconCont4_Icon0()
        {
            _reel2IconCont4.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon0"));
        }

        public void Reel2IconCont4_Icon1()
        {
            _reel2IconCont4.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon1"));
        }

        public void Reel2IconCont4_Icon2()
        {
            _reel2IconCont4.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon2"));
        }

        public void Reel2IconCont4_Icon3()
        {
            _reel2IconCont4.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"icon3"));
        }

        /// <summary>
        /// Finish posts hide to the background as part of the ending sequence.
        /// </summary>
        public void LuckyBackground_Default()
        {
            _luckyBackground.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"default"));
        }

        public void LuckyBackground_Hide()
        {
            _luckyBackground.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"hide"));
        }

        /// <summary>
        /// Resolves every component by id, walking down through nested parents: root, then Info and
        /// Machine, then a third level. A parent's field must be assigned before its children are
        /// looked up from it.
        /// </summary>
        protected override void InitializeComponents()
        {
            _halfCoinWidth = _sceneObject.FindById<SceneObject>(FastString.Make("HalfCoinWidth"));
            _closeBtn = _sceneObject.FindById<Button>(FastString.Make("CloseBtn"));
            _info = _sceneObject.FindById<SceneObject>(FastString.Make("Info"));
            _machine = _sceneObject.FindById<SceneObject>(FastString.Make("Machine"));
            _luckyBackground = _sceneObject.FindById<SceneObject>(FastString.Make("LuckyBackground"));
            // The lookups from here search under _info, which is assigned a few lines above.
            _line1Txt = _info.FindById<MultilineTextSceneObject>(FastString.Make("Line1Txt"));
            _coinsAnimation = _info.FindById<SceneObject>(FastString.Make("CoinsAnimation"));
            _instrTxt = _info.FindById<MultilineTextSceneObject>(FastString.Make("InstrTxt"));
            _oppsText = _info.FindById<MultilineTextSceneObject>(FastString.Make("OppsText"));
            _resultTxtContainer = _info.FindById<SceneObject>(FastString.Make("ResultTxtContainer"));
            _t1 = _info.FindById<TextSceneObject>(FastString.Make("T1"));
            _t2 = _info.FindById<TextSceneObject>(FastString.Make("T2"));
            _t3 = _info.FindById<TextSceneObject>(FastString.Make("T3"));
            _share = _info.FindById<CheckBox>(FastString.Make("Share"));
            _offerTopTxt = _info.FindById<MultilineTextSceneObject>(FastString.Make("OfferTopTxt"));
            _shareFreeCoinsTxt = _info.FindById<TextSceneObject>(FastString.Make("ShareFreeCoinsTxt"));
            _offerMiddleTxt = _info.FindById<MultilineTextSceneObject>(FastString.Make("OfferMiddleTxt"));
            _offerBottomTxt = _info.FindById<MultilineTextSceneObject>(FastString.Make("OfferBottomTxt"));
            _instrTxt1 = _info.FindById<MultilineTextSceneObject>(FastString.Make("InstrTxt1"));
            _btn = _info.FindById<Button>(FastString.Make("Btn"));
            // The machine parts (labels, lever, lights, sound, reels and swipe area) are searched
            // under _machine.
            _lantern = _machine.FindById<SceneObject>(FastString.Make("lantern"));
            _multiplierTopTxt1 = _machine.FindById<TextSceneObject>(FastString.Make("MultiplierTopTxt1"));
            _multiplierTopTxt2 = _machine.FindById<TextSceneObject>(FastString.Make("MultiplierTopTxt2"));
            _multiplierWhiteTxt4 = _machine.FindById<TextSceneObject>(FastString.Make("MultiplierWhiteTxt4"));
            _multiplierBlueTxt4 = _machine.FindById<TextSceneObject>(FastString.Make("MultiplierBlueTxt4"));
            _multiplierWhiteTxt5 = _machine.FindById<TextSceneObject>(FastString.Make("MultiplierWhiteTxt5"));
            _multiplierBlueTxt5 = _machine.FindById<TextSceneObject>(FastString.Make("MultiplierBlueTxt5"));
            _multiplierWhiteTxt6 = _machine.FindById<TextSceneObject>(FastString.Make("MultiplierWhiteTxt6"));
            _multiplierBlueTxt6 = _machine.FindById<TextSceneObject>(FastString.Make("MultiplierBlueTxt6"));
            _multiplierWhiteTxt1 = _machine.FindById<TextSceneObject>(FastString.Make("MultiplierWhiteTxt1"));
            _multiplierBlueTxt1 = _machine.FindById<TextSceneObject>(FastString.Make("MultiplierBlueTxt1"));
            _multiplierWhiteTxt2 = _machine.FindById<TextSceneObject>(FastString.Make("MultiplierWhiteTxt2"));
            _multiplierBlueTxt2 = _machine.FindById<TextSceneObject>(FastString.Make("MultiplierBlueTxt2"));
            _multiplierWhiteTxt3 = _machine.FindById<TextSceneObject>(FastString.Make("MultiplierWhiteTxt3"));
            _multiplierBlueTxt3 = _machine.FindById<TextSceneObject>(FastString.Make("MultiplierBlueTxt3"));
            _multiplierWhiteArea6 = _machine.FindById<SceneObject>(FastString.Make("MultiplierWhiteArea6"));
            _multiplierWhiteArea5 = _machine.FindById<SceneObject>(FastString.Make("MultiplierWhiteArea5"));
            _multiplierWhiteArea4 = _machine.FindById<SceneObject>(FastString.Make("MultiplierWhiteArea4"));
            _multiplierWhiteArea3 = _machine.FindById<SceneObject>(FastString.Make("MultiplierWhiteArea3"));
            _multiplierWhiteArea2 = _machine.FindById<SceneObject>(FastString.Make("MultiplierWhiteArea2"));
            _multiplierWhiteArea1 = _machine.FindById<SceneObject>(FastString.Make("MultiplierWhiteArea1"));
            _handBtn = _machine.FindById<Button>(FastString.Make("HandBtn"));
            _shine = _machine.FindById<SceneObject>(FastString.Make("shine"));
            _bl2 = _machine.FindById<SceneObject>(FastString.Make("bl2"));
            _spinBtn = _machine.FindById<Button>(FastString.Make("SpinBtn"));
            _coin = _machine.FindById<SceneObject>(FastString.Make("coin"));
            _line = _machine.FindById<SceneObject>(FastString.Make("line"));
            _sun = _machine.FindById<SceneObject>(FastString.Make("sun"));
            _bl = _machine.FindById<SceneObject>(FastString.Make("bl"));
            _sound = _machine.FindById<SceneObject>(FastString.Make("sound"));
            _reel0 = _machine.FindById<SceneObject>(FastString.Make("reel0"));
            _reel1 = _machine.FindById<SceneObject>(FastString.Make("reel1"));
            _reel2 = _machine.FindById<SceneObject>(FastString.Make("reel2"));
            _swipeTouchObject = _machine.FindById<SceneObject>(FastString.Make("SwipeTouchObject"));
            // Third-level lookups: ResultText under ResultTxtContainer, BtnTxt under Btn and
            // RedBall under HandBtn, so each must follow its parent's assignment.
            _resultText = _resultTxtContainer.FindById<TextSceneObject>(FastString.Make("ResultText"));
            _btnTxt = _btn.FindById<MultilineTextSceneObject>(FastString.Make("BtnTxt"));
            _redBall = _handBtn.FindById<SceneObject>(FastString.Make("RedBall"));
            // All three reels use the ids IconCont0..IconCont4; the containers are told apart only
            // by the reel they are found under.
            _reel0IconCont0 = _reel0.FindById<SceneObject>(FastString.Make("IconCont0"));
            _reel1IconCont0 = _reel1.FindById<SceneObject>(FastString.Make("IconCont0"));
            _reel2IconCont0 = _reel2.FindById<SceneObject>(FastString.Make("IconCont0"));
            _reel0IconCont1 = _reel0.FindById<SceneObject>(FastString.Make("IconCont1"));
            _reel1IconCont1 = _reel1.FindById<SceneObject>(FastString.Make("IconCont1"));
            _reel2IconCont1 = _reel2.FindById<SceneObject>(FastString.Make("IconCont1"));
            _reel0IconCont2 = _reel0.FindById<SceneObject>(FastString.Make("IconCont2"));
            _reel1IconCont2 = _reel1.FindById<SceneObject>(FastString.Make("IconCont2"));
            _reel2IconCont2 = _reel2.FindById<SceneObject>(FastString.Make("IconCont2"));
            _reel0IconCont3 = _reel0.FindById<SceneObject>(FastString.Make("IconCont3"));
            _reel1IconCont3 = _reel1.FindById<SceneObject>(FastString.Make("IconCont3"));
            _reel2IconCont3 = _reel2.FindById<SceneObject>(FastString.Make("IconCont3"));
            _reel0IconCont4 = _reel0.FindById<SceneObject>(FastString.Make("IconCont4"));
            _reel1IconCont4 = _reel1.FindById<SceneObject>(FastString.Make("IconCont4"));
            _reel2IconCont4 = _reel2.FindById<SceneObject>(FastString.Make("IconCont4"));

            // Base initialization runs after every field here has been assigned.
            base.InitializeComponents();
        }
    }
}
