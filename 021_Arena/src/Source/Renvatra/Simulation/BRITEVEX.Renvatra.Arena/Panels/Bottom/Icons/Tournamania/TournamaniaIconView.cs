/*
 * Builds two views over the same Tournamania icon scene: a normal icon and a locked icon. The
 * normal view switches between a regular look and an ace look. The ace look counts down to the
 * soonest-ending active ace tournament, is updated on each FramePulse, and moves on to the next
 * tournament when one runs out. The normal view also raises IconClicked on button presses and
 * implements INewBadge by posting states to the banner node. The lock view shows the locked button
 * state and a tooltip with a level text. Both bind scene nodes by id in InitializeComponents and
 * drive them with named state-machine events.
 */
namespace BRITEVEX.Arena.Panels.Bottom.Icons.Tournamania
{
    using System;
    using System.Linq;
    using ContentSystem.Scenes;
    using Core.Controllers.Infra;
    using Core.Utils;
    using Evtero;
    using Evtero.Content;
    using Evtero.Events;
    using Evtero.Ext;
    using Evtero.Ext.Utils;
    using Evtero.Renderers;
    using Evtero.Scene.V3;
    using Evtero.Scene.V3.Widgets;
    using SYDENOR.Common.UI;
    using SYDENOR.Common.Utils;
    using BRITEVEX.Arena.Panels.Bottom.Icons.NewBadge;
    using BRITEVEX.Arena.Panels.Bottom.Icons.Views.LockView;
    using SM.Localization.API.PluralText;
    using BRITEVEX.Tournamania.API.Contest.Dto;

    [SceneResource("BottomBar/Icons/sceneTournamaniaIcon.object", ScreenConstructor.Default, SceneVersion.Version1)]
    public class TournamaniaIconView : UIControlV3, INewBadge
    {
        /// <summary>
        /// Created in ActivateAceState; it stays null until the ace state first turns on, which
        /// OnPulseChanging allows for.
        /// </summary>
        private Countdown _aceCountdown;
        /// <summary>
        /// Starts empty rather than null, so the query in EnableAceStateIfAvailable runs on an
        /// empty set and falls back to the regular icon.
        /// </summary>
        private ContestResult[] _activeAceTournaments = Array<ContestResult>.Empty;
        /// <summary>
        /// Time the tournament data was received; each ttf is taken as milliseconds remaining at
        /// this moment.
        /// </summary>
        private DateTime _responsedDateTime = DateTime.MinValue;
        private readonly IPluralTextResolver _pluralDayTextResolver;
        private const string PluralDayTemplate = "plural_day_{0}";

        /// <summary>
        /// The body uses _iconBtn and _timer, so these nodes must already be bound when it runs.
        /// </summary>
        public TournamaniaIconView(ContainerNode rootNode, IHierarchicContentManager contentManager, IPluralTextResolver textResolver) : base(rootNode, contentManager)
        {
            SwitchToRegularIcon();
            // The lambda reads IconClicked at click time, so handlers added after construction
            // still receive the click.
            _iconBtn.Clicked += () => IconClicked();
            FramePulse.FramePulsate += OnPulseChanging;
            // The template's {0} placeholder lines up with the ids plural_day_zero through
            // plural_day_other bound in InitializeComponents.
            _pluralDayTextResolver = textResolver.InitFromArt(this, PluralDayTemplate);
        }

        public void SwitchToRegularIcon()
        {
            IconContainer_DefaultTournamaniaIcon();
            // A hidden timer marks the view as not in the ace state; SwitchToAceIcon and
            // OnPulseChanging both test it.
            _timer.Hidden = true;
        }

        /// <summary>
        /// Takes the active ace tournaments and the time their data was received.
        /// </summary>
        public void SwitchToAceIcon(ContestResult[] activeAceTournaments, DateTime responsedDateTime)
        {
            _activeAceTournaments = activeAceTournaments;
            _responsedDateTime = responsedDateTime;
            // While a countdown is already showing, the new data is only stored. It is used the
            // next time EnableAceStateIfAvailable runs.
            if (!_timer.Hidden)
                return;

            EnableAceStateIfAvailable();
        }

        /// <summary>
        /// Enables the button and posts "up"; SetDisableState below does the reverse with
        /// "disable".
        /// </summary>
        public void SetEnableState()
        {
            _iconBtn.Disabled = false;
            IconBtn_Up();
        }

        public void SetDisableState()
        {
            _iconBtn.Disabled = true;
            IconBtn_Disable();
        }

