/*
 * Hosts a popup with a friends tab and a leaders tab, both built as FriendsContent instances, and
 * switches between them through a state machine on the page object. The constructor re-raises each
 * tab's invite, connect and permission events as the popup's own events, and closes the popup when
 * either tab asks to close. ShowFriends attaches gift handlers to each friend model. These raise
 * the popup's send events together with a callback that refreshes the friends tab, and the array
 * is then handed to that tab. Tab switches are also reported to analytics.
 */
using System;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Utils;
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Friends
{
    [SceneResource(@"Popups/GiftsFriends/sceneFriends@.object", ScreenConstructor.RealLayout)]
    public class FriendsLeadersPopup : Popup<Unit>
    {
        private readonly RenvatraAnalytics _analytics;

        private FriendsContent _friendsTab;
        private FriendsContent _leadersTab;

        /// <summary>
        /// These events start as empty delegates, so they can be raised with no subscribers.
        /// </summary>
        public event Action InviteClicked = delegate { };
        public event Action ConnectToFbClicked = delegate { };
        public event Action ProvidePermissionsClicked = delegate { };
        /// <summary>
        /// The Action argument is a callback that refreshes the friends tab; handlers can invoke it
        /// to redraw the rows.
        /// </summary>
        public event Action<FriendListItemModel, Action> SendFreeSpinsClicked = delegate { };
        public event Action<FriendListItemModel, Action> SendFreeCoinsClicked = delegate { };

        #region Components

        protected Button _closeBtn;

        protected SceneObject _page;
        protected SceneObject _friendsContent;
        protected SceneObject _leadersContent;

        protected TextSceneObject _leaderBoardText;
        protected TextSceneObject _friendsText;
        protected Button _leaderBoardInsetBtn;
        protected Button _friendsInsetBtn;

        #endregion

        public FriendsLeadersPopup(SceneObject rootSceneObject, UIFactory uiFactory, RenvatraAnalytics analytics)
            : base(rootSceneObject)
        {
            _analytics = analytics;

            // Both tabs come from the factory rather than from the scene. They are only parented
            // into their placeholder containers at the end of the constructor.
            HandleCloseButton(_closeBtn);

            _leaderBoardInsetBtn.Clicked += LeadersTabClicked;
            _friendsInsetBtn.Clicked += FriendsTabClicked;

            _friendsTab = uiFactory.CreateAndInitialize<FriendsContent>();
            _friendsTab.Close += () => DoClose(Unit.Nothing);
            _friendsTab.InviteClicked += () => InviteClicked();
            _friendsTab.ConnectToFbClicked += () => ConnectToFbClicked();
            _friendsTab.GivePermissionsClicked += () => ProvidePermissionsClicked();

            _leadersTab = uiFactory.CreateAndInitialize<FriendsContent>();
            _leadersTab.Close += () => DoClose(Unit.Nothing);
            _leadersTab.InviteClicked += () => InviteClicked();
            _leadersTab.ConnectToFbClicked += () => ConnectToFbClicked();
            _leadersTab.GivePermissionsClicked += () => ProvidePermissionsClicked();

            _leadersContent.AddChild(_leadersTab);
            _friendsContent.AddChild(_friendsTab);
        }

        /// <summary>
        /// Switches the visible tab and logs a UI path for analytics; the leaders handler does the
        /// same with its own path.
        /// </summary>
        private void FriendsTabClicked()
        {
            Page_ShowFriendsTab();
            _analytics.TrackUI("/friends/friends-tab/");
        }

        private void LeadersTabClicked()
        {
            Page_ShowLeaderBoardTab();
            _analytics.TrackUI("/friends/leaders-tab/");
        }

        /// <summary>
        /// Only the friends tab changes here; the leaders tab keeps its current frame.
        /// </summary>
        public void ShowNoPermissionMode()
        {
            _friendsTab.WindowFrame_ShowFriendsScoreboard();
        }

        public void ShowSaMode()
        {
            _friendsTab.WindowFrame_ShowFriendsSAMode();
            _leadersTab.WindowFrame_ShowLeadersSAMode();
        }

        public void ShowLoaders()
        {
            _friendsTab.WindowFrame_ShowPreloader();
            _leadersTab.WindowFrame_ShowPreloader();
        }

        public void ShowLeaders(LeaderboardListItemModel[] leaders)
        {
            _leadersTab.SetData(leaders);
        }

        /// <summary>
        /// A null or empty array skips the wiring but is still passed to the friends tab. The
        /// per-iteration friend variable gives each lambda its own model, so a click on the second
        /// row reports the second row's model.
        /// </summary>
        public void ShowFriends(FriendListItemModel[] friends)
        {
            if (friends != null && friends.Length > 0)
                for (var i = 0; i < friends.Length; i++)
                {
                    var friend = friends[i];
                    friend.SendFreeCoinsClicked += () => SendFreeCoinsClicked(friend, () => _friendsTab.RefreshData());
                    friend.SendFreeSpinsClicked += () => SendFreeSpinsClicked(friend, () => _friendsTab.RefreshData());
                }

            _friendsTab.SetData(friends);
        }

        public void Page_ShowFriendsTab()
        {
            _page.StateMachine.PostEvent(new ParamEvent<FastString>("ShowFriendsTab"));
        }

        public void Page_ShowLeaderBoardTab()
        {
            _page.StateMachine.PostEvent(new ParamEvent<FastString>("ShowLeaderBoardTab"));
        }

        /// <summary>
        /// Tab containers, labels and tab buttons are looked up under Page; only the close button
        /// is looked up from the root. Base initialisation runs last.
        /// </summary>
        protected override void InitializeComponents()
        {
            _closeBtn = _sceneObject.FindById<Button>(FastString.Make("CloseBtn"));
            _page = _sceneObject.FindById<SceneObject>(FastString.Make("Page"));
            _friendsContent = _page.FindById<SceneObject>(FastString.Make("friendsContent"));
            _leadersContent = _page.FindById<SceneObject>(FastString.Make("leadersContent"));
            _leaderBoardText = _page.FindById<TextSceneObject>(FastString.Make("LeaderBoardText"));
            _friendsText = _page.FindById<TextSceneObject>(FastString.Make("FriendsText"));
            _leaderBoardInsetBtn = _page.FindById<Button>(FastString.Make("LeaderBoardInsetBtn"));
            _friendsInsetBtn = _page.FindById<Button>(FastString.Make("FriendsInsetBtn"));
            base.InitializeComponents();
        }
    }
}
