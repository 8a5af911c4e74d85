/*
 * Drives one friend-scoreboard tile: a button over a render target whose inner content node
 * switches frame, number, score, label, plus sign and anonymous look through posted state-machine
 * events. Callers pick a view with the fluent As… and With… methods, each of which posts events
 * and returns the same instance so calls can chain. AsMe must come before WithName or
 * AsLeadersView, since both read _isMe. Reset returns a reused tile to a neutral state. The avatar
 * loads into a web image node under the photo placeholder, and AvatarFinishedLoading tells callers
 * when that load, or its absence, has settled.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Utils;
using Linq.Extras;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Renderers;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls.V3;
using BRITEVEX.TextResources;

namespace BRITEVEX.Arena.FriendScoreboard
{
    /// <summary>
    /// The node ids looked up in InitializeComponents must exist in whichever of these layouts is
    /// loaded.
    /// </summary>
    [SceneResource("Scoreboard/icon.object")]
    [MultiSceneResource(ContentSystem.Scenes.SceneVersion.HaxeMigrationR2, "Scoreboard/icon.object", "Scoreboard/iconHaxe.object")]
    public class FriendScoreboardIcon : UIControlV3
    {
        /// <summary>
        /// Names longer than this are cut to this many characters plus "..." by FitNameToWidth.
        /// </summary>
        private const int MaxNameLength = 9;

        private readonly WebImageNode _userAvatarImageNode;
        /// <summary>
        /// WithAvatar and WithoutAvatar each replace this with a fresh source, so a Task read from
        /// AvatarFinishedLoading before such a call belongs to the earlier load. Until one of them
        /// runs, the initial task stays incomplete.
        /// </summary>
        private TaskCompletionSource<bool> _avatarFinishedLoadingSource = new TaskCompletionSource<bool>();
        /// <summary>
        /// Set by AsMe and read by WithName and WithAppropriateFrame; Reset leaves it unchanged.
        /// </summary>
        private bool _isMe;
        private readonly WidgetNode _touchNode;

        /// <summary>
        /// Set by WithLeadersIcon and cleared by WithoutIcon and Reset; WithScore puts it in front
        /// of the score text.
        /// </summary>
        private string _scorePrefix = string.Empty;

        /// <summary>
        /// These public node fields stay null until InitializeComponents binds them by id from the
        /// scene tree.
        /// </summary>
        public WidgetNode _rtMode;

        public ButtonNode _iconBtn;

        public RenderTargetNode _original;

        public ControlNode _iconContent;

        public TtfTextNode _nameTxt;

        public TtfTextNode _friendToInviteTxt;

        public ContainerNode _photoPh;

        public BitmapTextNode _numTxt;

        public BitmapTextNode _scoreTxt;

        public FriendScoreboardIcon(ContainerNode rootSceneObject, WebImageLoader webImageLoader, Evtero.Content.IHierarchicContentManager contentManager)
            : base(rootSceneObject, contentManager)
        {
            // Its Loaded event completes the avatar task and redraws the render target through
            // OnImageLoaded.
            _userAvatarImageNode = new WebImageNode(Game, webImageLoader, true);
            _userAvatarImageNode.Loaded += OnImageLoaded;

            // The body relies on _original, _photoPh and _iconBtn already being bound. The render
            // target starts Static; AsMe(true) switches it to Dynamic, and Reset sets Static
            // again.
            _original.Renderer.Mode = RenderTargetRendererMode.Static;
            PhotoPlaceholder.AddChild(_userAvatarImageNode);

            // Taps and long presses on the button reach the Tapped and LongTapped events through
            // OnTouch.
            _iconBtn.TouchEvent += OnTouch;
        }

        /// <summary>
        /// Both events start with an empty handler so they can be raised without a null check;
        /// Reset replaces them with new empty handlers, which drops every subscriber.
        /// </summary>
        public event Action Tapped = () => {};

        public event Action LongTapped = () => {};

        /// <summary>
        /// Completes when the current avatar load reports Loaded, or at once after WithoutAvatar;
        /// the result is always true.
        /// </summary>
        public Task AvatarFinishedLoading
        {
            get { return _avatarFinishedLoadingSource.Task; }
        }

        private string Name
        {
            get { return _nameTxt.TextLineRenderer.Text; }
            set { _nameTxt.TextLineRenderer.Text = value; }
        }

        private string Score
        {
            get { return _scoreTxt.TextLineRenderer.Text; }
            set { _scoreTxt.TextLineRenderer.Text = value; }
        }

        private string Number
        {
            get { return _numTxt.TextLineRenderer.Text; }
            set { _numTxt.TextLineRenderer.Text = value; }
        }

        private ContainerNode PhotoPlaceholder { get { return _photoPh; } }

        /// <summary>
        /// Uses the user frame for the player's own tile and the default frame otherwise, so AsMe
        /// must already have run.
        /// </summary>
        private FriendScoreboardIcon WithAppropriateFrame()
        {
            return _isMe 
                ? WithUserFrame() 
                : WithDefaultFrame();
        }

        /// <summary>
        /// WithLeadersIcon runs first because it sets the prefix that WithScore reads; for level 12
        /// the score text becomes that prefix followed by "12".
        /// </summary>
        public FriendScoreboardIcon AsLeadersView(int level)
        {
            return WithLeadersIcon().WithScore(level.ToString()).WithAppropriateFrame();
        }

        /// <summary>
        /// The name goes into the invite text instead of the username text. The anonymous look,
        /// icon, number and red ribbon are hidden, the default frame and plus sign are shown, and
        /// the label switches to the invite layout. WithoutIcon also clears the score prefix.
        /// </summary>
        public FriendScoreboardIcon AsInviteView(string name)
        {
            _friendToInviteTxt.TextLineRenderer.Text = FitNameToWidth(name);
            NotAnonymous()
                .WithoutIcon()
                .WithoutNumber()
                .WithoutRedRibbon()
                .WithDefaultFrame()
                .WithInvitePlus();
            IconContent_LabelInvite();
            return this;
        }

        /// <summary>
        /// Clearing the avatar completes AvatarFinishedLoading at once. Frame, number and label are
        /// left as they were.
        /// </summary>
        public FriendScoreboardIcon AsAnonymousView()
        {
            WithoutAvatar();
            RtMode_ShowAnonymous();
            return this;
        }

        /// <summary>
        /// Only true changes the render target mode. Passing false records the flag but keeps the
        /// current mode, so a tile that was Dynamic stays Dynamic until Reset.
        /// </summary>
        public FriendScoreboardIcon AsMe(bool value)
        {
            _isMe = value;

            if (value)
            {
                _original.Renderer.Mode = RenderTargetRendererMode.Dynamic;
            }

            return this;
        }

        /// <summary>
        /// For the player's own tile the text comes from the Me resource and the given name is
        /// ignored; otherwise FitNameToWidth shortens it. An empty name gives an empty Name, which
        /// is then replaced by the Unknown resource.
        /// </summary>
        public FriendScoreboardIcon WithName(string name)
        {
            IconContent_LabelUsername();

            Name = _isMe ? AppResources.FriendScoreboard_Me : FitNameToWidth(name);

            if (Name == string.Empty)
            {
                Name = AppResources.FriendScoreboard_Unknown;
            }

            return this;
        }

        /// <summary>
        /// Handlers are dropped, the prefix is cleared, the icon, frame, ribbon, number, plus sign
        /// and anonymous look are hidden, the avatar is removed, touches are enabled and the render
        /// target goes back to Static and is redrawn. The name, score and invite text and _isMe are
        /// not cleared.
        /// </summary>
        public void Reset()
        {
            Tapped = () => { };
            LongTapped = () => { };
            _scorePrefix = string.Empty;
            WithoutIcon();
            WithoutFrame();
            WithoutRedRibbon();
            WithoutNumber();
            NotAnonymous();
            WithoutAvatar();
            WithoutInvitePlus();
            WithTouches();
            _original.Renderer.Mode = RenderTargetRendererMode.Static;
            _original.Invalidate();
        }

        /// <summary>
        /// The fresh source is created before the URL is set, so the Loaded callback from this load
        /// completes the new task and not the old one.
        /// </summary>
        public FriendScoreboardIcon WithAvatar(string avatarModel)
        {
            _avatarFinishedLoadingSource = new TaskCompletionSource<bool>();
            _userAvatarImageNode.Url = avatarModel;

            return this;
        }

        /// <summary>
        /// The place becomes the number text and the number is shown; place 3 gives "3".
        /// </summary>
        public FriendScoreboardIcon WithPlace(int place)
        {
            return WithNumber(place.ToString());
        }

        public FriendScoreboardIcon WithTouches()
        {
            _iconBtn.Disabled = false;
            return this;
        }

        public FriendScoreboardIcon WithoutTouches()
        {
            _iconBtn.Disabled = true;
            return this;
        }

        /// <summary>
        /// A release counts as a tap only when its location is inside the button; a release outside
        /// is ignored. A long touch raises LongTapped. Each handled event is marked with Accept,
        /// and other touch events pass through untouched.
        /// </summary>
        private void OnTouch(WidgetNode widget, AbstractTouchEvent e)
        {
            var upEvent = e as UpEvent;

            if (upEvent != null && _iconBtn.IsInPoint(upEvent.UpTouch.Location))
            {
                Tapped();
                e.Accept();
                return;
            }

            if (e is LongTouchEvent)
            {
                LongTapped();
                e.Accept();
            }
        }

        /// <summary>
        /// Keeps the first MaxNameLength characters and appends an ellipsis: "Alexandria" (10
        /// characters) becomes "Alexandri...", while a 9-character name is returned unchanged.
        /// </summary>
        private static string FitNameToWidth(string name)
        {
            if (name.Length > MaxNameLength)
            {
                return name.Substring(0, MaxNameLength) + "...";
            }

            return name;
        }

        /// <summary>
        /// With no prefix the score text is the raw value; with one, the prefix is prepended.
        /// </summary>
        private FriendScoreboardIcon WithScore(string score)
        {
            Score = _scorePrefix.IsNullOrEmpty() 
                        ? score 
                        : _scorePrefix + score;
            return this;
        }

        /// <summary>
        /// Shows the score element and sets the prefix that later WithScore calls prepend.
        /// </summary>
        private FriendScoreboardIcon WithLeadersIcon()
        {
            IconContent_ShowScore();
            _scorePrefix = "Ϫ";
            return this;
        }

        private FriendScoreboardIcon WithNumber(string number)
        {
            IconContent_NumDefault();
            Number = number;
            return this;
        }

        private FriendScoreboardIcon WithoutNumber()
        {
            IconContent_NumHide();
            return this;
        }

        private FriendScoreboardIcon WithInvitePlus()
        {
            IconContent_ShowPlus();
            return this;
        }

        private FriendScoreboardIcon WithoutInvitePlus()
        {
            IconContent_HidePlus();
            return this;
        }

        private FriendScoreboardIcon WithTopWinFrame(bool isMe)
        {
            if (isMe)
            {
                WithRedRibbon();
                WithUserFrame();
            }
            else
            {
                IconContent_FrameTopWin();
            }

            return this;
        }

        private FriendScoreboardIcon WithUserFrame()
        {
            IconContent_FrameUser();
            return this;
        }

        private FriendScoreboardIcon WithDefaultFrame()
        {
            IconContent_FrameDefault();
            return this;
        }

        private FriendScoreboardIcon WithoutFrame()
        {
            IconContent_FrameHide();
            return this;
        }

        private FriendScoreboardIcon WithRedRibbon()
        {
            IconContent_RedOn();
            return this;
        }

        private FriendScoreboardIcon WithoutRedRibbon()
        {
            IconContent_RedOff();
            return this;
        }

        /// <summary>
        /// Hiding the icon also clears the score prefix, so a later WithScore shows the plain
        /// value.
        /// </summary>
        private FriendScoreboardIcon WithoutIcon()
        {
            _scorePrefix = string.Empty;
            IconContent_IcoHide();
            return this;
        }

        /// <summary>
        /// Hides the anonymous layer inside the content and switches the outer node to its
        /// non-anonymous state.
        /// </summary>
        private FriendScoreboardIcon NotAnonymous()
        {
            IconContent_AnonimousHide();
            RtMode_ShowNotAnonymous();
            return this;
        }

        /// <summary>
        /// Completes a fresh source at once, so callers awaiting AvatarFinishedLoading do not wait
        /// for an image that will never load, then clears the URL.
        /// </summary>
        private FriendScoreboardIcon WithoutAvatar()
        {
            _avatarFinishedLoadingSource = new TaskCompletionSource<bool>();
            _avatarFinishedLoadingSource.TrySetResult(true);
            _userAvatarImageNode.Url = string.Empty;
            return this;
        }

        private static string ToBalanceString(double amount)
        {
            double number;
            string postfix;

            if (amount < 1000)
            {
                number = amount;
                postfix = string.Empty;
            }
            else if (1000 <= amount && amount < 1000000)
            {
                number = (long) (amount / 100 / 10);
                postfix = "K";
            }
            else if (1000000 <= amount && amount < 1000000000)
            {
                number = (long) (amount / 100000 / 10);
                postfix = "M";
            }
            else if (1000000000 <= amount)
            {
                number = (amount / 1000000000);
                postfix = "B";
            }
            else
            {
                number = amount;
                postfix = string.Empty;
            }

            return (string.Format("{0:##########0.##}", number) + " " + postfix);
        }

        /// <summary>
        /// The loaded flag is ignored, so the task completes either way, and TrySetResult makes
        /// repeated callbacks harmless. Invalidate redraws the render target so the new image
        /// shows.
        /// </summary>
        private void OnImageLoaded(bool loaded)
        {
            _avatarFinishedLoadingSource.TrySetResult(true);
            _original.Invalidate();
        }

        /* 
        * Embedded methods for controlling StateMachines' state machines and for controlling animations, timelines, show
        * and hide renderers from ScreenResourceCompiler-generated C# API classes. Don't edit this section of the code
        * manually
        * ↓
        */
        
        public void RtMode_ShowNotAnonymous() { _rtMode.PostStateMachineEvent("showNotAnonymous"); }
        
        /// <summary>
        /// Each wrapper posts one named event to the state machine on its node; the names must
        /// match those defined in the scene layout.
        /// </summary>
        public void RtMode_ShowAnonymous() { _rtMode.PostStateMachineEvent("showAnonymous"); }
        
        
        public void IconBtn_NoSoundHover() { _iconBtn.PostStateMachineEvent("noSoundHover"); }
        
        public void IconBtn_YesSoundHover() { _iconBtn.PostStateMachineEvent("yesSoundHover"); }
        
        public void IconBtn_Up() { _iconBtn.PostStateMachineEvent("up"); }
        
        
        public void IconContent_ShowScore() { _iconContent.PostStateMachineEvent("showScore"); }
        
        public void IconContent_IcoHide() { _iconContent.PostStateMachineEvent("icoHide"); }
        
        public void IconContent_AnonimousDefault() { _iconContent.PostStateMachineEvent("anonimousDefault"); }
        
        public void IconContent_HidePlus() { _iconContent.PostStateMachineEvent("hidePlus"); }
        
        public void IconContent_ShowPlus() { _iconContent.PostStateMachineEvent("showPlus"); }
        
        public void IconContent_NumDefault() { _iconContent.PostStateMachineEvent("numDefault"); }
        
        public void IconContent_NumHide() { _iconContent.PostStateMachineEvent("numHide"); }
        
        public void IconContent_FrameDefault() { _iconContent.PostStateMachineEvent("frameDefault"); }
        
        public void IconContent_FrameUser() { _iconContent.PostStateMachineEvent("frameUser"); }
        
        public void IconContent_FrameTopWin() { _iconContent.PostStateMachineEvent("frameTopWin"); }
        
        public void IconContent_FrameHide() { _iconContent.PostStateMachineEvent("frameHide"); }
        
        public void IconContent_RedOff() { _iconContent.PostStateMachineEvent("redOff"); }
        
        public void IconContent_RedOn() { _iconContent.PostStateMachineEvent("redOn"); }
        
        public void IconContent_AnonimousHide() { _iconContent.PostStateMachineEvent("anonimousHide"); }
        
        public void IconContent_LabelUsername() { _iconContent.PostStateMachineEvent("labelUsername"); }
        
        public void IconContent_LabelGameIcon() { _iconContent.PostStateMachineEvent("labelGameIcon"); }
        
        public void IconContent_LabelInvite() { _iconContent.PostStateMachineEvent("labelInvite"); }
        
        /*
        * ↑
        * Embedded methods for controlling StateMachines' state machines and for controlling animations, timelines, show
        * and hide renderers from ScreenResourceCompiler-generated C# API classes. Don't edit this section of the code
        * manually
        */

        protected override void InitializeComponents()
        {
            // Lookups are nested: the button and render target sit under rtMode, and the text,
            // photo and number nodes sit under iconContent inside the render target, so each
            // parent must be found before its children. The base call comes after all fields are
            // bound.
            _rtMode = _sceneObject.FindById<WidgetNode>("rtMode");
            _iconBtn = _rtMode.FindById<ButtonNode>("IconBtn");
            _original = _rtMode.FindById<RenderTargetNode>("original");
            _iconContent = _original.FindById<ControlNode>("iconContent");
            _nameTxt = _iconContent.FindById<TtfTextNode>("nameTxt");
            _friendToInviteTxt = _iconContent.FindById<TtfTextNode>("friendToInviteTxt");
            _photoPh = _iconContent.FindById<ContainerNode>("photoPh");
            _numTxt = _iconContent.FindById<BitmapTextNode>("numTxt");
            _scoreTxt = _iconContent.FindById<BitmapTextNode>("scoreTxt");
            base.InitializeComponents();
        }
    }
}
