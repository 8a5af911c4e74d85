/*
 * Binds the daily challenges bottom-bar icon scene to named node fields and sets its look by
 * posting fixed event strings to the state machines of those nodes. LockIconViewBase drives the
 * lock flow through three overrides. ShowLock puts the button into its locked state.
 * OnShowLockTooltip moves the tooltip to a position state and writes the level text.
 * HideLockTooltip returns the tooltip to its default state. InitializeComponents must fill the
 * fields before any of these runs, because each one dereferences them.
 */
using Evtero;
using Evtero.Content;
using Evtero.Core;
using Evtero.Events;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using TextHelpers = Evtero.Ext.Utils.TextHelpers;
namespace BRITEVEX.Arena.Panels.Bottom.Icons.Views.LockView
{
    using Game = Evtero.Game;
    /// <summary>
    /// The node ids searched in InitializeComponents are looked up in the scene object loaded from
    /// this resource path.
    /// </summary>
    [SceneResource("BottomBar/Icons/sceneDailyChallengesIcon.object")]
    public class DashesLockIconView : LockIconViewBase
    {
        /// <summary>
        /// These public node fields are assigned only in InitializeComponents, so each one is null
        /// until that method has run.
        /// </summary>
        public ButtonNode _iconBtn;
        public WidgetNode _dailyDashTooltip;
        public ControlNode _newBannerIndication;
        public BitmapTextNode _txtDailyDash;
        public ControlNode _timetContainer;
        public ControlNode _notification;
        public MultilineBitmapTextNode _txtLevelDailyDash;
        public BitmapTextNode _txtTimer;
        public ContainerNode _texts;
        public BitmapTextNode _numberTxt;
        /// <summary>
        /// There is one text node per plural category name, and all of them are children of _texts;
        /// their text is read through the PluralDay*Text properties at the end of the class.
        /// </summary>
        public BitmapTextNode _plural_day_zero;
        public BitmapTextNode _plural_day_one;
        public BitmapTextNode _plural_day_two;
        public BitmapTextNode _plural_day_few;
        public BitmapTextNode _plural_day_many;
        public BitmapTextNode _plural_day_other;

        public DashesLockIconView(ContainerNode rootNode, IHierarchicContentManager contentManager, Game game) : base(rootNode, contentManager, game)
        {
        }

        /// <summary>
        /// The base constructor reads Icon to hook Clicked, so _iconBtn must already be set when
        /// base construction reaches that point.
        /// </summary>
        public override ButtonNode Icon => _iconBtn;

        public override void ShowLock()
        {
            IconBtn_UpLock();
        }

        public override void HideLockTooltip()
        {
            DailyDashTooltip_Default();
        }
        
        /// <summary>
        /// Sends the state string as a parameterized event to the tooltip's state machine. The
        /// LockTooltipPosition values are the same strings as the "left", "central" and "right"
        /// events posted by the DailyDashTooltip_ methods. The level text goes to the multiline
        /// text node inside the tooltip after the state event.
        /// </summary>
        public override void OnShowLockTooltip(string level, string state)
        {
            _dailyDashTooltip.StateMachine.SendEvent(new ParamEvent<string>(state));
            _txtLevelDailyDash.TextBlockRenderer.Text = level;
        }

        public void IconBtn_Up()
        {
            _iconBtn.PostStateMachineEvent("up");
        }
        
        public void IconBtn_UpLock()
        {
            _iconBtn.PostStateMachineEvent("upLock");
        }

        /// <summary>
        /// Posts the event "disable"; the matching method in AdventuresLockIconView posts
        /// "disabled" instead.
        /// </summary>
        public void IconBtn_Disable()
        {
            _iconBtn.PostStateMachineEvent("disable");
        }

        public void NewBannerIndication_Default()
        {
            _newBannerIndication.PostStateMachineEvent("default");
        }

        public void NewBannerIndication_Show()
        {
            _newBannerIndication.PostStateMachineEvent("show");
        }
        
