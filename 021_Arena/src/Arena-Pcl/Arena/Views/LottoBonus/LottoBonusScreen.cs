/*
 * Drives a lotto-style bonus popup: it binds named scene objects, colours twenty balls and a
 * finish ball by their multipliers, lays out the result and promotion texts, and reports button
 * presses as events. InitializeComponents resolves every widget through its parent, and the
 * constructor relies on those fields to hook up the buttons and the balance-indication hooks of
 * the base class. A caller first passes the multipliers to SetInitialValues, then drives the
 * animation through the small public methods that each post one named event to one object's state
 * machine. Shuffle is raised by the shuffle button, and Finished is raised by the close button,
 * the share button or the back button. The finish ball's colour state is stored by
 * SetInitialValues and applied later by SetColorToFinishBall.
 */
namespace BRITEVEX.Arena.Arena.LottoBonus
{
    using Evtero.Scene;
    using Evtero.SceneV2.Widgets;
    using DynamicConfig;
    using SYDENOR.Common;
    using SYDENOR.Common.UI;
    using BRITEVEX.Shared;
    using BRITEVEX.Shared.Common.Views;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System;
    using Evtero;
    using Evtero.Ext;
    using Vector2D = Evtero.Vector2D;
    using Evtero.Events;

    [SceneResource("LottoBonus/scene@.object", ScreenConstructor.ExplicitConstructor)]
    public class LottoBonusScreen : BalanceIndicationPopupBase<Unit>
    {
        /// <summary>
        /// Names of colour states posted to ball state machines; GetColorState chooses one of them
        /// from a multiplier, and the TextColors_ and BallBase_ wrappers post them directly.
        /// </summary>
        const string ShowGoldKey = "ShowGold";
        const string ShowGreenKey = "ShowGreen";
        const string ShowPinkKey = "ShowPink";
        const string ShowPurpleKey = "ShowPurple";
        const string ShowPaleGreenKey = "ShowPaleGreen";
        const string ShowBlueKey = "ShowBlue";
        const string ShowBlueVioletKey = "ShowBlueViolet";
        const string ShowWhiteKey = "ShowWhite";

        /// <summary>
        /// Child ids looked up inside each ball object: the base and text-colour layers, their
        /// optional finish-only twins, and the holder that receives the LottoBallAnimation.
        /// </summary>
        const string BallBaseKey = "BallBase";
        const string BallBaseFinishKey = "BallBaseFinish";
        const string BallTextAnimationKey = "TextAnimation";
        const string TextColorsKey = "TextColors";
        const string TextColorsFinishKey = "TextColorsFinish";

        /// <summary>
        /// Stored by the constructor and used by CanCancel and Dispose to add this screen to, or
        /// remove it from, the navigation stack.
        /// </summary>
        readonly NavigationStack _navigationStack;
        /// <summary>
        /// Used only by SetInitialValues to create one LottoBallAnimation per ball.
        /// </summary>
        readonly UIFactory _uiFactory;

        protected SceneObject _sound_money;
        protected SceneObject _money;
        protected SceneObject _lottobonus;
        protected SceneObject _finishPopup;
        protected SceneObject _shufflePopup;
        protected SceneObject _globeMc;
        protected SceneObject _crossedLine;
        protected Button _closeBtn;
        protected TextSceneObject _spwcialBonusLabelTxt;
        protected TextSceneObject _leftValueTxt;
        protected TextSceneObject _rightValueTxt;
        protected SceneObject _coin;
        protected Button _shareBtn;
        protected SceneObject _rectWidth;
        protected TextSceneObject _bonusValueTxt;
        protected Button _shuffleBtn;
        protected SceneObject _ballIntroSound;
        protected SceneObject _blackShadow;
        protected SceneObject _ballFinish;
        protected SceneObject _ball12Animation;
        protected SceneObject _ball11Animation;
        protected SceneObject _ball14Animation;
        protected SceneObject _ball13Animation;
        protected SceneObject _ball16Animation;
        protected SceneObject _ball15Animation;
        protected SceneObject _ball18Animation;
        protected SceneObject _ball17Animation;
        protected SceneObject _ball20Animation;
        protected SceneObject _ball19Animation;
        protected SceneObject _ball9Animation;
        protected SceneObject _ball10Animation;
        protected SceneObject _ball7Animation;
        protected SceneObject _ball8Animation;
        protected SceneObject _ball5Animation;
        protected SceneObject _ball6Animation;
        protected SceneObject _ball3Animation;
        protected SceneObject _ball4Animation;
        protected SceneObject _ball1Animation;
        protected SceneObject _ball2Animation;
        protected SceneObject _sphereWidth;
        protected SceneObject _lottoBanner;
        protected SceneObject _textColors;
        protected SceneObject _ballBase;
        protected MultilineTextSceneObject _contentTxt;
        protected TextSceneObject _titleTxt;
        /// <summary>
        /// Each ball's TextAnimation child, resolved in InitializeComponents with the same id that
        /// SetInitialValues uses to find where the LottoBallAnimation goes.
        /// </summary>
        protected SceneObject _ball12AnimationTextAnimation;
        protected SceneObject _ball11AnimationTextAnimation;
        protected SceneObject _ball14AnimationTextAnimation;
        protected SceneObject _ball13AnimationTextAnimation;
        protected SceneObject _ball16AnimationTextAnimation;
        protected SceneObject _ball15AnimationTextAnimation;
        protected SceneObject _ball18AnimationTextAnimation;
        protected SceneObject _ball17AnimationTextAnimation;
        protected SceneObject _ball20AnimationTextAnimation;
        protected SceneObject _ball19AnimationTextAnimation;
        protected SceneObject _ball9AnimationTextAnimation;
        protected SceneObject _ball10AnimationTextAnimation;
        protected SceneObject _ball7AnimationTextAnimation;
        protected SceneObject _ball8AnimationTextAnimation;
        protected SceneObject _ball5AnimationTextAnimation;
        protected SceneObject _ball6AnimationTextAnimation;
        protected SceneObject _ball3AnimationTextAnimation;
        protected SceneObject _ball4AnimationTextAnimation;
        protected SceneObject _ball1AnimationTextAnimation;
        protected SceneObject _ball2AnimationTextAnimation;

