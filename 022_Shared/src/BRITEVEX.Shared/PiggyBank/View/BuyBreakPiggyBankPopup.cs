/*
 * Drives a piggy-bank popup scene in which the player buys or breaks the bank by tapping the pig
 * or the break button, with shake sound effects, an optional benefits tooltip and scripted
 * animations. The constructor wires buttons, sound players, the tooltip and a touch hook. OnShow
 * then starts an accelerometer-fed shake detector and lays out the "was" price row. Callers set
 * the mode through SetSmallState, SetBreakMode, SetupMoreCoins and SetAmountAndCost; these set
 * flags that DefaultPig, Increase and Hide read later. Visual changes are made by posting named
 * events to the state machines of scene objects found in InitializeComponents.
 */
using System;
using System.Globalization;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using Evtero;
using Evtero.Animations;
using Evtero.Audio;
using Evtero.AudioPlayers;
using Evtero.Ext;
using Evtero.Graphics;
using Evtero.States.Transitions;
using Evtero.Scene;
using Evtero.Events;
using Evtero.States;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common;
using SYDENOR.Common.Device;
using SYDENOR.Common.Resources;
using SYDENOR.Common.Sensors;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared.Benefits;
using BRITEVEX.Shared.Loyalty;
using BRITEVEX.Shared.Navigation;
using BRITEVEX.Shared.Popups.OkPopup;
using BRITEVEX.Shared.Resources;
using System.Collections.Generic;

namespace BRITEVEX.Shared.PiggyBank.View
{
    [SceneResource("Popups/PiggyBank/scenePiggyMoneyBox@.object")]
    public class BuyBreakPiggyBankPopup : Popup<Unit>, IBenefitContainer
    {
        /// <summary>
        /// Created in ApplyBenefits, so it stays null until benefits are applied; the touch hook's
        /// Canceled handler and the tell-me button both act through it.
        /// </summary>
        private SYDENOR.Common.Utils.ToggleAction _benefitsToggle;
        /// <summary>
        /// Read only in OnShow, where it asynchronously produces the accelerometer that feeds shake
        /// detection.
        /// </summary>
        private readonly IAccelerometerFactory _acceelerometerFactory;

        /// <summary>
        /// Both events start with an empty handler, so raising them with no subscribers cannot
        /// throw a NullReferenceException.
        /// </summary>
        public event Action BuyBreakPiggyBank = () => { };

        public event Action BreakPiggyBank = () => { };

        private readonly IVibrationService _vibrationService;

        /// <summary>
        /// Five players over one shake sound, used in rotation by OnShake; Dispose disposes each of
        /// them.
        /// </summary>
        private readonly SoundPlayer[] _shakeSoundEffectInstances;

        /// <summary>
        /// Volatile because OnShake reads it before marshalling to the game thread, so it may be
        /// read on whatever thread delivers accelerometer readings while SetSoundMode writes it
        /// elsewhere.
        /// </summary>
        private volatile bool _soundEnabled = true;

        /// <summary>
        /// Touched only inside the callback OnShake marshals to the game thread, which keeps the
        /// rotation index consistent.
        /// </summary>
        private int _nextShakeSoundIndex;

        /// <summary>
        /// When true, tapping the pig raises BreakPiggyBank instead of BuyBreakPiggyBank, and the
        /// break button is made untouchable.
        /// </summary>
        private bool _breakMode;

        /// <summary>
        /// Null until the await in OnShow completes; Dispose checks for that before stopping it.
        /// </summary>
        private IAccelerometer _accelerometer;

        /// <summary>
        /// Lives under _tooltipContainer and starts hidden; ApplyBenefits fills it and makes the
        /// tell-me button toggle it.
        /// </summary>
        private readonly BenefitsTooltip _benefitsTooltip;

        /// <summary>
        /// Used to hold a modal touch exclusivity on the tell-me button while the tooltip is open;
        /// its Canceled event closes the tooltip again.
        /// </summary>
        private readonly TouchHook _touchHook;

        /// <summary>
        /// Set once by SetSmallState and never cleared; DefaultPig, Increase, Hide and
        /// SetupMoreCoins choose their state-machine events by it.
        /// </summary>
        private bool _isSmallState;

        /// <summary>
        /// Remembers that ShowWobble was called so DefaultPig can replay it and Increase and Hide
        /// can hide it.
        /// </summary>
        private bool _isWobbleVisible;