        /// <summary>
        /// _timetContainer holds both _txtTimer and the _texts group of plural day labels, so these
        /// two events act on the whole timer block.
        /// </summary>
        public void TimetContainer_HideTimer()
        {
            _timetContainer.PostStateMachineEvent("HideTimer");
        }

        public void TimetContainer_ShowTimer()
        {
            _timetContainer.PostStateMachineEvent("ShowTimer");
        }
        
        public void Notification_NotificationHide()
        {
            _notification.PostStateMachineEvent("NotificationHide");
        }

        public void Notification_NotificationShow()
        {
            _notification.PostStateMachineEvent("NotificationShow");
        }

        /// <summary>
        /// HideLockTooltip routes here, and the base class calls it on the first touch release
        /// after the tooltip was shown.
        /// </summary>
        public void DailyDashTooltip_Default()
        {
            _dailyDashTooltip.PostStateMachineEvent("default");
        }

        public void DailyDashTooltip_Left()
        {
            _dailyDashTooltip.PostStateMachineEvent("left");
        }

        public void DailyDashTooltip_Central()
        {
            _dailyDashTooltip.PostStateMachineEvent("central");
        }

        public void DailyDashTooltip_Right()
        {
            _dailyDashTooltip.PostStateMachineEvent("right");
        }

        /// <summary>
        /// Lookups run parent first. The button and the tooltip come from the scene root, and their
        /// children are then searched inside them, with the plural labels last inside _texts.
        /// Moving a line above the one that assigns its parent would search a null node.
        /// base.InitializeComponents runs only after every field is set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _iconBtn = _sceneObject.FindById<ButtonNode>("IconBtn");
            _dailyDashTooltip = _sceneObject.FindById<WidgetNode>("DailyDashTooltip");
            _newBannerIndication = _iconBtn.FindById<ControlNode>("NewBannerIndication");
            _txtDailyDash = _iconBtn.FindById<BitmapTextNode>("txtDailyDash");
            _timetContainer = _iconBtn.FindById<ControlNode>("timetContainer");
            _notification = _iconBtn.FindById<ControlNode>("Notification");
            _txtLevelDailyDash = _dailyDashTooltip.FindById<MultilineBitmapTextNode>("txtLevelDailyDash");
            _txtTimer = _timetContainer.FindById<BitmapTextNode>("txtTimer");
            _texts = _timetContainer.FindById<ContainerNode>("texts");
            _numberTxt = _notification.FindById<BitmapTextNode>("NumberTxt");
            _plural_day_zero = _texts.FindById<BitmapTextNode>("plural_day_zero");
            _plural_day_one = _texts.FindById<BitmapTextNode>("plural_day_one");
            _plural_day_two = _texts.FindById<BitmapTextNode>("plural_day_two");
            _plural_day_few = _texts.FindById<BitmapTextNode>("plural_day_few");
            _plural_day_many = _texts.FindById<BitmapTextNode>("plural_day_many");
            _plural_day_other = _texts.FindById<BitmapTextNode>("plural_day_other");
            base.InitializeComponents();
        }

        /// <summary>
        /// Each property reads the current visual text of one plural-form node on every access. The
        /// names follow the CLDR plural categories; for example, in English a count of 1 falls
        /// under "one" and 5 under "other", so a caller can take the form that matches a day count.
        /// </summary>
        public string PluralDayZeroText => TextHelpers.GetVisualText(_plural_day_zero);
        public string PluralDayOneText => TextHelpers.GetVisualText(_plural_day_one);
        public string PluralDayTwoText => TextHelpers.GetVisualText(_plural_day_two);
        public string PluralDayFewText => TextHelpers.GetVisualText(_plural_day_few);
        public string PluralDayManyText => TextHelpers.GetVisualText(_plural_day_many);
        public string PluralDayOtherText => TextHelpers.GetVisualText(_plural_day_other);
    }
}