        /// <summary>
        /// Both events start with an empty delegate, so raising them with no subscriber does not
        /// throw a NullReferenceException.
        /// </summary>
        public event Action Shuffle = delegate { };
        public event Action<bool> Finished = delegate { };

        /// <summary>
        /// Shared by the close button, the share button and the back button; share is true only for
        /// the share button. Both collect buttons are made untouchable before Finished is raised,
        /// so they are already disabled while subscribers handle the result.
        /// </summary>
        void FinishedFlow(bool share)
        {
            _shareBtn.IsTouchable = false;
            _closeBtn.IsTouchable = false;
            Finished(share);
        }

        /// <summary>
        /// Colour state chosen for the selected multiplier; written at the end of SetInitialValues
        /// and read by SetColorToFinishBall.
        /// </summary>
        FastString _finishBallColorState;

        /// <summary>
        /// Write-only switch: true registers this screen with the navigation stack and false
        /// unregisters it. OnShow sets it to false, so the screen starts unregistered until a
        /// caller turns it on.
        /// </summary>
        public bool CanCancel
        {
            set
            {
                if (value)
                {
                    _navigationStack.Register(this);
                }
                else
                {
                    _navigationStack.Unregister(this);
                }
            }
        }
        /// <summary>
        /// Cache behind Balls; filled on the first read.
        /// </summary>
        List<SceneObject> _balls;

        /// <summary>
        /// Built once, on first access, from the ball fields in numeric order, so index 0 is Ball1
        /// and index 19 is Ball20. If it is read before InitializeComponents assigns the fields,
        /// the cached list keeps those null entries for good.
        /// </summary>
        public List<SceneObject> Balls => _balls ?? (_balls = new List<SceneObject>
            {
                _ball1Animation,
                _ball2Animation,
                _ball3Animation,
                _ball4Animation,
                _ball5Animation,
                _ball6Animation,
                _ball7Animation,
                _ball8Animation,
                _ball9Animation,
                _ball10Animation,
                _ball11Animation,
                _ball12Animation,
                _ball13Animation,
                _ball14Animation,
                _ball15Animation,
                _ball16Animation,
                _ball17Animation,
                _ball18Animation,
                _ball19Animation,
                _ball20Animation
            });

        /// <summary>
        /// The finish ball is a separate object and is not part of Balls.
        /// </summary>
        public SceneObject FinishBall => _ballFinish;
        /// <summary>
        /// Integer width of the SphereWidth object's model size.
        /// </summary>
        public int SphereWidth => _sphereWidth.Model.Size.Width;

        public override void OnShow()
        {
            CanCancel = false;
        }