        /// <summary>
        /// Set by SetupMoreCoins; switches DefaultPig and Increase to the more-coins variants of
        /// the PigRoot events.
        /// </summary>
        private bool _moreCoins;

        /// <summary>
        /// Gate for TryClose; Increase clears it for the length of its animation so the popup
        /// cannot close mid-sequence.
        /// </summary>
        private bool _canClose;

        /// <summary>
        /// Static, so only the first instance constructed requests the owned content manager for
        /// "Popups/PiggyBank"; every later instance finds it already set and reuses it.
        /// </summary>
        private static IDisposable _piggyBankPopupsRetainToken;

        /// <summary>
        /// The protected scene fields below are filled in InitializeComponents by id lookups in the
        /// scene tree.
        /// </summary>
        protected SceneObject _pigRoot;
        protected SceneObject _tooltipContainer;
        protected SoundEffectSceneObject _shake;
        protected SceneObject _wobble;
        protected SceneObject _arm;
        protected TextSceneObject _pigCoin;
        protected SpriteSceneObject _wasLine;
        protected SceneObject _centerOfPiggy;
        protected TextSceneObject _wasValueTxt;
        protected SpriteSceneObject _wasObject;
        protected TextSceneObject _percentageTxt;
        protected TextSceneObject _percentageTxtBack;
        protected SceneObject _txt;
        protected SceneObject _instrTxt;
        protected Button _breakBtn;
        protected Button _pigBtn;
        protected Button _closeBtn;
        protected SceneObject _pig;
        protected SceneObject _universe;
        protected TextSceneObject _trsTxt1;
        protected TextSceneObject _trsTxt2;
        protected Button _tellMeBtn;
        protected SceneObject _trsIcon;
        protected TextSceneObject _coinTxt;
        protected TextSceneObject _breakBtnTxt;
        /// <summary>
        /// Holds every sprite with id "masker" under _instrTxt, not only the first.
        /// </summary>
        protected IReadOnlyCollection<SpriteSceneObject> _instrTxtmasker;
        protected MultilineTextSceneObject _line1Txt;

        /// <summary>
        /// The body subscribes to _closeBtn, _breakBtn and _pigBtn and uses _tooltipContainer, so
        /// InitializeComponents must already have set those fields before it runs.
        /// </summary>
        public BuyBreakPiggyBankPopup(SceneObject rootSceneObject, 
            IAccelerometerFactory acceelerometerFactory, 
            IVibrationService vibrationService,
            UIFactory uiFactory,
            Navigator navigator,
            NavigationStack navigationStack,
            ResourceManager resourceManager) : base(rootSceneObject)
        {
            _acceelerometerFactory = acceelerometerFactory;
            _vibrationService = vibrationService;

            // Close goes through TryClose so the _canClose gate set by Increase also applies to
            // the close button.
            _closeBtn.Clicked += TryClose;
            // The break button always raises BuyBreakPiggyBank; break mode is handled by
            // SetBreakMode making this button untouchable.
            _breakBtn.Clicked += () => BuyBreakPiggyBank();
            _pigBtn.Clicked += OnPigClicked;

            // create sound effects
            var sfxShake = ContentManager.Load<SoundResource>("pig - shake 1.ogg");
            // Players are created on Game.Platform from one loaded resource; OnShake steps through
            // them in order.
            _shakeSoundEffectInstances = new SoundPlayer[5];
            
            for (int i = 0; i < this._shakeSoundEffectInstances.Length; ++i)
            {
                this._shakeSoundEffectInstances[i] = new SoundPlayer(Game.Platform, sfxShake);
            }
            
            // The tooltip is created, parented under the container, then hidden, so it is in the
            // scene but invisible until toggled.
            _benefitsTooltip = uiFactory.CreateAndInitialize<BenefitsTooltip>();
            this._tooltipContainer.AddChild(_benefitsTooltip);

            _benefitsTooltip.Tooltip_HideElements();

            // The hook runs on the platform's game thread environment, the same one OnShake
            // marshals to.
            _touchHook = new TouchHook("BuyBreakPiggyBankPopup", navigator, navigationStack,
                                       rootSceneObject.Game.Platform.GameThreadEnvironment);

            _canClose = true;

            // A null check on a static field: the token survives this instance and is requested
            // only when no earlier instance has set it.
            if (_piggyBankPopupsRetainToken == null)
            {
                _piggyBankPopupsRetainToken = resourceManager.GetOwnedContentManager("Popups/PiggyBank");
            }
        }
        