        private void EnableAceStateIfAvailable()
        {
            // ToUniversalTime turns a local or unspecified time into UTC and leaves a UTC value
            // unchanged, so both sides of the subtraction are UTC.
            var elapsedTimeFromResponseMs = (long)(DateTime.UtcNow - _responsedDateTime.ToUniversalTime()).TotalMilliseconds;
            // Keeps tournaments that still have time left after the elapsed span and takes the one
            // with the smallest ttf. For example, with 10,000 ms elapsed and ttf values 5,000,
            // 30,000 and 90,000, the first is dropped and 30,000 is chosen, leaving 20,000 ms.
            var firstEndingAceTournament = _activeAceTournaments
                .Where(tournament => tournament.contestListEntity.ttf - elapsedTimeFromResponseMs > 0)
                .OrderBy(ournament => ournament.contestListEntity.ttf)
                .FirstOrDefault();
            // With nothing left, including an empty array, the view returns to the regular icon,
            // which hides the timer again.
            if (firstEndingAceTournament == null)
            {
                SwitchToRegularIcon();
                return;
            }

            ActivateAceState(elapsedTimeFromResponseMs, firstEndingAceTournament);
        }

        private void ActivateAceState(long elapsedTimeFromResponseMs, ContestResult firstEndingAceTournament)
        {
            IconContainer_TournamaniaWithAceIcon();
            // The end time is now plus the part of ttf still remaining; in the example above, now
            // + 20,000 ms.
            var endAceDateTime = DateTime.UtcNow.AddMilliseconds(firstEndingAceTournament.contestListEntity.ttf - elapsedTimeFromResponseMs);
            // EnableAceStateIfAvailable is passed as the last callback. Each time the Countdown
            // invokes it, the view picks the next tournament still running or drops back to the
            // regular icon.
            _aceCountdown = new Countdown(() => endAceDateTime - DateTime.UtcNow, UpdateTimerText, EnableAceStateIfAvailable);
            // Showing the timer lets OnPulseChanging start driving the new countdown and makes
            // later SwitchToAceIcon calls only store data.
            _timer.Hidden = false;
        }

        private void OnPulseChanging(float elapsed)
        {
            // Frame updates reach the countdown only while the timer shows; the ?. covers a pulse
            // arriving before any countdown exists.
            if (!_timer.Hidden)
                _aceCountdown?.Update();
        }

        private void UpdateTimerText(TimeSpan timeSpan)
        {
            // Negative spans after the end time leave the last shown text in place rather than
            // writing a negative value.
            if (timeSpan.Ticks < 0)
                return;

            // The remaining ticks are formatted with the plural-day resolver, so the day count
            // gets the matching plural text.
            _txtTimer.TextLineRenderer.Text = TimeFormatter.FormatTimeToEnd(timeSpan.Ticks, _pluralDayTextResolver);
        }

        protected override void Dispose(bool disposing)
        {
            // Removes the handler added in the constructor, so the pulse no longer calls into a
            // disposed view.
            if (disposing)
                FramePulse.FramePulsate -= OnPulseChanging;

            base.Dispose(disposing);
        }

        /// <summary>
        /// Starts with an empty handler, so the constructor's click lambda can invoke it when
        /// nobody has subscribed.
        /// </summary>
        public event Action IconClicked = () => { };

        /// <summary>
        /// INewBadge members, called by controllers such as NewBadgeIconController; they map to the
        /// banner's "show" and "default" states.
        /// </summary>
        public void ShowNewBadge()
        {
            NewBannerIndication_Show();
        }

        public void HideNewBadge()
        {
            NewBannerIndication_Default();
        }

        #region Generated scene unit from Tournamania/SceneTournamaniaIcon

        /// <summary>
        /// Each property reads the text currently shown by one plural-day node.
        /// </summary>
        public string PluralDayZeroText => _plural_day_zero.GetVisualText();
        public string PluralDayOneText => _plural_day_one.GetVisualText();
        public string PluralDayTwoText => _plural_day_two.GetVisualText();
        public string PluralDayFewText => _plural_day_few.GetVisualText();
        public string PluralDayManyText => _plural_day_many.GetVisualText();
        public string PluralDayOtherText => _plural_day_other.GetVisualText();

        /// <summary>
        /// Each helper below posts one fixed event name to its node's state machine.
        /// </summary>
        public void IconBtn_Up()
        {
            _iconBtn.PostStateMachineEvent("up");
        }

        public void IconBtn_UpLock()
        {
            _iconBtn.PostStateMachineEvent("upLock");
        }

        public void IconBtn_Disable()
        {
            _iconBtn.PostStateMachineEvent("disable");
        }

        public void IconContainer_DefaultTournamaniaIcon()
        {
            _iconContainer.PostStateMachineEvent("DefaultTournamaniaIcon");
        }

        public void IconContainer_TournamaniaWithAceIcon()
        {
            _iconContainer.PostStateMachineEvent("TournamaniaWithAceIcon");
        }

        public void DisableIconContainer_DefaultDisableTournamaniaIcon()
        {
            _disableIconContainer.PostStateMachineEvent("DefaultDisableTournamaniaIcon");
        }