        /// <summary>
        /// For each of the 20 balls in order, creates a LottoBallAnimation through the UI factory,
        /// awaits it, places it under the ball's TextAnimation child, and colours the ball from
        /// multipliers[i]. Each ball's animation is awaited before the next starts. multipliers
        /// therefore needs at least 20 entries, and selectedIndex must be a valid index into it;
        /// otherwise the List indexer throws. Because the method is async void, callers cannot
        /// await it. _finishBallColorState is only set after the last await, so
        /// SetColorToFinishBall should run after this method has finished.
        /// </summary>
        public async void SetInitialValues(double bonusValue, int selectedIndex, List<double> multipliers)
        {
            _bonusValueTxt.Text = bonusValue.ToCommaSeparatedString();

            for (int i = 0; i < Balls.Count; i++)
            {
                var ballAnim = await TaskUtils.Run(() => _uiFactory.CreateAndInitialize<LottoBallAnimation>());
                Balls[i].FindById<SceneObject>(BallTextAnimationKey).AddChild(ballAnim);
                SetInitialBallValues(Balls[i], multipliers[i]);
            }

            // The finish ball uses the selected entry. For example, with selectedIndex 3 and
            // multipliers[3] = 10, it gets ShowPurple both here and in its child layers.
            _finishBallColorState = GetColorState(multipliers[selectedIndex]);

            SetInitialBallValues(FinishBall, multipliers[selectedIndex]);
        }

        /// <summary>
        /// Posts the same colour state to up to four child layers of the ball. BallBase and
        /// TextColors are dereferenced without a null check, so every ball passed in must have
        /// them. The Finish variants use ?. and are skipped when the ball has no such child.
        /// </summary>
        void SetInitialBallValues(ComplexGameComponent ball, double value)
        {
            var state = GetColorState(value);

            var baseObject = ball.FindById<SceneObject>(BallBaseKey);
            baseObject.StateMachine.PostEvent(new ParamEvent<FastString>(state));

            var baseObjectFinish = ball.FindById<SceneObject>(BallBaseFinishKey);
            baseObjectFinish?.StateMachine.PostEvent(new ParamEvent<FastString>(state));

            var textColors = ball.FindById<SceneObject>(TextColorsKey);
            textColors.StateMachine.PostEvent(new ParamEvent<FastString>(state));

            var textColorsFinish = ball.FindById<SceneObject>(TextColorsFinishKey);
            textColorsFinish?.StateMachine.PostEvent(new ParamEvent<FastString>(state));
        }

        /// <summary>
        /// Maps a multiplier to a colour state after Convert.ToInt32 rounds it to the nearest
        /// integer, with halves going to the even neighbour. For example, 4.6 becomes 5 (ShowBlue),
        /// 3.5 becomes 4 (ShowGold) and 2.5 becomes 2, which has no case. Any value without a case,
        /// such as 1, 2 or 100, falls back to ShowBlue, the same state as 5. A value outside the
        /// int range makes Convert.ToInt32 throw OverflowException.
        /// </summary>
        FastString GetColorState(double d)
        {
            var id = Convert.ToInt32(d);
            switch (id)
            {
                case 3:
                    return ShowPinkKey;
                case 4:
                    return ShowGoldKey;
                case 5:
                    return ShowBlueKey;
                case 7:
                    return ShowGreenKey;
                case 10:
                    return ShowPurpleKey;
                case 15:
                    return ShowBlueVioletKey;
                case 25:
                    return ShowPaleGreenKey;
                case 50:
                    return ShowWhiteKey;
            }
            return ShowBlueKey;
        }

        /// <summary>
        /// The back button ends the popup the same way as the close button, with share = false.
        /// </summary>
        protected override void OnBackButton()
        {
            FinishedFlow(false);
        }

        /// <summary>
        /// Posts the stored colour state to the finish ball object itself, not to its child layers
        /// (SetInitialBallValues already coloured those).
        /// </summary>
        public void SetColorToFinishBall()
        {
            FinishBall.StateMachine.PostEvent(new ParamEvent<FastString>(_finishBallColorState));
        }

        /// <summary>
        /// Fills both values, then centres the coin plus the right-hand text inside the left text's
        /// box. For example, with left X = 100, left width = 400, coin width = 40 and right text
        /// width = 160: coinPos = 100 + (400 − 200) / 2 = 200, and the right text starts at 240.
        /// The text is assigned before measuring because GetTextWidth reads the rendered text
        /// bounds.
        /// </summary>
        public void ShowFinishPopup(double bonusValue, double multipliedBonusValue)
        {
            _leftValueTxt.Text = bonusValue.ToCommaSeparatedString();
            _rightValueTxt.Text = multipliedBonusValue.ToCommaSeparatedString() + " Coins";
            float coinPos = _leftValueTxt.Model.Position.X + (_leftValueTxt.Model.Size.Width - (_coin.Model.Size.Width + GetTextWidth(_rightValueTxt))) / 2;
            _coin.Model.Position = new Vector2D(coinPos, _coin.Model.Position.Y);
            _rightValueTxt.Model.Position = new Vector2D(coinPos + _coin.Model.Size.Width, _rightValueTxt.Model.Position.Y);

            // The crossed line is scaled to 1.1 times the left text's width relative to the line's
            // own model width, and placed 5 units past the right edge of the centred left text.
            // For example, with text width 120 and line width 100: scale = 1.32 and X = 100 + (400
            // − 120) / 2 + 120 + 5 = 365.
            var textWidth = GetTextWidth(_leftValueTxt);
            var maxLine = _crossedLine.Model.Size.Width;
            var posLine = _leftValueTxt.Model.Position.X + (_leftValueTxt.Model.Size.Width - textWidth) / 2 + textWidth + 5;
            _crossedLine.Model.Scale = new Vector2D(textWidth / maxLine * 1.1f, 1);
            _crossedLine.Model.Position = new Vector2D(posLine, _crossedLine.Model.Position.Y);

            // The layout is computed before the fade-ins are posted.
            FinishPopup_ShowFadeIn();
            BlackShadow_ShowFadeIn();
        }