        /// <summary>
        /// Builds a toggle whose "on" action shows the tooltip and makes the tell-me button modally
        /// exclusive, and whose "off" action hides it and releases the hook; the tell-me button
        /// flips it and a canceled touch forces it off.
        /// </summary>
        public void ApplyBenefits(BenefitType[] benefits)
        {
            _benefitsTooltip.ApplyBenefits(benefits);
            _benefitsToggle = new ToggleAction(() =>
                {
                    _benefitsTooltip.Tooltip_ShowElements();
                    _touchHook.Add(ExclusivityState.Modal, _tellMeBtn);
                },
                                      () =>
                                      {
                                          _benefitsTooltip.Tooltip_HideElements();
                                          _touchHook.Remove();
                                      });
            _tellMeBtn.Clicked += _benefitsToggle.Toggle;
            
            // When the touch hook reports a cancel, the toggle is turned off, which hides the
            // tooltip and removes the hook.
            _touchHook.Canceled += () => _benefitsToggle.ToggleOff();

            // Posts ShowMore to the text block once benefits are available.
            Txt_ShowMore();
        }

        /// <summary>
        /// Cost is formatted with the invariant culture and two decimals, e.g. cost 4.5 becomes
        /// "$4.50" whatever the device locale; amount uses the comma-separated helper.
        /// </summary>
        public void SetAmountAndCost(double amount, double cost)
        {
            _pigCoin.Text = amount.ToCommaSeparatedString();
            _coinTxt.Text = String.Format(CultureInfo.InvariantCulture, "${0:F2}", cost);
        }

        /// <summary>
        /// Records the visibility before posting the event so later resets and hides know to
        /// include the wobble.
        /// </summary>
        public void ShowWobble()
        {
            _isWobbleVisible = true;
            Wobble_SchowWobble();
        }

        /// <summary>
        /// Only stores the flag and toggles the break button; the pig button's behaviour changes
        /// through OnPigClicked reading _breakMode.
        /// </summary>
        public void SetBreakMode(bool breakMode)
        {
            _breakMode = breakMode;

            this._breakBtn.IsTouchable = !this._breakMode;
        }

        public void SetSoundMode(bool enabled)
        {
            this._soundEnabled = enabled;
        }

        /// <summary>
        /// Fixed one-second vibration; Dispose cancels any vibration still running.
        /// </summary>
        public void Vibrate()
        {
            _vibrationService.Vibrate(TimeSpan.FromSeconds(1));
        }

        /// <summary>
        /// Async void, so callers cannot await it; the accelerometer is attached only after the
        /// factory's task completes, and AlignText runs only after that.
        /// </summary>
        public override async void OnShow()
        {
            // Every shake reported by the detector goes to OnShake, which plays a sound only when
            // sound is enabled.
            var shakeDetector = new ShakeDetector(300);
            shakeDetector.Shake += this.OnShake;

            // set up accelerometer
            this._accelerometer = await this._acceelerometerFactory.Create();
            this._accelerometer.CurrentValueChanged += shakeDetector.ProcessReading;
            // Readings flow accelerometer → ShakeDetector.ProcessReading → Shake → OnShake.
            this._accelerometer.Start();

            // Runs after the awaited accelerometer creation, so it measures whatever balance text
            // SetupMoreCoins or the scene has set by then.
            AlignText();
        }

        /// <summary>
        /// In small state it replays the small pig phase, the wobble if shown, the matching
        /// more-coins or plain PigRoot layout, the instruction and text blocks and the raised break
        /// button; otherwise it resets only the pig.
        /// </summary>
        public void DefaultPig()
        {
            if (_isSmallState)
            {
                this.Pig_PigSmallPhase1();

                if (_isWobbleVisible)
                {
                    this.ShowWobble();
                }
                
                if (_moreCoins)
                {
                    this.PigRoot_DefaultMoreCoinsSmall();
                    InstrTxt_ShowMoreCoins();
                }
                else
                {
                    this.PigRoot_DefaultSmall();
                }
                
                InstrTxt_ShowBreakItNowIntro();
                Txt_ShowMore();
                this.BreakBtn_Up();
            }
            else
            {
                this.Pig_Default();
            }
        }

