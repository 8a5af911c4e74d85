/*
 * Shows a popup panel that lists friend or leaderboard entries and lets the user invite friends,
 * connect to Facebook or grant permissions. InitializeComponents looks up the child widgets by id
 * under the window frame, and the constructor wires their clicks to the public events that the
 * owner handles. Each SetData overload either builds a scrolling list from the array or, for null
 * or empty input, moves the frame to an error or no-friends state. Those frame states, and the
 * preloader's, change only by posting named events to the scene state machines. RefreshData needs
 * a list already built by SetData.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.GamePlugin;
using Evtero.SceneV2.Widgets;
using Evtero.Scene;
using Evtero.Events;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.Utils;
using Color = Evtero.Color;
using UIFactory = BRITEVEX.Shared.UIFactory;

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Friends
{
    /// <summary>
    /// Binds this control to the scene asset at this path, which must contain every id that
    /// InitializeComponents looks up.
    /// </summary>
    [SceneResource("Popups/GiftsFriends/sceneFriendsContent3x2.object", ScreenConstructor.Animated)]
    public class FriendsContent : UIControl
    {
        private readonly UIFactory _uiFactory;
        /// <summary>
        /// One localized label is shared by both invite buttons, so they always read the same.
        /// </summary>
        private readonly string INVITE_TEXT = AppResources.Popups_btnName_InviteFriends;

        /// <summary>
        /// Stays null until a SetData call with a non-empty array finishes building the list.
        /// </summary>
        private TableView _scroll;

        protected SceneObject _windowFrame;
        protected Button _nextBtn;
        protected TextSceneObject _titleText;
        protected TextSceneObject _line3Txt;
        protected TextSceneObject _line0Txt;
        protected TextSceneObject _t1;
        protected TextSceneObject _line1Txt;
        protected TextSceneObject _fiendsText;
        protected TextSceneObject _t2;
        protected Button _inviteBtn;
        protected TextSceneObject _line1lTxt;
        protected TextSceneObject _t3;
        protected SceneObject _scrollBarContainer;
        protected Button _noFriendsBtn;
        protected Button _connectBtn;
        protected Button _okBtn;
        protected SceneObject _preloader;
        protected SceneObject _placeItem;
        /// <summary>
        /// FindAllById fills these, so they hold every matching text under the frame, not just the
        /// first.
        /// </summary>
        protected IReadOnlyCollection<TextSceneObject> _windowFrameTitleTxt;
        protected IReadOnlyCollection<TextSceneObject> _windowFrameLine2Txt;
        protected TextSceneObject _nextBtnBtnName;
        protected TextSceneObject _inviteBtnBtnName;
        protected TextSceneObject _noFriendsBtnBtnName;
        protected TextSceneObject _connectBtnBtnName;
        protected TextSceneObject _okBtnBtnName;

        /// <summary>
        /// Each event starts with an empty handler, so it can be raised with no subscriber without
        /// throwing.
        /// </summary>
        public event Action Close = delegate { };
        public event Action InviteClicked = delegate { };
        public event Action ConnectToFbClicked = delegate { };
        public event Action GivePermissionsClicked = delegate { };

        /// <summary>
        /// The body uses the widget fields, so the lookups in InitializeComponents must have run
        /// before it.
        /// </summary>
        public FriendsContent(SceneObject rootSceneObject, UIFactory uiFactory) : base(rootSceneObject)
        {
            _uiFactory = uiFactory;

            _connectBtn.Clicked += () => ConnectToFbClicked();
            _nextBtn.Clicked += () => GivePermissionsClicked();
            _nextBtnBtnName.Text = AppResources.Popups_btnName_Next;
            
            _inviteBtn.Clicked += () => InviteClicked();
            // The no-friends button raises the same event as the normal invite button, so the
            // owner handles one invite path.
            _noFriendsBtn.Clicked += () => InviteClicked();
            
            _inviteBtnBtnName.Text = INVITE_TEXT; 
            _noFriendsBtnBtnName.Text = INVITE_TEXT; 
            _okBtn.Clicked += () => Close();
            // The OK button starts hidden; the frame's state machine may show it in some states.
            _okBtn.Visible = false;
            _okBtnBtnName.Text = AppResources.Popups_btnName_Ok;
        }

        /// <summary>
        /// This is async void, so the caller cannot await it, and it may return before the list
        /// exists. A non-empty array builds a scrolling list of LeadersListItem rows and passes
        /// WindowFrame_ShowScrollBar as a callback. A null array shows the error state, and an
        /// empty array shows the no-friends state.
        /// </summary>
        public async void SetData(LeaderboardListItemModel[] leaders)
        {
            if (leaders != null && leaders.Length > 0)
            {
                _scroll = await MvcUtils.CreateScroll<LeadersListItem, LeaderboardListItemModel>(new SimpleListModel<LeaderboardListItemModel>(leaders),
                    _uiFactory, _placeItem, _scrollBarContainer, WindowFrame_ShowScrollBar, 1);
               
            }
            else
            {
                // CreateScroll is not awaited on this path, so the code switches to the game
                // thread itself before it posts frame events.
                await SwitchContext.To(this.Game.Platform.GameThreadEnvironment);
                // Null means the data could not be loaded, not that the list is empty, so it gets
                // the error state instead of the no-friends state.
                if (leaders == null)
                {
                    WindowFrame_ShowError();
                }
                else if (leaders.Length == 0)
                {
                    WindowFrame_ShowNoFriends();
                }
            }
        }

        /// <summary>
        /// Works like the leaderboard overload, but builds FriendsListItem rows from friend models.
        /// </summary>
        public async void SetData(FriendListItemModel[] friends)
        {
            if (friends != null && friends.Length > 0)
            {
                _scroll = await MvcUtils.CreateScroll<FriendsListItem, FriendListItemModel>(new SimpleListModel<FriendListItemModel>(friends),
                    _uiFactory, _placeItem, _scrollBarContainer, WindowFrame_ShowScrollBar, 1);

            }
            else
            {
                await SwitchContext.To(this.Game.Platform.GameThreadEnvironment);
                if (friends == null)
                {
                    WindowFrame_ShowError();
                }
                else if (friends.Length == 0)
                {
                    WindowFrame_ShowNoFriends();
                }
            }
        }

        /// <summary>
        /// Needs a SetData call with a non-empty array to have completed first, because _scroll is
        /// null until then.
        /// </summary>
        public void RefreshData()
        {
            _scroll.DataModel.Invalidate(0);
        }

        public void WindowFrame_ShowScrollBar() 
        { 
            // Each WindowFrame_ method posts one event name to the frame's state machine. The name
            // must match a state event in the scene asset, or the frame will not change.
            _windowFrame.StateMachine.PostEvent(new ParamEvent<Evtero.FastString>("ShowScrollBar")); 
        }

        public void WindowFrame_ShowError() 
        { 
            _windowFrame.StateMachine.PostEvent(new ParamEvent<Evtero.FastString>("ShowError")); 
        }
        
        public void WindowFrame_ShowLeadersSAMode() 
        { 
            _windowFrame.StateMachine.PostEvent(new ParamEvent<Evtero.FastString>("ShowLeadersSAMode")); 
        }

        public void WindowFrame_ShowFriendsSAMode() 
        { 
            _windowFrame.StateMachine.PostEvent(new ParamEvent<Evtero.FastString>("ShowFriendsSAMode")); 
        }

        public void WindowFrame_ShowFriendsScoreboard() 
        { 
            _windowFrame.StateMachine.PostEvent(new ParamEvent<Evtero.FastString>("ShowFriendsScoreboard")); 
        }

        public void WindowFrame_ShowConnectToFb() 
        { 
            _windowFrame.StateMachine.PostEvent(new ParamEvent<Evtero.FastString>("ShowConnectToFb")); 
        }

        public void WindowFrame_ShowNoFriends() 
        { 
            _windowFrame.StateMachine.PostEvent(new ParamEvent<Evtero.FastString>("ShowNoFriends")); 
        }

        public void WindowFrame_ShowPreloader() 
        { 
            _windowFrame.StateMachine.PostEvent(new ParamEvent<Evtero.FastString>("ShowPreloader")); 
        }

        /// <summary>
        /// The preloader uses lowercase event names, unlike the frame events.
        /// </summary>
        public void Preloader_Hide() { _preloader.StateMachine.PostEvent(new ParamEvent<Evtero.FastString>("hide")); }

        public void Preloader_Show() { _preloader.StateMachine.PostEvent(new ParamEvent<Evtero.FastString>("show")); }

        /// <summary>
        /// Resolves the named widgets from the scene tree. The frame comes first because the other
        /// lookups search under it, and button labels are then searched under their own buttons. If
        /// an id is renamed in the scene asset, it must also be changed here.
        /// </summary>
        protected override void InitializeComponents ()
        {
            _windowFrame = this._sceneObject.FindById<SceneObject>("WindowFrame");
            _nextBtn = this._windowFrame.FindById<Button>("NextBtn");
            _titleText = this._windowFrame.FindById<TextSceneObject>("TitleText");
            _line3Txt = this._windowFrame.FindById<TextSceneObject>("Line3Txt");
            _line0Txt = this._windowFrame.FindById<TextSceneObject>("Line0Txt");
            _t1 = this._windowFrame.FindById<TextSceneObject>("t1");
            _line1Txt = this._windowFrame.FindById<TextSceneObject>("Line1Txt");
            _fiendsText = this._windowFrame.FindById<TextSceneObject>("FiendsText");
            _t2 = this._windowFrame.FindById<TextSceneObject>("t2");
            _inviteBtn = this._windowFrame.FindById<Button>("InviteBtn");
            _line1lTxt = this._windowFrame.FindById<TextSceneObject>("Line1lTxt");
            _t3 = this._windowFrame.FindById<TextSceneObject>("t3");
            _scrollBarContainer = this._windowFrame.FindById<SceneObject>("ScrollBarContainer");
            _noFriendsBtn = this._windowFrame.FindById<Button>("NoFriendsBtn");
            _connectBtn = this._windowFrame.FindById<Button>("ConnectBtn");
            _okBtn = this._windowFrame.FindById<Button>("OkBtn");
            _preloader = this._windowFrame.FindById<SceneObject>("Preloader");
            _placeItem = this._windowFrame.FindById<SceneObject>("PlaceItem");
            // FindAllById returns every matching text, so all copies of these labels can be
            // handled together.
            _windowFrameTitleTxt = this._windowFrame.FindAllById<TextSceneObject>("TitleTxt");
            _windowFrameLine2Txt = this._windowFrame.FindAllById<TextSceneObject>("Line2Txt");
            _nextBtnBtnName = this._nextBtn.FindById<TextSceneObject>("BtnName");
            _inviteBtnBtnName = this._inviteBtn.FindById<TextSceneObject>("BtnName");
            _noFriendsBtnBtnName = this._noFriendsBtn.FindById<TextSceneObject>("BtnName");
            _connectBtnBtnName = this._connectBtn.FindById<TextSceneObject>("BtnName");
            _okBtnBtnName = this._okBtn.FindById<TextSceneObject>("BtnName");
            
            // The base call runs after all fields are assigned, so base code that runs after it
            // sees them set.
            base.InitializeComponents();
        }
    }
}