        /// <summary>
        /// Has the same effect as the DisableButtons hook set in the constructor, but can be called
        /// from outside.
        /// </summary>
        public void DisableCollectButttons()
        {
            _closeBtn.IsTouchable = false;
            _shareBtn.IsTouchable = false;
        }

        /// <summary>
        /// On-screen text width: the renderer's text bounds multiplied by the object's horizontal
        /// scale.
        /// </summary>
        float GetTextWidth(TextSceneObject tso) => tso.TextLineRenderer.TextBounds.Width * tso.Model.Scale.X;
        /// <summary>
        /// Height of a multiline text: the renderer's text bounds height multiplied by the object's
        /// X scale, as written.
        /// </summary>
        float GetTextHeight(MultilineTextSceneObject tso) => tso.TextRenderer.TextBounds.Height * tso.Model.Scale.X;

        /// <summary>
        /// When both title and text are null or empty, the banner is set to its empty state and no
        /// layout is done. If only one of them is empty, the banner is still shown with that field
        /// blank.
        /// </summary>
        public void SetPromotion(string promotionTitle, string promotionText)
        {
            if (string.IsNullOrEmpty(promotionTitle) && string.IsNullOrEmpty(promotionText))
            {
                LottoBanner_ShowEmpty();
                return;
            }

            _titleTxt.Text = promotionTitle;
            _contentTxt.Text = promotionText;

            LottoBanner_ShowElement();

            // Centres the measured content vertically in its area and sits the title directly
            // above it. For example, with content Y = 50, area height = 200, text height = 80 and
            // title height = 30: yPos = 50 + 60 = 110, so the title Y is 80. Text taller than the
            // area is clamped to the area height, so yPos equals the content Y.
            var areaHeight = _contentTxt.Model.Size.Height;
            var realHeight = Math.Min(areaHeight, GetTextHeight(_contentTxt));
            var yPos = _contentTxt.Model.Position.Y + (areaHeight - realHeight) / 2;

            _titleTxt.Model.Position = new Vector2D(_titleTxt.Model.Position.X, yPos - _titleTxt.Model.Size.Height);
        }

        /// <summary>
        /// Removes the screen from the navigation stack whatever the last CanCancel value was, then
        /// lets the base class dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _navigationStack.Unregister(this);
            base.Dispose(disposing);
        }