        /// <summary>
        /// Marks small state first so later calls take the small branches, then posts the small
        /// PigRoot, small pig phase and more-coins button events.
        /// </summary>
        public void SetSmallState()
        {
            _isSmallState = true;
            PigRoot_DefaultSmall();
            Pig_PigSmallPhase1();
            PigRoot_DefaultMoreCoinsBigButton();
        }

        /// <summary>
        /// Does nothing outside small state. Otherwise it locks closing and both buttons, hides the
        /// small layout, wobble, instructions and text, waits for the pig to be in PigSmallPhase2,
        /// posts animIncreasing, waits that state's enter-action duration, then unlocks closing and
        /// the buttons.
        /// </summary>
        public async Task Increase()
        {
            if (!_isSmallState)
                return;

            _canClose = false;
            _closeBtn.Visible = false;

            // Both buttons stay untouchable for the whole sequence so neither event can be raised
            // mid-animation; they are re-enabled at the end even if SetBreakMode had disabled the
            // break button.
            this._breakBtn.IsTouchable = false;
            this._pigBtn.IsTouchable = false;
            
            if (_moreCoins)
                this.PigRoot_DefaultMoreCoinsSmallHide();
            else
                this.PigRoot_HideSmall();
            this.BreakBtn_Hideup();

            if (_isWobbleVisible)
                this.Wobble_HideWobble();

            this.InstrTxt_HideBreakItNow();

            this.Txt_Hide();

            // The state is found by id on the pig's state machine; its status decides whether to
            // wait for it.
            var pigSmallPhase2State = _pig.StateMachine.FindStateById(FastString.Make("PigSmallPhase2"));

            var animationComplete = new TaskCompletionSource<Unit>();

            // If PigSmallPhase2 is not yet active, animIncreasing is deferred until its enter
            // action reports Done; the task source lets the method await that callback.
            if (pigSmallPhase2State.Status != StateStatus.Active)
            {
                //called right before transitioning
                Action handler = null;
    
                // The handler removes itself first so it fires once, even though EnterAction.Done
                // may be raised again later.
                handler = () =>
                {
                    pigSmallPhase2State.EnterAction.Done -= handler;
                        
                    // The event post and task completion are marshalled so they run in this
                    // popup's context rather than in the Done callback.
                    this.MarshalAsync(() =>
                    {
                        _pig.PostStateMachineEvent(FastString.Make("animIncreasing"));

                        animationComplete.SetResult(Unit.Nothing);
                    });
                };
                
                pigSmallPhase2State.EnterAction.Done += handler;

                await animationComplete.Task;
            }
            else
            {
                this._pig.PostStateMachineEvent(FastString.Make("animIncreasing"));
            }
            
            // Waits for the enter-action duration of the animIncreasing state, truncated to int,
            // before the popup becomes closable again.
            var waitTime = _pig.StateMachine.FindStateById(FastString.Make("animIncreasing")).EnterAction.Duration;
            await GameTimer.Wait((int)waitTime);

            _canClose = true;
            _closeBtn.Visible = true;

            this._breakBtn.IsTouchable = true;
            this._pigBtn.IsTouchable = true;
        }

        /// <summary>
        /// Picks the big or small PigRoot hide by _isSmallState, hides the button, instructions and
        /// text, and hides the wobble only if ShowWobble was used.
        /// </summary>
        public void Hide()
        {
            if (!_isSmallState)
                this.PigRoot_Hide();
            else
                this.PigRoot_HideSmall();
            BreakBtn_Hideup();
            InstrTxt_HideDefault();
            Txt_Hide();

            if (_isWobbleVisible)
                Wobble_HideWobble();
        }
        
        /// <summary>
        /// The IsDisposed guard makes repeated calls harmless; managed resources are released only
        /// when disposing is true, and the base is disposed in every case that passes the guard.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.IsDisposed)
            {
                return;
            }
            
