/*
 * Lock-state view of the daily challenges icon, built on the same scene resource and node ids as
 * DailyChallengesIconView. It fills in the LockIconViewBase members. Icon exposes the button,
 * ShowLock puts the button into its "upLock" state, OnShowLockTooltip moves the tooltip to a state
 * named by the caller and writes the level text, and HideLockTooltip returns the tooltip to
 * "default". Every visual change is a string event sent to a node's state machine, so the names
 * used must exist in the scene file.
 */
using Evtero;
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using Evtero.Events;
using Evtero.Renderers;

namespace BRITEVEX.Arena.Panels.Bottom.Icons.Views.LockView
{
	using Game = Evtero.Game;
	[SceneResource("BottomBar/Icons/sceneDailyChallengesIcon.object", ScreenConstructor.AllPreviews)]
	public class DailyChallengesLockIconView : LockIconViewBase
	{
	    /// <summary>
	    /// Node fields are public and are assigned in InitializeComponents from the scene by id.
	    /// </summary>
	    public ButtonNode _iconBtn;
		public WidgetNode _dailyChallengesTooltip;
		public ControlNode _newBannerIndication;
		public ControlNode _timetContainer;
		public ControlNode _notification;
		public BitmapTextNode _levelTxt;
		public BitmapTextNode _timeTxt;
		public BitmapTextNode _numberTxt;

	    /// <summary>
	    /// Adds no work of its own; all node binding happens in InitializeComponents.
	    /// </summary>
	    public DailyChallengesLockIconView(ContainerNode rootNode, IHierarchicContentManager contentManager, Game game) 
            : base(rootNode, contentManager, game)
	    {
	        
	    }

        public override ButtonNode Icon
	    {
	        // Returns the button found in InitializeComponents; it holds no value before that
	        // method has run.
	        get { return _iconBtn;  }
	    }

	    public override void ShowLock()
	    {
            // Sends the "upLock" event, putting the button into its locked look.
            IconBtn_UpLock();
	    }

	    public override void HideLockTooltip()
	    {
	        // Returns the tooltip to its "default" state, the same event
	        // DailyChallengesTooltip_Default sends.
	        DailyChallengesTooltip_Default();
	    }

	    public override void OnShowLockTooltip(string level, string state)
	    {
            // The caller's state string is sent unchanged as the tooltip event, so it has to name
            // a tooltip state, such as "left", "central" or "right" as used by the helpers below.
            _dailyChallengesTooltip.StateMachine.SendEvent(new ParamEvent<string>(state));
	        // The level string is written straight to the text line renderer after the tooltip
	        // state change.
	        _levelTxt.TextLineRenderer.Text = level;
	    }

        #region MonoStates

        /// <summary>
        /// These event helpers mirror those in DailyChallengesIconView. Within this class, only
        /// "upLock" and the tooltip "default" are called.
        /// </summary>
        public void IconBtn_Up()
        {
            this._iconBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        public void IconBtn_UpLock()
        {
            this._iconBtn.StateMachine.SendEvent(new ParamEvent<string>("upLock"));
        }

        public void IconBtn_Disable()
        {
            this._iconBtn.StateMachine.SendEvent(new ParamEvent<string>("disable"));
        }

        public void NewBannerIndication_Default()
        {
            this._newBannerIndication.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }

        public void NewBannerIndication_Show()
        {
            this._newBannerIndication.StateMachine.SendEvent(new ParamEvent<string>("show"));
        }

        public void TimetContainer_HideTimer()
        {
            this._timetContainer.StateMachine.SendEvent(new ParamEvent<string>("HideTimer"));
        }

        public void TimetContainer_ShowTimer()
        {
            this._timetContainer.StateMachine.SendEvent(new ParamEvent<string>("ShowTimer"));
        }

        public void Notification_NotificationHide()
        {
            this._notification.StateMachine.SendEvent(new ParamEvent<string>("NotificationHide"));
        }

        public void Notification_NotificationShow()
        {
            this._notification.StateMachine.SendEvent(new ParamEvent<string>("NotificationShow"));
        }

        public void DailyChallengesTooltip_Default()
        {
            this._dailyChallengesTooltip.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }

        public void DailyChallengesTooltip_Left()
        {
            this._dailyChallengesTooltip.StateMachine.SendEvent(new ParamEvent<string>("left"));
        }

        public void DailyChallengesTooltip_Central()
        {
            this._dailyChallengesTooltip.StateMachine.SendEvent(new ParamEvent<string>("central"));
        }

        public void DailyChallengesTooltip_Right()
        {
            this._dailyChallengesTooltip.StateMachine.SendEvent(new ParamEvent<string>("right"));
        }

        #endregion

        /// <summary>
        /// Same lookup as the unlocked view. The button and tooltip come from the scene root, then
        /// the children from them, so parents must be assigned first. The ids must match the shared
        /// scene file.
        /// </summary>
        protected override void InitializeComponents()
		{
            this._iconBtn = this._sceneObject.FindById<ButtonNode>("IconBtn");
            this._dailyChallengesTooltip = this._sceneObject.FindById<WidgetNode>("DailyChallengesTooltip");
            this._newBannerIndication = this._iconBtn.FindById<ControlNode>("NewBannerIndication");
            this._timetContainer = this._iconBtn.FindById<ControlNode>("timetContainer");
            this._notification = this._iconBtn.FindById<ControlNode>("Notification");
            this._levelTxt = this._dailyChallengesTooltip.FindById<BitmapTextNode>("LevelTxt");
            this._timeTxt = this._timetContainer.FindById<BitmapTextNode>("TimeTxt");
            this._numberTxt = this._notification.FindById<BitmapTextNode>("NumberTxt");

			base.InitializeComponents();
		}
	}
}