        /// <summary>
        /// Resolves every widget by id through its parent: root, then lottobonus, then FinishPopup,
        /// ShufflePopup and globeMc, then the balls, BallFinish and LottoBanner, then their
        /// children. Each parent field is assigned before it is used for a child lookup, so the
        /// statement order matters. The base implementation is called last, after all fields are
        /// set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _sound_money = _sceneObject.FindById<SceneObject>(FastString.Make("sound_money"));
            _money = _sceneObject.FindById<SceneObject>(FastString.Make("money"));
            _lottobonus = _sceneObject.FindById<SceneObject>(FastString.Make("lottobonus"));
            _finishPopup = _lottobonus.FindById<SceneObject>(FastString.Make("FinishPopup"));
            _shufflePopup = _lottobonus.FindById<SceneObject>(FastString.Make("ShufflePopup"));
            _globeMc = _lottobonus.FindById<SceneObject>(FastString.Make("globeMc"));
            _crossedLine = _finishPopup.FindById<SceneObject>(FastString.Make("CrossedLine"));
            _closeBtn = _finishPopup.FindById<Button>(FastString.Make("CloseBtn"));
            _spwcialBonusLabelTxt = _finishPopup.FindById<TextSceneObject>(FastString.Make("SpwcialBonusLabelTxt"));
            _leftValueTxt = _finishPopup.FindById<TextSceneObject>(FastString.Make("LeftValueTxt"));
            _rightValueTxt = _finishPopup.FindById<TextSceneObject>(FastString.Make("RightValueTxt"));
            _coin = _finishPopup.FindById<SceneObject>(FastString.Make("Coin"));
            _shareBtn = _finishPopup.FindById<Button>(FastString.Make("ShareBtn"));
            _rectWidth = _finishPopup.FindById<SceneObject>(FastString.Make("RectWidth"));
            _bonusValueTxt = _shufflePopup.FindById<TextSceneObject>(FastString.Make("BonusValueTxt"));
            _shuffleBtn = _shufflePopup.FindById<Button>(FastString.Make("ShuffleBtn"));
            _ballIntroSound = _globeMc.FindById<SceneObject>(FastString.Make("BallIntroSound"));
            _blackShadow = _globeMc.FindById<SceneObject>(FastString.Make("BlackShadow"));
            _ballFinish = _globeMc.FindById<SceneObject>(FastString.Make("BallFinish"));
            _ball12Animation = _globeMc.FindById<SceneObject>(FastString.Make("Ball12Animation"));
            _ball11Animation = _globeMc.FindById<SceneObject>(FastString.Make("Ball11Animation"));
            _ball14Animation = _globeMc.FindById<SceneObject>(FastString.Make("Ball14Animation"));
            _ball13Animation = _globeMc.FindById<SceneObject>(FastString.Make("Ball13Animation"));
            _ball16Animation = _globeMc.FindById<SceneObject>(FastString.Make("Ball16Animation"));
            _ball15Animation = _globeMc.FindById<SceneObject>(FastString.Make("Ball15Animation"));
            _ball18Animation = _globeMc.FindById<SceneObject>(FastString.Make("Ball18Animation"));
            _ball17Animation = _globeMc.FindById<SceneObject>(FastString.Make("Ball17Animation"));
            _ball20Animation = _globeMc.FindById<SceneObject>(FastString.Make("Ball20Animation"));
            _ball19Animation = _globeMc.FindById<SceneObject>(FastString.Make("Ball19Animation"));
            _ball9Animation = _globeMc.FindById<SceneObject>(FastString.Make("Ball9Animation"));
            _ball10Animation = _globeMc.FindById<SceneObject>(FastString.Make("Ball10Animation"));
            _ball7Animation = _globeMc.FindById<SceneObject>(FastString.Make("Ball7Animation"));
            _ball8Animation = _globeMc.FindById<SceneObject>(FastString.Make("Ball8Animation"));
            _ball5Animation = _globeMc.FindById<SceneObject>(FastString.Make("Ball5Animation"));
            _ball6Animation = _globeMc.FindById<SceneObject>(FastString.Make("Ball6Animation"));
            _ball3Animation = _globeMc.FindById<SceneObject>(FastString.Make("Ball3Animation"));
            _ball4Animation = _globeMc.FindById<SceneObject>(FastString.Make("Ball4Animation"));
            _ball1Animation = _globeMc.FindById<SceneObject>(FastString.Make("Ball1Animation"));
            _ball2Animation = _globeMc.FindById<SceneObject>(FastString.Make("Ball2Animation"));
            _sphereWidth = _globeMc.FindById<SceneObject>(FastString.Make("SphereWidth"));
            _lottoBanner = _globeMc.FindById<SceneObject>(FastString.Make("LottoBanner"));
            // _textColors and _ballBase are the finish ball's layers; the TextColors_ and
            // BallBase_ wrappers below post to them.
            _textColors = _ballFinish.FindById<SceneObject>(FastString.Make(TextColorsKey));
            _ballBase = _ballFinish.FindById<SceneObject>(FastString.Make(BallBaseKey));
            _contentTxt = _lottoBanner.FindById<MultilineTextSceneObject>(FastString.Make("ContentTxt"));
            _titleTxt = _lottoBanner.FindById<TextSceneObject>(FastString.Make("TitleTxt"));
            _ball12AnimationTextAnimation = _ball12Animation.FindById<SceneObject>(FastString.Make(BallTextAnimationKey));
            _ball11AnimationTextAnimation = _ball11Animation.FindById<SceneObject>(FastString.Make(BallTextAnimationKey));
            _ball14AnimationTextAnimation = _ball14Animation.FindById<SceneObject>(FastString.Make(BallTextAnimationKey));
            _ball13AnimationTextAnimation = _ball13Animation.FindById<SceneObject>(FastString.Make(BallTextAnimationKey));
            _ball16AnimationTextAnimation = _ball16Animation.FindById<SceneObject>(FastString.Make(BallTextAnimationKey));
            _ball15AnimationTextAnimation = _ball15Animation.FindById<SceneObject>(FastString.Make(BallTextAnimationKey));
            _ball18AnimationTextAnimation = _ball18Animation.FindById<SceneObject>(FastString.Make(BallTextAnimationKey));
            _ball17AnimationTextAnimation = _ball17Animation.FindById<SceneObject>(FastString.Make(BallTextAnimationKey));
            _ball20AnimationTextAnimation = _ball20Animation.FindById<SceneObject>(FastString.Make(BallTextAnimationKey));
            _ball19AnimationTextAnimation = _ball19Animation.FindById<SceneObject>(FastString.Make(BallTextAnimationKey));
            _ball9AnimationTextAnimation = _ball9Animation.FindById<SceneObject>(FastString.Make(BallTextAnimationKey));
            _ball10AnimationTextAnimation = _ball10Animation.FindById<SceneObject>(FastString.Make(BallTextAnimationKey));
            _ball7AnimationTextAnimation = _ball7Animation.FindById<SceneObject>(FastString.Make(BallTextAnimationKey));
            _ball8AnimationTextAnimation = _ball8Animation.FindById<SceneObject>(FastString.Make(BallTextAnimationKey));
            _ball5AnimationTextAnimation = _ball5Animation.FindById<SceneObject>(FastString.Make(BallTextAnimationKey));
            _ball6AnimationTextAnimation = _ball6Animation.FindById<SceneObject>(FastString.Make(BallTextAnimationKey));
            _ball3AnimationTextAnimation = _ball3Animation.FindById<SceneObject>(FastString.Make(BallTextAnimationKey));
            _ball4AnimationTextAnimation = _ball4Animation.FindById<SceneObject>(FastString.Make(BallTextAnimationKey));
            _ball1AnimationTextAnimation = _ball1Animation.FindById<SceneObject>(FastString.Make(BallTextAnimationKey));
            _ball2AnimationTextAnimation = _ball2Animation.FindById<SceneObject>(FastString.Make(BallTextAnimationKey));