            if (disposing)
            {
                _vibrationService.CancelVibration();
                // Copied to a local and null-checked because OnShow may not have finished creating
                // the accelerometer when the popup is disposed.
                var accelerometer = this._accelerometer;
                if (accelerometer != null)
                {
                    accelerometer.Stop();
                    accelerometer.Dispose();
                }

                for (var i = 0; i < this._shakeSoundEffectInstances.Length; ++i)
                {
                    this._shakeSoundEffectInstances[i].Dispose();
                }
                
                this._touchHook.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The back button uses the same _canClose gate as the close button.
        /// </summary>
        protected override void OnBackButton()
        {
            this.TryClose();
        }

        private void OnPigClicked()
        {
            if (_breakMode)
            {
                BreakPiggyBank();
                return;
            }

            BuyBreakPiggyBank();
        }
        
        /// <summary>
        /// Returns before marshalling when sound is off. Otherwise it plays the next player and
        /// advances the index modulo five: after index 4 comes (4 + 1) % 5 = 0, so a sixth shake
        /// reuses the first player.
        /// </summary>
        private void OnShake()
        {
            if (!this._soundEnabled)
            {
                return;
            }

            ContextMarshaller.Marshal(_pigRoot.Game.Platform.GameThreadEnvironment, () =>
            {
                this._shakeSoundEffectInstances[this._nextShakeSoundIndex].Play();
                this._nextShakeSoundIndex = (this._nextShakeSoundIndex + 1) % this._shakeSoundEffectInstances.Length;
            });
        }
        
        /// <summary>
        /// Enables more-coins mode. The same percentage goes to the front and back text, e.g. 25
        /// gives "25%"; the pig coin shows the promotion balance, replacing the amount set by
        /// SetAmountAndCost, and the "was" text shows the plain balance.
        /// </summary>
        public void SetupMoreCoins(double coinsPercentage, double balance, double promotionBalance)
        {
            this._moreCoins = true;
            this._percentageTxt.Text = this._percentageTxtBack.Text = coinsPercentage.ToCommaSeparatedString() + "%";
            this._pigCoin.Text = promotionBalance.ToCommaSeparatedString();
            this._wasValueTxt.Text = balance.ToCommaSeparatedString();

            // Small state posts only the small more-coins layout; big state also shows the
            // more-coins instruction; both then post the more-coins button event.
            if (_isSmallState)
            {
                this.PigRoot_DefaultMoreCoinsSmall();
            }
            else
            {
                this.PigRoot_DefaultMoreCoinsBig();
                InstrTxt_ShowMoreCoins();
            }
            
            this.PigRoot_DefaultMoreCoinsBigButton();
        }

        /// <summary>
        /// Sizes the strike line to the balance text and shifts the icon, text and line together so
        /// the row sits centred on _centerOfPiggy.
        /// </summary>
        private void AlignText()
        {
            var valueSize = this._wasValueTxt.TextLineRenderer.DimensionSource.CalculateInverseScale(
                _wasValueTxt.TextLineRenderer.DimensionSourceScale,
                this._wasValueTxt.Model.Size,
                _wasValueTxt.TextLineRenderer.TextBounds);

            // Text width in model units, e.g. bounds width 120 with inverse scale X 2 gives 60;
            // with an icon width of 40 the row is 100 wide.
            float width = _wasValueTxt.TextLineRenderer.TextBounds.Width / valueSize.X;
            float wasSize = _wasObject.Model.Size.Width + width;

            // Subtracting this offset moves the icon's X to center − row/2: with center 200 and
            // icon X 160, offset = 160 − (200 − 50) = 10, so the icon moves to 150.
            var offset = new Vector2D(_wasObject.Model.Position.X - (_centerOfPiggy.Model.Position.X - wasSize/2), 0);

            // The line's X scale becomes the text width over the line's own width, e.g. 60 / 30 =
            // 2, so it spans the text; its Y scale is kept.
            var targetDelta = width / _wasLine.Model.Size.Width;

            _wasLine.Model.Scale = new Vector2D(targetDelta, _wasLine.Model.Scale.Y);
            _wasObject.Model.Position -= offset;
            _wasValueTxt.Model.Position -= offset;
            _wasLine.Model.Position -= offset;
        }

        /// <summary>
        /// Closes with Unit.Nothing only while _canClose is true; otherwise the request is silently
        /// ignored.
        /// </summary>
        private void TryClose()
        {
            if (this._canClose) this.DoClose(Unit.Nothing);
        }
        
        /// <summary>
        /// Later lookups search inside earlier results: _txt, _breakBtn and _trsIcon must be found
        /// before their children are. The base implementation runs last, after every field is set.
        /// </summary>
        protected override void InitializeComponents()
        {
            this._pigRoot = _sceneObject.FindById<SceneObject>(FastString.Make("PigRoot"));
            _tooltipContainer = _pigRoot.FindById<SceneObject>(FastString.Make("TooltipContainer"));
            this._shake = _pigRoot.FindById<SoundEffectSceneObject>(FastString.Make("shake"));
            
            this._wobble = _pigRoot.FindById<SceneObject>(FastString.Make("wobble"));
            this._arm = _pigRoot.FindById<SceneObject>(FastString.Make("arm"));
            
            this._pigCoin = _pigRoot.FindById<TextSceneObject>(FastString.Make("PigCoin"));
            
            this._wasLine = _pigRoot.FindById<SpriteSceneObject>(FastString.Make("WasLine"));
            this._centerOfPiggy = _pigRoot.FindById<SceneObject>(FastString.Make("CenterOfPiggy"));
            this._wasValueTxt = _pigRoot.FindById<TextSceneObject>(FastString.Make("WasValueTxt"));
            this._wasObject = _pigRoot.FindById<SpriteSceneObject>(FastString.Make("WasObject"));
            this._percentageTxt = _pigRoot.FindById<TextSceneObject>(FastString.Make("PercentageTxt"));
            this._percentageTxtBack = _pigRoot.FindById<TextSceneObject>(FastString.Make("PercentageTxtBack"));
            
            this._txt = _pigRoot.FindById<SceneObject>(FastString.Make("txt"));
            this._instrTxt = _pigRoot.FindById<SceneObject>(FastString.Make("instrTxt"));

            this._breakBtn = _pigRoot.FindById<Button>(FastString.Make("BreakBtn"));
            this._pigBtn = _pigRoot.FindById<Button>(FastString.Make("PigBtn"));

            this._closeBtn = _pigRoot.FindById<Button>(FastString.Make("CloseBtn"));
            
            this._pig = _pigRoot.FindById<SceneObject>(FastString.Make("Pig"));

            this._universe = _pigRoot.FindById<SceneObject>(FastString.Make("universe"));
            
            // These ids are looked up under the text block, not under PigRoot.
            this._trsTxt1 = _txt.FindById<TextSceneObject>(FastString.Make("TrsTxt1"));
            this._trsTxt2 = _txt.FindById<TextSceneObject>(FastString.Make("TrsTxt2"));

            this._tellMeBtn = _txt.FindById<Button>(FastString.Make("TellMeBtn"));

            this._trsIcon = _txt.FindById<SceneObject>(FastString.Make("TrsIcon"));
            
            // The cost and label texts are children of the break button; SetAmountAndCost writes
            // CoinTxt.
            this._coinTxt = _breakBtn.FindById<TextSceneObject>(FastString.Make("CoinTxt"));
            this._breakBtnTxt = _breakBtn.FindById<TextSceneObject>(FastString.Make("BreakBtnTxt"));

            this._instrTxtmasker = _instrTxt.FindAllById<SpriteSceneObject>(FastString.Make("masker"));

            // Found under _trsIcon, which must itself be set just above.
            this._line1Txt = _trsIcon.FindById<MultilineTextSceneObject>(FastString.Make("Line1Txt"));

            base.InitializeComponents();
        }

        /// <summary>
        /// Only statusPoints and isMaintenance are forwarded to the tooltip.
        /// </summary>
        public void ApplyTotalRewardsSocialView(LoyaltyStatus status, double statusPoints, bool isMaintenance)
        {
            _benefitsTooltip.ApplyTotalRewardsSocialView(statusPoints, isMaintenance);
        }

        public void ApplyTotalRewardsSocialViewOnBreak()
        {
            Txt_Schow();
            // Shows the text block and fills the multiline text with two resource strings joined
            // by CRLF, giving two lines.
            this._line1Txt.Text = AppResources.Popups_lineTxt_PiggyBankWaiting
                                  + "\r\n"
                                  + AppResources.Popups_lineTxt_HigherYourTRSocial;
        }

        /// <summary>
        /// Each method below posts one named event to one scene object's state machine; the names
        /// have to match those defined in the scene resource, including spellings such as "schow".
        /// </summary>
        public void PigRoot_DefaultMoreCoinsBigButton()
        {
            _pigRoot.PostStateMachineEvent(FastString.Make("defaultMoreCoinsBigButton"));
        }
        
        public void PigRoot_DefaultButton()
        {
            _pigRoot.PostStateMachineEvent(FastString.Make("defaultButton"));
        }
        
        public void PigRoot_DefaultSmall()
        {
            _pigRoot.PostStateMachineEvent(FastString.Make("defaultSmall"));
        }
        
        public void PigRoot_Hide()
        {
            _pigRoot.PostStateMachineEvent(FastString.Make("hide"));
        }
        
        public void PigRoot_Schow()
        {
            _pigRoot.PostStateMachineEvent(FastString.Make("schow"));
        }

        public void PigRoot_Default()
        {
            _pigRoot.PostStateMachineEvent(FastString.Make("default"));
        }

        public void PigRoot_DefaultMoreCoinsSmallHide()
        {
            _pigRoot.PostStateMachineEvent(FastString.Make("defaultMoreCoinsSmallHide"));
        }

        public void PigRoot_HideSmall()
        {
            _pigRoot.PostStateMachineEvent(FastString.Make("hideSmall"));
        }

        public void PigRoot_DefaultMoreCoinsSmall()
        {
            _pigRoot.PostStateMachineEvent(FastString.Make("defaultMoreCoinsSmall"));
        }

        public void PigRoot_DefaultMoreCoinsBig()
        {
            _pigRoot.PostStateMachineEvent(FastString.Make("defaultMoreCoinsBig"));
        }

        /// <summary>
        /// Wobble events: ShowWobble uses schow_wobble, while Increase and Hide use hide_wobble.
        /// </summary>
        public void Wobble_Default()
        {
            _wobble.PostStateMachineEvent(FastString.Make("default"));
        }
        
        public void Wobble_HideWobble()
        {
            _wobble.PostStateMachineEvent(FastString.Make("hide_wobble"));
        }
        
        public void Wobble_SchowWobble()
        {
            _wobble.PostStateMachineEvent(FastString.Make("schow_wobble"));
        }

        /// <summary>
        /// Arm events post to the _arm object found under PigRoot.
        /// </summary>
        public void Arm_Default()
        {
            _arm.PostStateMachineEvent(FastString.Make("default"));
        }
        
        public void Arm_Anim()
        {
            _arm.PostStateMachineEvent(FastString.Make("anim"));
        }

        /// <summary>
        /// Txt_Hide is used by Increase and Hide, Txt_ShowMore by ApplyBenefits and DefaultPig, and
        /// Txt_Schow by ApplyTotalRewardsSocialViewOnBreak.
        /// </summary>
        public void Txt_Hide()
        {
            _txt.PostStateMachineEvent(FastString.Make("hide"));
        }
        
        public void Txt_Schow()
        {
            _txt.PostStateMachineEvent(FastString.Make("schow"));
        }
        
        public void Txt_Default()
        {
            _txt.PostStateMachineEvent(FastString.Make("default"));
        }
        
        public void Txt_ShowMoreHide()
        {
            _txt.PostStateMachineEvent(FastString.Make("ShowMoreHide"));
        }
        
        public void Txt_ShowTrs()
        {
            _txt.PostStateMachineEvent(FastString.Make("ShowTrs"));
        }
        
        public void Txt_ShowMore()
        {
            _txt.PostStateMachineEvent(FastString.Make("ShowMore"));
        }

        /// <summary>
        /// Instruction events: ShowMoreCoins is posted by DefaultPig and SetupMoreCoins,
        /// ShowBreakItNowIntro by DefaultPig, HideBreakItNow by Increase and hideDefault by Hide.
        /// </summary>
        public void InstrTxt_Anim()
        {
            _instrTxt.PostStateMachineEvent(FastString.Make("anim"));
        }
        
        public void InstrTxt_HideDefault()
        {
            _instrTxt.PostStateMachineEvent(FastString.Make("hideDefault"));
        }
        
        public void InstrTxt_ShowMoreCoins()
        {
            _instrTxt.PostStateMachineEvent(FastString.Make("ShowMoreCoins"));
        }
        
        public void InstrTxt_Default()
        {
            _instrTxt.PostStateMachineEvent(FastString.Make("default"));
        }
        
        public void InstrTxt_HideBreakItNow()
        {
            _instrTxt.PostStateMachineEvent(FastString.Make("HideBreakItNow"));
        }
        
        public void InstrTxt_ShowBreakItNowIntro()
        {
            _instrTxt.PostStateMachineEvent(FastString.Make("ShowBreakItNowIntro"));
        }
        
        public void InstrTxt_HideStatic()
        {
            _instrTxt.PostStateMachineEvent(FastString.Make("hideStatic"));
        }
        
        public void InstrTxt_ShowBreakItNow()
        {
            _instrTxt.PostStateMachineEvent(FastString.Make("ShowBreakItNow"));
        }

        /// <summary>
        /// BreakBtn_Hideup is posted by Increase and Hide, and BreakBtn_Up by DefaultPig's small
        /// branch; Increase restores only touchability, not the raised state.
        /// </summary>
        public void BreakBtn_Hideup()
        {
            _breakBtn.PostStateMachineEvent(FastString.Make("hideup"));
        }
        
        public void BreakBtn_Up()
        {
            _breakBtn.PostStateMachineEvent(FastString.Make("up"));
        }
        
        public void PigBtn_Up()
        {
            _pigBtn.PostStateMachineEvent(FastString.Make("up"));
        }

        /// <summary>
        /// Increase shows and hides the close button through its Visible property rather than
        /// through these events.
        /// </summary>
        public void CloseBtn_HideBtn()
        {
            _closeBtn.PostStateMachineEvent(FastString.Make("hide_btn"));
        }
        
        public void CloseBtn_Up()
        {
            _closeBtn.PostStateMachineEvent(FastString.Make("up"));
        }

        /// <summary>
        /// Pig events; animIncreasing is both an event name here and a state id that Increase looks
        /// up to read its duration.
        /// </summary>
        public void Pig_Flyingst()
        {
            _pig.PostStateMachineEvent(FastString.Make("flyingst"));
        }
        
        public void Pig_Anim1()
        {
            _pig.PostStateMachineEvent(FastString.Make("anim1"));
        }
        
        public void Pig_Anim2()
        {
            _pig.PostStateMachineEvent(FastString.Make("anim2"));
        }
        
        public void Pig_Anim3()
        {
            _pig.PostStateMachineEvent(FastString.Make("anim3"));
        }
        
        public void Pig_Anim2st()
        {
            _pig.PostStateMachineEvent(FastString.Make("anim2st"));
        }
        
        public void Pig_Default()
        {
            _pig.PostStateMachineEvent(FastString.Make("default"));
        }
        
        public void Pig_Flying()
        {
            _pig.PostStateMachineEvent(FastString.Make("flying"));
        }
        
        public void Pig_AnimIncreasing()
        {
            _pig.PostStateMachineEvent(FastString.Make("animIncreasing"));
        }
        
        public void Pig_Anim1st()
        {
            _pig.PostStateMachineEvent(FastString.Make("anim1st"));
        }
        
        public void Pig_Anim3st()
        {
            _pig.PostStateMachineEvent(FastString.Make("anim3st"));
        }
        
        /// <summary>
        /// Posted by SetSmallState and by DefaultPig's small branch; Increase waits on the
        /// PigSmallPhase2 state rather than posting it.
        /// </summary>
        public void Pig_PigSmallPhase1()
        {
            _pig.PostStateMachineEvent(FastString.Make("PigSmallPhase1"));
        }
        
        public void Pig_DefaultNew()
        {
            _pig.PostStateMachineEvent(FastString.Make("defaultNew"));
        }
        
        public void Pig_PigSmallPhase2()
        {
            _pig.PostStateMachineEvent(FastString.Make("PigSmallPhase2"));
        }
        
        public void Pig_PigSmallPhase3()
        {
            _pig.PostStateMachineEvent(FastString.Make("PigSmallPhase3"));
        }

        /// <summary>
        /// Universe events post to the _universe object found under PigRoot in
        /// InitializeComponents.
        /// </summary>
        public void Universe_Default()
        {
            _universe.PostStateMachineEvent(FastString.Make("default"));
        }
        
        public void Universe_HideSmall()
        {
            _universe.PostStateMachineEvent(FastString.Make("hideSmall"));
        }
        
        public void Universe_Hide()
        {
            _universe.PostStateMachineEvent(FastString.Make("hide"));
        }
    }
}
