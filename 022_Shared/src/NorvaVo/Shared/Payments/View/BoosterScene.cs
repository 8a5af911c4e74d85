/*
 * Drives a booster purchase popup. It binds scene objects by id, fills the buy buttons from a
 * group of booster offers, and reports clicks through BuyButtonClicked and InfoClicked. The offer
 * overload of With sets the booster type, button count and timer that the click handlers and
 * animation ticks read. The other With overloads attach a running booster's countdown and a
 * background image. Visual changes are made by posting named events to each element's state
 * machine, and Dispose removes the handlers attached in the constructor and With(booster).
 */
using Evtero;
using BRITEVEX.Shared.Boosters;
using BRITEVEX.Shared.Boosters.Models;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Resources;
using SYDENOR.Common.UI;
using Evtero.Content;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Graphics;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BRITEVEX.Shared.Payments.View
{
    [SceneResource("Popups/PaymentPage/sceneBooster.object", ScreenConstructor.Booster)]
    public class BoosterScene : UIControl
    {
        #region Fields
        private const int AnimationTimerFirstInterval = 0;
        private const int AnimationTimerInterval = 100;
        private GameTimer _timer;
        private BoosterTypes _boosterType;
        private BoosterBase _booster;
        /// <summary>
        /// Number of buy buttons filled by the last offer With call; the back and info handlers
        /// pick their 2- or 3-button animation from it, and the timer stops once this many buttons
        /// are animated.
        /// </summary>
        private int _btnCount;
        /// <summary>
        /// How many buy buttons have started their light animation; zero marks the first timer
        /// tick, when the caption and back button are animated.
        /// </summary>
        private int _animatedBtns;
        #endregion

        #region Components
        protected SceneObject _boosterCaption;
        protected SceneObject _boosterContent;
        protected SceneObject _timerRibbon;
        protected SceneObject _background;
        protected SpriteSceneObject _backgroundDefault;
        protected Button _infoBtn;
        protected Button _bigAreaBtn;
        protected Button _greenButton1;
        protected MultilineTextSceneObject _benefitDescriptionText;
        protected Button _greenButton2;
        protected Button _boosterBackBtn;
        protected Button _greenButton3;
        protected TextSceneObject _timerSecondTxt;
        protected IReadOnlyCollection<SpriteSceneObject> _boosterCaptioniconHighlight;
        protected IReadOnlyCollection<TextSceneObject> _timerRibbonTimerFirstTxt;
        protected SceneObject _greenButton1ButtonLights;
        protected SceneObject _greenButton2ButtonLights;
        protected SceneObject _boosterBackBtnButtonLights;
        protected SceneObject _greenButton3ButtonLights;
        protected TextSceneObject _greenButton1PriceTxt;
        protected TextSceneObject _greenButton2PriceTxt;
        protected TextSceneObject _greenButton3PriceTxt;
        protected TextSceneObject _greenButton1DaysCountTxt;
        protected TextSceneObject _greenButton2DaysCountTxt;
        protected TextSceneObject _boosterBackBtnDaysCountTxt;
        protected TextSceneObject _greenButton3DaysCountTxt;
        #endregion

        /// <summary>
        /// Both events start with an empty handler, so they can be invoked without a null check.
        /// </summary>
        public event Action<Option<BoostersData>> BuyButtonClicked = param0 => { };
        public event Action<string> InfoClicked = param0 => { };

        /// <summary>
        /// The info button and the large area button share one handler, so a tap on either hides
        /// the buy buttons; Dispose removes these three subscriptions.
        /// </summary>
        public BoosterScene(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            _infoBtn.Clicked += InfoBtnOnClicked;
            _bigAreaBtn.Clicked += InfoBtnOnClicked;
            _boosterBackBtn.Clicked += BoosterBackBtnOnClicked;
        }

        /// <summary>
        /// Sets up the popup for one booster type from offers grouped by that type. Buttons are
        /// filled in ascending cost, so the cheapest offer lands on GreenButton1. The description
        /// text, however, comes from the group's first element in its given order, not the sorted
        /// one.
        /// </summary>
        public BoosterScene With(IGrouping<BoosterTypes, Option<BoostersData>> boosterOptions, int animDelay)
        {
            // A new timer is created on each call; for animDelay 50 it is given 0 and 100 + 50 =
            // 150.
            _timer = new GameTimer(AnimationTimerFirstInterval, AnimationTimerInterval + animDelay);
            _timer.Elapsed += TimerOnElapsed;
            // Group sizes other than 2 or 3 post no layout event.
            InitButtons(boosterOptions.Count());

            _boosterType = boosterOptions.Key;
            // Reset before the loop, which pre-increments it to form 1-based ids; after three
            // offers it holds 3.
            _btnCount = 0;

            foreach (var option in boosterOptions.OrderBy(bo => bo.cost))
            {
                var greenButton = FindById<Button>(string.Format("GreenButton{0}", ++_btnCount));
                var currentOption = option;
                // Each lambda captures its own copy of the offer, so every button reports the
                // option it shows.
                greenButton.Clicked += () => BuyButtonClicked.Invoke(currentOption);
                var daysCountTxt = greenButton.FindById<TextSceneObject>("DaysCountTxt");
                // Duration is divided by 86400, the seconds in a day, with integer truncation:
                // 259200 gives 3 and 200000 gives 2.
                daysCountTxt.Text = string.Format(AppResources.BoosterScene_timer_Days, (int) option.skuData.data.duration/86400);
                var priceTxt = greenButton.FindById<TextSceneObject>("PriceTxt");
                // The price is a dollar sign followed by the cost formatted with
                // ToCommaSeparatedStringWithFractional.
                priceTxt.Text = string.Format("${0}", option.cost.ToCommaSeparatedStringWithFractional());
            }

            // Started only after all buttons are filled, so the ticks find their texts and lights
            // in place.
            _timer.Start();

            // ElementAt(0) throws on an empty group; this one offer's multiplier and level digit
            // describe every button.
            var data = boosterOptions.ElementAt(0).skuData.data;
            // Booster types other than these two get no caption event or description text and
            // return the scene unchanged.
            switch (_boosterType)
            {
                case BoosterTypes.LevelBlast:
                    _benefitDescriptionText.Text = string.Format(AppResources.BoosterScene_info_GetXYourLevelUpBonus, data.multiplier.ToCommaSeparatedStringWithFractional(), data.levelLastDigit);
                    return AsLevelBlast();
                case BoosterTypes.WhiteWedgeBonanza:
                    _benefitDescriptionText.Text = string.Format(AppResources.BoosterScene_info_TheWhiteWedgeIsWorth, data.multiplier.ToCommaSeparatedStringWithFractional());
                    return AsWhiteWedgeBonanza();
            }

            return this;
        }

        /// <summary>
        /// Attaches a running booster. With time left, it shows the timer ribbon intro and
        /// subscribes to the booster's tick and finish events. A booster with no time left is still
        /// stored, but nothing is shown or subscribed. Storing it lets Dispose unsubscribe.
        /// </summary>
        public BoosterScene With(BoosterBase booster)
        {
            _booster = booster;
            if (booster.LeftTime > 0)
            {
                TimerRibbon_ShowIntro();
                booster.TimerElapsed += OnBoosterTimerElapsed;
                booster.Finished += OnBoosterFinished;
            }

            return this;
        }

        /// <summary>
        /// Adds an image read from the stream as a child of the background, sized to the
        /// background's model. A null or zero-length stream, or a texture that reads as null,
        /// leaves the scene unchanged.
        /// </summary>
        public BoosterScene With(Stream stream)
        {
            if (stream == null || stream.Length <= 0)
            {
                return this;
            }
            
            var texture2D = TextureReader.ReadTexture(stream, Game.Platform.ContentProviderFactory, Game.Platform);
            if (texture2D != null)
            {
                var spriteFrameSheet = SpriteFrameSheet.Create(texture2D);
                var spriteSceneObject = new SpriteSceneObject(Game, null);
                spriteSceneObject.SpriteFrameSheet = spriteFrameSheet;
                spriteSceneObject.Model.Size = _background.Model.Size;
                // The sprite takes its dimensions from its model, so the size copied from the
                // background above is the size it uses.
                spriteSceneObject.NormalSprite.DimensionSource = DimensionSource.Model;
                _background.AddChild(spriteSceneObject);
            }

            return this;
        }

        /// <summary>
        /// Base disposal runs first, then the handlers from the constructor are removed. The
        /// booster handlers are removed only when With(booster) stored a booster.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            _infoBtn.Clicked -= InfoBtnOnClicked;
            _bigAreaBtn.Clicked -= InfoBtnOnClicked;
            _boosterBackBtn.Clicked -= BoosterBackBtnOnClicked;
            
            if (_booster != null)
            {
                _booster.TimerElapsed -= OnBoosterTimerElapsed;
                _booster.Finished -= OnBoosterFinished;
            }
        }


        #region Components handlers
        /// <summary>
        /// Posts the static layout for two or three buttons; any other count posts nothing.
        /// </summary>
        private void InitButtons(int count)
        {
            switch (count)
            {
                case 2:
                    BoosterContent_Show2ButtonsStatic();
                    break;
                case 3:
                    BoosterContent_Show3ButtonsStatic();
                    break;
            }                       
        }

        /// <summary>
        /// Runs on each booster tick. When at least one full day remains it shows the day count in
        /// the upper-case days format; otherwise it shows the booster's timer string.
        /// </summary>
        private void OnBoosterTimerElapsed()
        {
            _timerSecondTxt.Text = _booster.Days > 0
                ? string.Format(AppResources.BoosterScene_timer_Days_upper, _booster.GetDaysString())
                : _booster.GetTimerString();
        }

        /// <summary>
        /// Hides the ribbon and unsubscribes, so a finished booster no longer updates this scene.
        /// </summary>
        private void OnBoosterFinished()
        {
            TimerRibbon_HideElement();
            _booster.TimerElapsed -= OnBoosterTimerElapsed;
            _booster.Finished -= OnBoosterFinished;
        }

        /// <summary>
        /// Brings the buy buttons back with a fade after the info view hid them. The 2- or 3-button
        /// variant follows _btnCount, and other counts do nothing.
        /// </summary>
        private void BoosterBackBtnOnClicked()
        {
            switch (_btnCount)
            {
                case 2:
                    BoosterContent_Show2ButttonsFadeIn();
                    break;
                case 3:
                    BoosterContent_Show3ButttonsFadeIn();
                    break;
            }   
        }

        /// <summary>
        /// Raises InfoClicked with the string that ToLowerString gives for the booster type. It
        /// then hides the 2 or 3 buy buttons to match _btnCount.
        /// </summary>
        private void InfoBtnOnClicked()
        {
            InfoClicked(_boosterType.ToLowerString());
            switch (_btnCount)
            {
                case 2:
                    BoosterContent_Hide2Buttons();
                    break;
                case 3:
                    BoosterContent_Hide3Buttons();
                    break;
            }
        }

        /// <summary>
        /// Posts the static Level Blast caption; the animated one follows on the first timer tick.
        /// </summary>
        private BoosterScene AsLevelBlast()
        {
            BoosterCaption_ShowLevelBlastStatic();
            return this;
        }

        private BoosterScene AsWhiteWedgeBonanza()
        {
            BoosterCaption_ShowBonanzaStatic();
            return this;
        }

        /// <summary>
        /// One button is animated per tick. With 3 buttons, tick 1 starts the caption and
        /// back-button lights and animates button 1. Ticks 2 and 3 animate buttons 2 and 3. Tick 4
        /// finds _animatedBtns equal to _btnCount and stops the timer.
        /// </summary>
        private void TimerOnElapsed()
        {
            if(_animatedBtns == 0)
            {
                StartLabelAnimation();
                BoosterBackBtnButtonLights_StartAnimation();
            }

            if(_animatedBtns < _btnCount)
            {
                StartButtonAnimation(++_animatedBtns);
            }
            else
            {
                _timer.Stop();
            }
        }

        /// <summary>
        /// Activates the back button and posts the animated caption event matching the static one
        /// chosen in With; other booster types get no caption event.
        /// </summary>
        private void StartLabelAnimation()
        {
            _boosterBackBtn.Active = true;
            BoosterBackBtnButtonLights_StartAnimation();
            switch (_boosterType)
            {
                case BoosterTypes.LevelBlast:
                    BoosterCaption_ShowLevelBlast();
                    break;
                case BoosterTypes.WhiteWedgeBonanza:
                    BoosterCaption_ShowBonanza();
                    break;
            }
        }

        /// <summary>
        /// The index is 1-based and forms the same GreenButton id used in With; a missing button is
        /// skipped.
        /// </summary>
        private void StartButtonAnimation(int index)
        {
            var greenButton = FindById<Button>(string.Format("GreenButton{0}", index));
            if (greenButton == null)
            {
                return;
            }
            var buttonLights = greenButton.FindById<SceneObject>("ButtonLights");
            buttonLights.PostStateMachineEvent("StartAnimation");
        }
        #endregion

        #region UI Proxies
        #region BoosterCaption
        /// <summary>
        /// Each proxy posts one event, named by a string, to its element's state machine; that
        /// string, spelled exactly as here, is what selects the transition.
        /// </summary>
        public void BoosterCaption_ShowBonanza() { _boosterCaption.StateMachine.PostEvent(new ParamEvent<FastString>("ShowBonanza")); }
        public void BoosterCaption_ShowLevelBlast() { _boosterCaption.StateMachine.PostEvent(new ParamEvent<FastString>("ShowLevelBlast")); }
        public void BoosterCaption_ShowLevelBlastStatic() { _boosterCaption.StateMachine.PostEvent(new ParamEvent<FastString>("ShowLevelBlastStatic")); }
        public void BoosterCaption_ShowBonanzaStatic() { _boosterCaption.StateMachine.PostEvent(new ParamEvent<FastString>("ShowBonanzaStatic")); }
        #endregion

        #region BoosterContent
        /// <summary>
        /// Hide events are posted by the info handler and FadeIn events by the back handler; the
        /// Static variants are posted by InitButtons.
        /// </summary>
        public void BoosterContent_Hide3Buttons() { _boosterContent.StateMachine.PostEvent(new ParamEvent<FastString>("Hide3Buttons")); }
        public void BoosterContent_Show3ButtonsStatic() { _boosterContent.StateMachine.PostEvent(new ParamEvent<FastString>("Show3ButtonsStatic")); }
        public void BoosterContent_Show3ButttonsFadeIn() { _boosterContent.StateMachine.PostEvent(new ParamEvent<FastString>("Show3ButttonsFadeIn")); }
        public void BoosterContent_Show2ButtonsStatic() { _boosterContent.StateMachine.PostEvent(new ParamEvent<FastString>("Show2ButtonsStatic")); }
        public void BoosterContent_Show2ButttonsFadeIn() { _boosterContent.StateMachine.PostEvent(new ParamEvent<FastString>("Show2ButttonsFadeIn")); }
        public void BoosterContent_Hide2Buttons() { _boosterContent.StateMachine.PostEvent(new ParamEvent<FastString>("Hide2Buttons")); }
        #endregion

        #region GreenButton1ButtonLights
        public void GreenButton1ButtonLights_StartAnimation() { _greenButton1ButtonLights.StateMachine.PostEvent(new ParamEvent<FastString>("StartAnimation")); }
        public void GreenButton1ButtonLights_HideAnimation() { _greenButton1ButtonLights.StateMachine.PostEvent(new ParamEvent<FastString>("HideAnimation")); }
        #endregion

        #region GreenButton2ButtonLights
        public void GreenButton2ButtonLights_StartAnimation() { _greenButton2ButtonLights.StateMachine.PostEvent(new ParamEvent<FastString>("StartAnimation")); }
        public void GreenButton2ButtonLights_HideAnimation() { _greenButton2ButtonLights.StateMachine.PostEvent(new ParamEvent<FastString>("HideAnimation")); }
        #endregion

        #region BoosterBackBtnButtonLights
        public void BoosterBackBtnButtonLights_StartAnimation() { _boosterBackBtnButtonLights.StateMachine.PostEvent(new ParamEvent<FastString>("StartAnimation")); }
        public void BoosterBackBtnButtonLights_HideAnimation() { _boosterBackBtnButtonLights.StateMachine.PostEvent(new ParamEvent<FastString>("HideAnimation")); }
        #endregion

        #region GreenButton3ButtonLights
        public void GreenButton3ButtonLights_StartAnimation() { _greenButton3ButtonLights.StateMachine.PostEvent(new ParamEvent<FastString>("StartAnimation")); }
        public void GreenButton3ButtonLights_HideAnimation() { _greenButton3ButtonLights.StateMachine.PostEvent(new ParamEvent<FastString>("HideAnimation")); }
        #endregion

        #region TimerRibbon
        /// <summary>
        /// Posted when the booster finishes; ShowIntro is posted from With(booster).
        /// </summary>
        public void TimerRibbon_HideElement() { _timerRibbon.StateMachine.PostEvent(new ParamEvent<FastString>("HideElement")); }
        public void TimerRibbon_ShowLoop() { _timerRibbon.StateMachine.PostEvent(new ParamEvent<FastString>("ShowLoop")); }
        public void TimerRibbon_ShowIntro() { _timerRibbon.StateMachine.PostEvent(new ParamEvent<FastString>("ShowIntro")); }
        #endregion
        #endregion

        #region Component Initialization
        /// <summary>
        /// Resolves the components by id. Top-level elements come from the root, buttons and the
        /// description from BoosterContent, the timer text from TimerRibbon, and the lights, price
        /// and day texts from each button. Nested lookups use their parent's field, so each parent
        /// must be assigned before its children. Base initialization runs last.
        /// </summary>
        protected override void InitializeComponents()
        {
            this._boosterCaption = base._sceneObject.FindById<SceneObject>(FastString.Make("BoosterCaption"));
            this._boosterContent = base._sceneObject.FindById<SceneObject>(FastString.Make("BoosterContent"));
            this._timerRibbon = base._sceneObject.FindById<SceneObject>(FastString.Make("TimerRibbon"));
            this._background = base._sceneObject.FindById<SceneObject>(FastString.Make("Background"));
            this._backgroundDefault = base._sceneObject.FindById<SpriteSceneObject>(FastString.Make("BackgroundDefault"));
            this._infoBtn = this._boosterContent.FindById<Button>(FastString.Make("InfoBtn"));
            this._bigAreaBtn = this._boosterContent.FindById<Button>(FastString.Make("BigAreaBtn"));
            this._greenButton1 = this._boosterContent.FindById<Button>(FastString.Make("GreenButton1"));
            this._benefitDescriptionText = this._boosterContent.FindById<MultilineTextSceneObject>(FastString.Make("BenefitDescriptionText"));
            this._greenButton2 = this._boosterContent.FindById<Button>(FastString.Make("GreenButton2"));
            this._boosterBackBtn = this._boosterContent.FindById<Button>(FastString.Make("BoosterBackBtn"));
            this._greenButton3 = this._boosterContent.FindById<Button>(FastString.Make("GreenButton3"));
            this._timerSecondTxt = this._timerRibbon.FindById<TextSceneObject>(FastString.Make("TimerSecondTxt"));
            this._boosterCaptioniconHighlight = this._boosterCaption.FindAllById<SpriteSceneObject>(FastString.Make("iconHighlight"));
            this._timerRibbonTimerFirstTxt = this._timerRibbon.FindAllById<TextSceneObject>(FastString.Make("TimerFirstTxt"));
            this._greenButton1ButtonLights = this._greenButton1.FindById<SceneObject>(FastString.Make("ButtonLights"));
            this._greenButton2ButtonLights = this._greenButton2.FindById<SceneObject>(FastString.Make("ButtonLights"));
            this._boosterBackBtnButtonLights = this._boosterBackBtn.FindById<SceneObject>(FastString.Make("ButtonLights"));
            this._greenButton3ButtonLights = this._greenButton3.FindById<SceneObject>(FastString.Make("ButtonLights"));
            this._greenButton1PriceTxt = this._greenButton1.FindById<TextSceneObject>(FastString.Make("PriceTxt"));
            this._greenButton2PriceTxt = this._greenButton2.FindById<TextSceneObject>(FastString.Make("PriceTxt"));
            this._greenButton3PriceTxt = this._greenButton3.FindById<TextSceneObject>(FastString.Make("PriceTxt"));
            this._greenButton1DaysCountTxt = this._greenButton1.FindById<TextSceneObject>(FastString.Make("DaysCountTxt"));
            this._greenButton2DaysCountTxt = this._greenButton2.FindById<TextSceneObject>(FastString.Make("DaysCountTxt"));
            this._boosterBackBtnDaysCountTxt = this._boosterBackBtn.FindById<TextSceneObject>(FastString.Make("DaysCountTxt"));
            this._greenButton3DaysCountTxt = this._greenButton3.FindById<TextSceneObject>(FastString.Make("DaysCountTxt"));
            base.InitializeComponents();
        }
        #endregion
    }
}