            base.InitializeComponents();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LottoBonusScreen"/> class.
        /// </summary>
        /// <param name="rootSceneObject">The root scene object.</param>
        /// <param name="navigationStack">The navigation stack.</param>
        /// <param name="uiFactory">The user interface factory.</param>
        /// <param name="dynamicConfig">The dynamic configuration.</param>
        public LottoBonusScreen(SceneObject rootSceneObject, NavigationStack navigationStack, UIFactory uiFactory, IDynamicConfig dynamicConfig)
            : base(rootSceneObject)
        {
            // Whether the base popup shows the coins indication is read from dynamic config under
            // the given key.
            ShowGetCoinsIndication = dynamicConfig.Get<bool>("get_coins_indication:lotto_bonus");
            // Hooks the base class calls during the balance animation: the lottobonus fade-out,
            // the money and coin-sound effects, disabling both collect buttons, and closing with
            // Unit.Nothing as the result.
            FadeOutAction = Lottobonus_ShowLottoBonusAppearanceFadeOut;
            MoneyAnim = Money_On;
            PlayCoinsSound = Sound_money_On;
            DisableButtons = () =>
            {
                _closeBtn.IsTouchable = _shareBtn.IsTouchable = false;
            };
            CloseWithResult = () =>
            {
                DoClose(Unit.Nothing);
            };
            // Timing values handed to the base class in its own units; this code does not use them
            // itself.
            FadeOutDuration = 3180;
            StartBalanceUpdateTime = 1200;
            AnimCommonDuration = 3280;
            BalanceAnimDuration = 1980;

            _navigationStack = navigationStack;
            _uiFactory = uiFactory;

            // The constructor body subscribes to the buttons, so _closeBtn, _shuffleBtn and
            // _shareBtn must already be assigned by the time it runs. Close and share both go
            // through FinishedFlow, and shuffle only raises Shuffle.
            _closeBtn.Clicked += () => { FinishedFlow(false); };
            _shuffleBtn.Clicked += () => { Shuffle(); };
            _shareBtn.Clicked += () => { FinishedFlow(true); };
        }

        /// <summary>
        /// Each wrapper below posts one named event to one object's state machine; what that event
        /// shows is defined by the scene, not here.
        /// </summary>
        public void Sound_money_On() => _sound_money.StateMachine.PostEvent(new ParamEvent<FastString>("on"));
        public void Sound_money_Off() => _sound_money.StateMachine.PostEvent(new ParamEvent<FastString>("off"));

        public void Money_On() => _money.StateMachine.PostEvent(new ParamEvent<FastString>("on"));
        public void Money_Off() => _money.StateMachine.PostEvent(new ParamEvent<FastString>("off"));

        public void Lottobonus_ShowLottoBonusAppearance() => _lottobonus.StateMachine.PostEvent(new ParamEvent<FastString>("ShowLottoBonusAppearance"));
        public void Lottobonus_ShowLottoBonusAppearanceFadeOut() => _lottobonus.StateMachine.PostEvent(new ParamEvent<FastString>("ShowLottoBonusAppearance_fadeOut"));