        public void DisableIconContainer_DisableTournamaniaWithAceIcon()
        {
            _disableIconContainer.PostStateMachineEvent("DisableTournamaniaWithAceIcon");
        }

        public void NewBannerIndication_Default()
        {
            _newBannerIndication.PostStateMachineEvent("default");
        }

        public void NewBannerIndication_Show()
        {
            _newBannerIndication.PostStateMachineEvent("show");
        }

        public void TournomaniaTooltip_Default()
        {
            _tournomaniaTooltip.PostStateMachineEvent("default");
        }

        public void TournomaniaTooltip_Left()
        {
            _tournomaniaTooltip.PostStateMachineEvent("left");
        }

        public void TournomaniaTooltip_Central()
        {
            _tournomaniaTooltip.PostStateMachineEvent("central");
        }

        public void TournomaniaTooltip_Right()
        {
            _tournomaniaTooltip.PostStateMachineEvent("right");
        }

        /// <summary>
        /// Binds nodes by id in an order that matters: later lookups search inside nodes found
        /// earlier, so _txtTimer is found inside _timer, which is inside _iconContainer, which is
        /// inside _iconBtn.
        /// </summary>
        protected override void InitializeComponents()
        {
            _iconBtn = _sceneObject.FindById<ButtonNode>("IconBtn");
            _newBannerIndication = _sceneObject.FindById<ControlNode>("NewBannerIndication");
            _tournomaniaTooltip = _sceneObject.FindById<WidgetNode>("TournomaniaTooltip");
            _iconContainer = _iconBtn.FindById<ControlNode>("IconContainer");
            _txtTournamania = _iconBtn.FindById<BitmapTextNode>("txtTournamania");
            _disableIconContainer = _iconBtn.FindById<ControlNode>("DisableIconContainer");
            _txtLevelTournamania = _tournomaniaTooltip.FindById<MultilineBitmapTextNode>("txtLevelTournamania");
            _timer = _iconContainer.FindById<ContainerNode>("Timer");
            _txtTimer = _timer.FindById<BitmapTextNode>("txtTimer");
            _texts = _timer.FindById<ContainerNode>("texts");
            _plural_day_zero = _texts.FindById<BitmapTextNode>("plural_day_zero");
            _plural_day_one = _texts.FindById<BitmapTextNode>("plural_day_one");
            _plural_day_two = _texts.FindById<BitmapTextNode>("plural_day_two");
            _plural_day_few = _texts.FindById<BitmapTextNode>("plural_day_few");
            _plural_day_many = _texts.FindById<BitmapTextNode>("plural_day_many");
            _plural_day_other = _texts.FindById<BitmapTextNode>("plural_day_other");

            // The base call comes only after every field has been bound.
            base.InitializeComponents();
        }

        public ButtonNode _iconBtn;
        public ControlNode _newBannerIndication;
        public WidgetNode _tournomaniaTooltip;
        public ControlNode _iconContainer;
        public BitmapTextNode _txtTournamania;
        public ControlNode _disableIconContainer;
        public MultilineBitmapTextNode _txtLevelTournamania;
        public ContainerNode _timer;
        public BitmapTextNode _txtTimer;
        public ContainerNode _texts;
        public BitmapTextNode _plural_day_zero;
        public BitmapTextNode _plural_day_one;
        public BitmapTextNode _plural_day_two;
        public BitmapTextNode _plural_day_few;
        public BitmapTextNode _plural_day_many;
        public BitmapTextNode _plural_day_other;
        #endregion
    }

    /// <summary>
    /// Locked variant bound to the same scene resource; it exposes the shared button and tooltip
    /// nodes through the LockIconViewBase overrides.
    /// </summary>
    [SceneResource("BottomBar/Icons/sceneTournamaniaIcon.object", ScreenConstructor.Default, SceneVersion.Version1)]
    public class TournamaniaLockIconView : LockIconViewBase
    {
        /// <summary>
        /// Gives the base class the same IconBtn node that the normal view uses.
        /// </summary>
        public override ButtonNode Icon => _iconBtn;

        public override void ShowLock()
        {
            IconBtn_UpLock();
        }

        public override void HideLockTooltip()
        {
            TournomaniaTooltip_Default();
        }

        public override void OnShowLockTooltip(string level, string state)
        {
            // The state is sent as a parameter event rather than a fixed name, so the tooltip
            // moves to whatever state the caller passes; the level text is set afterwards.
            _tournomaniaTooltip.StateMachine.SendEvent(new ParamEvent<string>(state));
            _txtLevelTournamania.TextBlockRenderer.Text = level;
        }

        public TournamaniaLockIconView(ContainerNode rootNode, IHierarchicContentManager contentManager, Game game)
            : base(rootNode, contentManager, game)
        {
        }