        public void FinishPopup_ShowFadeOut() => _finishPopup.StateMachine.PostEvent(new ParamEvent<FastString>("ShowFadeOut"));
        public void FinishPopup_ShowDefault() => _finishPopup.StateMachine.PostEvent(new ParamEvent<FastString>("ShowDefault"));
        public void FinishPopup_ShowFadeIn() => _finishPopup.StateMachine.PostEvent(new ParamEvent<FastString>("ShowFadeIn"));

        public void ShufflePopup_ShowElement() => _shufflePopup.StateMachine.PostEvent(new ParamEvent<FastString>("ShowElement"));
        public void ShufflePopup_HideElement() => _shufflePopup.StateMachine.PostEvent(new ParamEvent<FastString>("HideElement"));

        public void BallIntroSound_PlaySound() => _ballIntroSound.StateMachine.PostEvent(new ParamEvent<FastString>("PlaySound"));
        public void BallIntroSound_ShowDefault() => _ballIntroSound.StateMachine.PostEvent(new ParamEvent<FastString>("ShowDefault"));

        public void BlackShadow_ShowFadeIn() => _blackShadow.StateMachine.PostEvent(new ParamEvent<FastString>("ShowFadeIn"));
        public void BlackShadow_ShowEmpty() => _blackShadow.StateMachine.PostEvent(new ParamEvent<FastString>("ShowEmpty"));

        /// <summary>
        /// Finish ball states; SetColorToFinishBall posts the colour state to this same object.
        /// </summary>
        public void BallFinish_Default() => _ballFinish.StateMachine.PostEvent(new ParamEvent<FastString>("default"));
        public void BallFinish_ShowWin() => _ballFinish.StateMachine.PostEvent(new ParamEvent<FastString>("ShowWin"));
        public void BallFinish_ShowFinish() => _ballFinish.StateMachine.PostEvent(new ParamEvent<FastString>("ShowFinish"));

        /// <summary>
        /// These post to the finish ball's TextColors layer, using the same state names that
        /// GetColorState returns.
        /// </summary>
        public void TextColors_ShowGreen() => _textColors.StateMachine.PostEvent(new ParamEvent<FastString>(ShowGreenKey));
        public void TextColors_ShowPink() => _textColors.StateMachine.PostEvent(new ParamEvent<FastString>(ShowPinkKey));
        public void TextColors_ShowBlueViolet() => _textColors.StateMachine.PostEvent(new ParamEvent<FastString>(ShowBlueVioletKey));
        public void TextColors_ShowGold() => _textColors.StateMachine.PostEvent(new ParamEvent<FastString>(ShowGoldKey));
        public void TextColors_ShowPurple() => _textColors.StateMachine.PostEvent(new ParamEvent<FastString>(ShowPurpleKey));
        public void TextColors_ShowPaleGreen() => _textColors.StateMachine.PostEvent(new ParamEvent<FastString>(ShowPaleGreenKey));
        public void TextColors_ShowWhite() => _textColors.StateMachine.PostEvent(new ParamEvent<FastString>(ShowWhiteKey));
        public void TextColors_ShowBlue() => _textColors.StateMachine.PostEvent(new ParamEvent<FastString>(ShowBlueKey));

        /// <summary>
        /// These post to the finish ball's BallBase layer with the same colour state names.
        /// </summary>
        public void BallBase_ShowGreen() => _ballBase.StateMachine.PostEvent(new ParamEvent<FastString>(ShowGreenKey));
        public void BallBase_ShowPink() => _ballBase.StateMachine.PostEvent(new ParamEvent<FastString>(ShowPinkKey));
        public void BallBase_ShowBlueViolet() => _ballBase.StateMachine.PostEvent(new ParamEvent<FastString>(ShowBlueVioletKey));
        public void BallBase_ShowGold() => _ballBase.StateMachine.PostEvent(new ParamEvent<FastString>(ShowGoldKey));
        public void BallBase_ShowPurple() => _ballBase.StateMachine.PostEvent(new ParamEvent<FastString>(ShowPurpleKey));
        public void BallBase_ShowPaleGreen() => _ballBase.StateMachine.PostEvent(new ParamEvent<FastString>(ShowPaleGreenKey));
        public void BallBase_ShowWhite() => _ballBase.StateMachine.PostEvent(new ParamEvent<FastString>(ShowWhiteKey));
        public void BallBase_ShowBlue() => _ballBase.StateMachine.PostEvent(new ParamEvent<FastString>(ShowBlueKey));

        /// <summary>
        /// Each of the 20 balls has the same three states. The methods are grouped per ball in
        /// field order, not in numeric order.
        /// </summary>
        public void Ball12Animation_ShowStart() => _ball12Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStart"));
        public void Ball12Animation_ShowEmpty() => _ball12Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowEmpty"));
        public void Ball12Animation_ShowStatic() => _ball12Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStatic"));

        public void Ball11Animation_ShowStart() => _ball11Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStart"));
        public void Ball11Animation_ShowEmpty() => _ball11Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowEmpty"));
        public void Ball11Animation_ShowStatic() => _ball11Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStatic"));

        public void Ball14Animation_ShowStart() => _ball14Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStart"));
        public void Ball14Animation_ShowEmpty() => _ball14Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowEmpty"));
        public void Ball14Animation_ShowStatic() => _ball14Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStatic"));

        public void Ball13Animation_ShowStart() => _ball13Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStart"));
        public void Ball13Animation_ShowEmpty() => _ball13Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowEmpty"));
        public void Ball13Animation_ShowStatic() => _ball13Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStatic"));

        public void Ball16Animation_ShowStart() => _ball16Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStart"));
        public void Ball16Animation_ShowEmpty() => _ball16Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowEmpty"));
        public void Ball16Animation_ShowStatic() => _ball16Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStatic"));

        public void Ball15Animation_ShowStart() => _ball15Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStart"));
        public void Ball15Animation_ShowEmpty() => _ball15Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowEmpty"));
        public void Ball15Animation_ShowStatic() => _ball15Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStatic"));

        public void Ball18Animation_ShowStart() => _ball18Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStart"));
        public void Ball18Animation_ShowEmpty() => _ball18Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowEmpty"));
        public void Ball18Animation_ShowStatic() => _ball18Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStatic"));

        public void Ball17Animation_ShowStart() => _ball17Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStart"));
        public void Ball17Animation_ShowEmpty() => _ball17Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowEmpty"));
        public void Ball17Animation_ShowStatic() => _ball17Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStatic"));

        public void Ball20Animation_ShowStart() => _ball20Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStart"));
        public void Ball20Animation_ShowEmpty() => _ball20Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowEmpty"));
        public void Ball20Animation_ShowStatic() => _ball20Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStatic"));

        public void Ball19Animation_ShowStart() => _ball19Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStart"));
        public void Ball19Animation_ShowEmpty() => _ball19Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowEmpty"));
        public void Ball19Animation_ShowStatic() => _ball19Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStatic"));

        public void Ball9Animation_ShowStart() => _ball9Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStart"));
        public void Ball9Animation_ShowEmpty() => _ball9Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowEmpty"));
        public void Ball9Animation_ShowStatic() => _ball9Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStatic"));

        public void Ball10Animation_ShowStart() => _ball10Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStart"));
        public void Ball10Animation_ShowEmpty() => _ball10Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowEmpty"));
        public void Ball10Animation_ShowStatic() => _ball10Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStatic"));

        public void Ball7Animation_ShowStart() => _ball7Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStart"));
        public void Ball7Animation_ShowEmpty() => _ball7Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowEmpty"));
        public void Ball7Animation_ShowStatic() => _ball7Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStatic"));

        public void Ball8Animation_ShowStart() => _ball8Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStart"));
        public void Ball8Animation_ShowEmpty() => _ball8Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowEmpty"));
        public void Ball8Animation_ShowStatic() => _ball8Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStatic"));

        public void Ball5Animation_ShowStart() => _ball5Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStart"));
        public void Ball5Animation_ShowEmpty() => _ball5Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowEmpty"));
        public void Ball5Animation_ShowStatic() => _ball5Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStatic"));

        public void Ball6Animation_ShowStart() => _ball6Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStart"));
        public void Ball6Animation_ShowEmpty() => _ball6Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowEmpty"));
        public void Ball6Animation_ShowStatic() => _ball6Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStatic"));

        public void Ball3Animation_ShowStart() => _ball3Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStart"));
        public void Ball3Animation_ShowEmpty() => _ball3Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowEmpty"));
        public void Ball3Animation_ShowStatic() => _ball3Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStatic"));

        public void Ball4Animation_ShowStart() => _ball4Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStart"));
        public void Ball4Animation_ShowEmpty() => _ball4Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowEmpty"));
        public void Ball4Animation_ShowStatic() => _ball4Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStatic"));

        public void Ball1Animation_ShowStart() => _ball1Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStart"));
        public void Ball1Animation_ShowEmpty() => _ball1Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowEmpty"));
        public void Ball1Animation_ShowStatic() => _ball1Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStatic"));

        public void Ball2Animation_ShowStart() => _ball2Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStart"));
        public void Ball2Animation_ShowEmpty() => _ball2Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowEmpty"));
        public void Ball2Animation_ShowStatic() => _ball2Animation.StateMachine.PostEvent(new ParamEvent<FastString>("ShowStatic"));

        /// <summary>
        /// SetPromotion posts one of these two banner events, depending on whether any promotion
        /// text was given.
        /// </summary>
        public void LottoBanner_ShowElement() => _lottoBanner.StateMachine.PostEvent(new ParamEvent<FastString>("ShowElement"));
        public void LottoBanner_ShowEmpty() => _lottoBanner.StateMachine.PostEvent(new ParamEvent<FastString>("ShowEmpty"));
    }
}