        #region Code generated scene unit based on Tournamania/SceneTournamaniaIcon
        /// <summary>
        /// Same generated bindings and state helpers as in TournamaniaIconView, repeated here
        /// because the two classes do not share them.
        /// </summary>
        public string PluralDayZeroText => _plural_day_zero.GetVisualText();
        public string PluralDayOneText => _plural_day_one.GetVisualText();
        public string PluralDayTwoText => _plural_day_two.GetVisualText();
        public string PluralDayFewText => _plural_day_few.GetVisualText();
        public string PluralDayManyText => _plural_day_many.GetVisualText();
        public string PluralDayOtherText => _plural_day_other.GetVisualText();

        public void IconBtn_Up()
        {
            _iconBtn.PostStateMachineEvent("up");
        }

        public void IconBtn_UpLock()
        {
            _iconBtn.PostStateMachineEvent("upLock");
        }

        public void IconBtn_Disable()
        {
            _iconBtn.PostStateMachineEvent("disable");
        }

        public void IconContainer_DefaultTournamaniaIcon()
        {
            _iconContainer.PostStateMachineEvent("DefaultTournamaniaIcon");
        }

        public void IconContainer_TournamaniaWithAceIcon()
        {
            _iconContainer.PostStateMachineEvent("TournamaniaWithAceIcon");
        }

        public void DisableIconContainer_DefaultDisableTournamaniaIcon()
        {
            _disableIconContainer.PostStateMachineEvent("DefaultDisableTournamaniaIcon");
        }

        public void DisableIconContainer_DisableTournamaniaWithAceIcon()
        {
            _disableIconContainer.PostStateMachineEvent("DisableTournamaniaWithAceIcon");
        }

        public void NewBannerIndication_Default()
        {
            _newBannerIndication.PostStateMachineEvent("default");
        }

        public void NewBannerIndication_Show()
        {
            _newBannerIndication.PostStateMachineEvent("show");
        }

        public void TournomaniaTooltip_Default()
        {
            _tournomaniaTooltip.PostStateMachineEvent("default");
        }

        public void TournomaniaTooltip_Left()
        {
            _tournomaniaTooltip.PostStateMachineEvent("left");
        }

        public void TournomaniaTooltip_Central()
        {
            _tournomaniaTooltip.PostStateMachineEvent("central");
        }

        public void TournomaniaTooltip_Right()
        {
            _tournomaniaTooltip.PostStateMachineEvent("right");
        }

        /// <summary>
        /// Same lookup order as the normal view; each child node is searched inside a parent bound
        /// just before it.
        /// </summary>
        protected override void InitializeComponents()
        {
            _iconBtn = _sceneObject.FindById<ButtonNode>("IconBtn");
            _newBannerIndication = _sceneObject.FindById<ControlNode>("NewBannerIndication");
            _tournomaniaTooltip = _sceneObject.FindById<WidgetNode>("TournomaniaTooltip");
            _iconContainer = _iconBtn.FindById<ControlNode>("IconContainer");
            _txtTournamania = _iconBtn.FindById<BitmapTextNode>("txtTournamania");
            _disableIconContainer = _iconBtn.FindById<ControlNode>("DisableIconContainer");
            _txtLevelTournamania = _tournomaniaTooltip.FindById<MultilineBitmapTextNode>("txtLevelTournamania");
            _timer = _iconContainer.FindById<ContainerNode>("Timer");
            _txtTimer = _timer.FindById<BitmapTextNode>("txtTimer");
            _texts = _timer.FindById<ContainerNode>("texts");
            _plural_day_zero = _texts.FindById<BitmapTextNode>("plural_day_zero");
            _plural_day_one = _texts.FindById<BitmapTextNode>("plural_day_one");
            _plural_day_two = _texts.FindById<BitmapTextNode>("plural_day_two");
            _plural_day_few = _texts.FindById<BitmapTextNode>("plural_day_few");
            _plural_day_many = _texts.FindById<BitmapTextNode>("plural_day_many");
            _plural_day_other = _texts.FindById<BitmapTextNode>("plural_day_other");

            base.InitializeComponents();
        }

        public ButtonNode _iconBtn;
        public ControlNode _newBannerIndication;
        public WidgetNode _tournomaniaTooltip;
        public ControlNode _iconContainer;
        public BitmapTextNode _txtTournamania;
        public ControlNode _disableIconContainer;
        public MultilineBitmapTextNode _txtLevelTournamania;
        public ContainerNode _timer;
        public BitmapTextNode _txtTimer;
        public ContainerNode _texts;
        public BitmapTextNode _plural_day_zero;
        public BitmapTextNode _plural_day_one;
        public BitmapTextNode _plural_day_two;
        public BitmapTextNode _plural_day_few;
        public BitmapTextNode _plural_day_many;
        public BitmapTextNode _plural_day_other;
        #endregion
    }
}
