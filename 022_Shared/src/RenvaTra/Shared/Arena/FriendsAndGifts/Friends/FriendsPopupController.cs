/*
 * Drives a friends-and-leaderboard popup. On start it creates the FriendsLeadersPopup view and
 * wires its five click events to handlers. With a social-network login it loads data; otherwise it
 * shows the standalone mode. Loading runs two paths at once: a leaderboard of highscores, and the
 * player's app-using friends joined with their highscores and today's gift receivers. Both paths
 * share one linked cancellation token, so when either one gives up with a null result it signals
 * the other. Gift sends, permission requests and login each open their own sub-flow, and a denied
 * permission or the popup's close completes the controller with Unit.Nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using SYDENOR.Common;
using Core.Controllers.Infra.Events;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Shared.Assets;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Friends;
using BRITEVEX.Shared.Friends.UI;
using BRITEVEX.Shared.Gifts.Facade;
using BRITEVEX.Shared.Gifts.View;
using BRITEVEX.Shared.Login;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Navigation.Events;
using AppException = Core.AppException;

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Friends
{
    public class FriendsPopupController : UIControllerWithResultBase, ICommandFactoryAware
    {
        /// <summary>
        /// Maximum number of ids sent in one highscore request by ExtractLeaders. For example, 4500
        /// ids are split into requests of 2000, 2000 and 500.
        /// </summary>
        private const int ChunkFriendsAmount = 2000; 

        private readonly RenvatraAnalytics _analytics;
        private readonly GameSession _session;
        private readonly ISocialNetwork _socialNetwork;
        private readonly LobbyApi _lobbyApi;
        private readonly GiftManager _giftManager;
        private readonly ExecutionStrategies _executionStrategies;

        private readonly ControllerFactory _controllerContext;
        private readonly ICommandFactory _commandFactory;

        /// <summary>
        /// Assigned by InitializePopup only when view creation completes. The handlers and
        /// LoadDataAsync use it without a null check, while OnStop disposes it only if it is set.
        /// </summary>
        private FriendsLeadersPopup _popup;

        // FB event stream: dialogType field values 
        private FbDialogTypes _eventStreamDialogType;
        /// <summary>
        /// Set to true once the friends fetch in LoadDataAsync gets past its error handling, and to
        /// false on AuthDisabled. It starts false, so an invite before any successful load goes
        /// through the permission flow first.
        /// </summary>
        private bool _hasFriendsPermission;

        public FriendsPopupController(
            RenvatraAnalytics analytics, UIFactory uiFactory, GameSession session,
            ISocialNetwork socialNetwork, LobbyApi lobbyApi,
            IOverlayFactory overlayFactory,
            GiftManager giftManager, ExecutionStrategies executionStrategies,
            ControllerFactory controllerContext,
            ICommandFactory commandFactory
        )
            : base(uiFactory, overlayFactory)
        {
            _analytics = analytics;
            _session = session;
            _socialNetwork = socialNetwork;
            _lobbyApi = lobbyApi;
            _giftManager = giftManager;
            _executionStrategies = executionStrategies;

            _controllerContext = controllerContext;
            _commandFactory = commandFactory;
        }

        #region ICommandFactoryAware

        public ICommandFactory CommandFactory
        {
            get { return _commandFactory; }
        }

        #endregion

        #region View Bindings

        public override bool HasFastInitialization { get { return true; } }

        protected override void OnInitialize()
        {
            // Dialog type reported by the analytics events in LogProvidePermissionsClick and
            // OnStop.
            _eventStreamDialogType = FbDialogTypes.ScoreBoard;
        }

        /// <summary>
        /// Holds the view lock and shows an overlay while asking for the friends permission. A
        /// missing connection is retried through a popup, with false as the fallback result. When
        /// permission is granted, user info is refreshed and the data reloaded; otherwise the
        /// controller completes, which ends the popup flow.
        /// </summary>
        private async void OnProvidePermissionsClicked()
        {
            LogProvidePermissionsClick();

            // The lock and overlay are disposed in reverse order and span the permission request,
            // so the user can't interact during it.
            using (var lockedContext = await ViewContext.Lock())
            using (_overlayFactory.Show(lockedContext))
            {
                var hasFriendsPermission = await Exec.AsyncBlock<bool>(() => _socialNetwork.AquirePermission("friends", SocialNetworkPermission.Friends))
                    .With(func => _executionStrategies.RetryIfNoInternetWithPopup<bool>(
                        func,
                        lockedContext,
                        false,
                        StopToken
                    ))
                    .Build();

                if (hasFriendsPermission)
                {
                    _commandFactory.Get<UpdateUserInfoCommand>().Execute();
                    // LoadDataAsync is async void and not awaited, so the overlay and lock are
                    // released as soon as it reaches its first await.
                    LoadDataAsync();
                }
                else
                {
                    Complete(Unit.Nothing);
                }
            }
        }

        private void LogProvidePermissionsClick()
        {
            _analytics.TrackUI("/scoreboard/fb-20-popup/next-button/");
            _analytics.LogEvent(() => new PreLoginFbDialogActionCompleted(_eventStreamDialogType));
        }

        /// <summary>
        /// Opens a social-network login sub-controller, seeded with the current standalone session
        /// and user info. Only a completed login that returns user info is tracked and bubbled up
        /// as a LoginEvent; a cancelled or empty result does nothing.
        /// </summary>
        private async void OnConnectToFbClicked()
        {
            var result = await this.CreateAndAddController<SocialNetworkLoginController, SocialNetworkUserInfo>(
                _controllerContext,
                _overlayFactory,
                cnt => {
                    cnt.StandaloneAccountInfo = new AccountInfo(_session.Session, _session.UserInfo);
                    cnt.Source = "friends";
                });

            if (result.IsCompleted && result.Result != null)
            {
                _analytics.TrackUI("/fconnect/from-friends/");
                DispatchBubblingEvent(new LoginEvent(result.Result));
            }
        }

        /// <summary>
        /// The lambda returns true only after SendGift finishes, so any failure ends in the false
        /// defaults of the strategies. A missing connection is retried, a coupon-send-limit error
        /// shows the limit popup, and recoverable exceptions are turned into false. On success the
        /// item is marked SentSpins and the view's callback runs; on failure only a warning is
        /// logged and the item's status stays unchanged.
        /// </summary>
        private async void OnSendFreeSpinsClicked(FriendListItemModel friendListItemModel, Action callback)
        {
            using (var lockedContext = await ViewContext.Lock())
            using (_overlayFactory.Show(lockedContext))
            {
                Log.Info(LogCategory.Feature | LogCategory.Event | LogCategory.Api, string.Format("Send free spin to {0}", friendListItemModel.Id));

                var isSpinsSent = await Exec.AsyncBlock<bool>(async () => {
                        await _giftManager.SendGift(CouponType.Spins5, friendListItemModel.Id); 

                        return true;
                    })
                    .With(func => _executionStrategies.RetryIfNoInternetWithPopup<bool>(
                        func,
                        lockedContext,
                        false,
                        StopToken
                    ))
                    .With(func => _executionStrategies.ExecuteOnException<ApiResponseException, bool>(
                        func,
                        () => ShowSendLimitPopup(lockedContext),
                        ex => ServerErrorRegistry.IsCouponSendLimitExceeded(ex.ErrorCode),
                        false
                    ))
                    .With(func => _executionStrategies.ReturnOnRecoverableException<bool>(
                        func,
                        false
                    ))
                    .Build();

                if (isSpinsSent)
                {
                    friendListItemModel.GiftStatus = FriendListItemModel.GiftState.SentSpins;
                    callback();
                }
                else
                {
                    Log.Warn(LogCategory.Feature | LogCategory.Event | LogCategory.Api, string.Format("Failed to send free spins to {0}", friendListItemModel.Id));
                }
            }
        }

        /// <summary>
        /// Same flow as OnSendFreeSpinsClicked, but it sends the Coins coupon and marks the item
        /// SentCoins on success.
        /// </summary>
        private async void OnSendFreeCoinsClicked(FriendListItemModel friendListItemModel, Action callback)
        {
            using (var lockedContext = await ViewContext.Lock())
            using (_overlayFactory.Show(lockedContext))
            {
                Log.Info(LogCategory.Feature | LogCategory.Event | LogCategory.Api, string.Format("Send coins to {0}", friendListItemModel.Id));

                var isCoinsSent = await Exec.AsyncBlock<bool>(async () => {
                        await _giftManager.SendGift(CouponType.Coins, friendListItemModel.Id);

                        return true;
                    })
                    .With(func => _executionStrategies.RetryIfNoInternetWithPopup<bool>(
                        func,
                        lockedContext,
                        false,
                        StopToken
                    ))
                    .With(func => _executionStrategies.ExecuteOnException<ApiResponseException, bool>(
                        func,
                        () => ShowSendLimitPopup(lockedContext),
                        ex => ServerErrorRegistry.IsCouponSendLimitExceeded(ex.ErrorCode),
                        false
                    ))
                    .With(func => _executionStrategies.ReturnOnRecoverableException<bool>(
                        func,
                        false
                    ))
                    .Build();

                if (isCoinsSent)
                {
                    Log.Info(LogCategory.Feature | LogCategory.Event | LogCategory.Api, string.Format("Coins sent successfully to {0}", friendListItemModel.Id));
                    friendListItemModel.GiftStatus = FriendListItemModel.GiftState.SentCoins;
                    callback();
                }
                else
                {
                    Log.Warn(LogCategory.Feature | LogCategory.Event | LogCategory.Api, string.Format("Failed to send coins to {0}", friendListItemModel.Id));
                }
            }
        }

        /// <summary>
        /// Builds the collect-limit popup in send-limit mode and shows it inside the view context
        /// the gift send has already locked.
        /// </summary>
        private Task ShowSendLimitPopup(IViewContext viewContext)
        {
            return this.CreateAndShowPopup(() => _uiFactory.CreateAndInitialize<CollectLimitPopup>().SendLimit(), viewContext);
        }

        /// <summary>
        /// Without friends permission, it runs a permission sub-controller around
        /// InviteYourFriendsPopup. If that flow is not completed, nothing else happens. Accept
        /// reloads the data and opens the invite popup, Denied completes this controller, and any
        /// result other than Accept also logs the permissions-click analytics. With permission
        /// already held, the invite popup opens directly.
        /// </summary>
        private async void OnInviteClicked()
        {
            _analytics.TrackUI("/friends/invite/");

            if (!_hasFriendsPermission)
            {
                var aquirePermResult = await this.CreateAndAddController<AquireFriendPermissionController<InviteYourFriendsPopup, Unit>, AquireFrindPermissionResult>(
                    _controllerContext,
                    _overlayFactory,
                    c => {
                        // These delegates let the generic permission controller attach to and
                        // detach from this popup type's next-button event.
                        c.Subscribe = (p, e) => p.OnNextClick += e;
                        c.Unsubscribe = (p, e) => p.OnNextClick -= e;
                        c.Source = "invite friends";
                    });

                if (!aquirePermResult.IsCompleted)
                {
                    return;
                }

                if (aquirePermResult.Result == AquireFrindPermissionResult.Accept)
                {
                    LoadDataAsync();

                    OpenInviteFriendsPopup();
                }
                else if (aquirePermResult.Result == AquireFrindPermissionResult.Denied)
                {
                    Complete(Unit.Nothing);
                }

                if (aquirePermResult.Result != AquireFrindPermissionResult.Accept)
                {
                    LogProvidePermissionsClick();
                }
            }
            else
            {
                OpenInviteFriendsPopup();
            }
        }

        /// <summary>
        /// Runs the invite-friends controller. Its string[] result is awaited but not used.
        /// </summary>
        private async void OpenInviteFriendsPopup()
        {
            await this.CreateAndAddController<InviteFriendsPopupController, string[]>(
                _controllerContext,
                _overlayFactory
            );
        }

        /// <summary>
        /// Creates the view remotely and, only when creation completes, stores it and subscribes
        /// the handlers. It returns false when creation did not complete, which leaves _popup null.
        /// </summary>
        private async Task<bool> InitializePopup()
        {
            var result = await this.CreateRemote(() => _uiFactory.CreateAndInitialize<FriendsLeadersPopup>());

            if (result.IsCompleted)
            {
                _popup = result.Result;
                _popup.InviteClicked += OnInviteClicked;
                _popup.ConnectToFbClicked += OnConnectToFbClicked;
                _popup.ProvidePermissionsClicked += OnProvidePermissionsClicked;
                _popup.SendFreeCoinsClicked += OnSendFreeCoinsClicked;
                _popup.SendFreeSpinsClicked += OnSendFreeSpinsClicked;
            }

            return result.IsCompleted;
        }

        #endregion

        /// <summary>
        /// Loading starts only for social-network logins; other logins get the standalone mode.
        /// Complete is reached both when initialization succeeds, after the show await returns, and
        /// when it fails.
        /// </summary>
        protected override async void OnStart()
        {
            bool initialized = await InitializePopup();

            if (initialized)
            {
                if (_session.LoginMode == LoginMode.SocialNetwork)
                {
                    LoadDataAsync();
                }
                else
                {
                    _popup.ShowSaMode();
                }

                await ViewContext.Show(_popup, StopToken);
            }

            Complete(Unit.Nothing);
        }

        #region Loading

        /// <summary>
        /// Shows loaders, then starts the leaderboard path without awaiting it and fetches the
        /// app-user friends on this path. AuthDisabled switches the view to no-permission mode.
        /// Other social-network errors clear both lists if the controller is still alive. If the
        /// fetch succeeds, the friend models are built and shown.
        /// </summary>
        private async void LoadDataAsync()
        {
            _popup.ShowLoaders();

            var popupCancellationSource = new CancellationTokenSource();
            // This token is cancelled when the controller stops or when either load path cancels
            // popupCancellationSource.
            var compositeToken = CancellationTokenSource.CreateLinkedTokenSource(StopToken, popupCancellationSource.Token).Token;

            // Prepare for one more bunch of getHighScores requests
            PrepareLeaderboardData(popupCancellationSource, compositeToken);

            IReadOnlyList<SocialNetworkFriend> friends;
            try
            {
                //Retrieve FB friends with installed SM       
                friends = await Exec.AsyncBlock(() => _socialNetwork.GetFriends(SocialNetworkFriend.Kind.AppUser))
                    .With(func => _executionStrategies.RetryIfNoInternetWithPopup<IReadOnlyList<SocialNetworkFriend>>(
                        func,
                        ViewContext,
                        null,
                        compositeToken
                    ))
                    .Build();

                // Null is the fallback handed to the retry strategy. When that fallback comes back
                // and nothing is cancelled yet, cancelling the shared source signals the
                // leaderboard path through the composite token.
                if (friends == null && !compositeToken.IsCancellationRequested)
                {
                    popupCancellationSource.Cancel();
                }
            }
            catch (SocialNetworkException ex)
            {
                if (ex.ErrorType == SocialErrorType.AuthDisabled)
                {
                    LogNoPermissionFriends();

                    _popup.ShowNoPermissionMode();
                    _hasFriendsPermission = false;
                }
                else if (IsControllerAlive)
                {
                    // Passing null to both lists replaces the loaders with empty results.
                    _popup.ShowLeaders(null);
                    _popup.ShowFriends(null);
                }

                return;
            }

            // The controller may have stopped during the await, so the view is not touched after
            // that.
            if (!IsControllerAlive)
            {
                return;
            }

            _hasFriendsPermission = true;

            // The permission flag is already true here. A null friends list only shows empty
            // friends and leaves the leaderboard path running.
            if (friends == null)
            {
                _popup.ShowFriends(null);
                return;
            }

            // Recoverable exceptions and a retry that gives up both yield null, which ShowFriends
            // receives.
            var orderedFriends = await Exec.AsyncBlock(() => LoadFriendsDataUnsafe(friends))
                .With(func => _executionStrategies.RetryIfNoInternetWithPopup<FriendListItemModel[]>(
                    func,
                    ViewContext,
                    null,
                    compositeToken
                ))
                .With(func => _executionStrategies.ReturnOnRecoverableException<FriendListItemModel[]>(
                    func,
                    null
                ))
                .Build();

            if (IsControllerAlive)
            {
                _popup.ShowFriends(orderedFriends);
            }
        }

        /// <summary>
        /// Mirrors the friends path. A null leaderboard result that arrives before any cancellation
        /// cancels the shared source, and the result, null included, is shown only while the
        /// controller is alive.
        /// </summary>
        private async void PrepareLeaderboardData(CancellationTokenSource popupCancellationSource, CancellationToken compositeToken)
        {
            LeaderboardListItemModel[] topFriends = await Exec.AsyncBlock<LeaderboardListItemModel[]>(LoadLeaderboardDataUnsafe)
                    .With(func => _executionStrategies.RetryIfNoInternetWithPopup<LeaderboardListItemModel[]>(
                        func,
                        ViewContext,
                        null,
                        compositeToken
                    ))
                    .With(func => _executionStrategies.ReturnOnRecoverableException<LeaderboardListItemModel[]>(
                        func,
                        null
                    ))
                    .Build();

            if (topFriends == null && !compositeToken.IsCancellationRequested)
            {
                popupCancellationSource.Cancel();
            }

            if (IsControllerAlive)
            {
                _popup.ShowLeaders(topFriends);
            }
        }

        /// <summary>
        /// Requests highscores with an empty id list and sorts the result by level, highest first.
        /// OrderByDescending is stable, so tied levels keep the server's order. It then numbers
        /// places from 1 and flags the final entry. For example, levels 12, 30 and 7 become 30, 12,
        /// 7 with places 1, 2, 3, and the level-7 entry gets IsLastPlace.
        /// </summary>
        private async Task<LeaderboardListItemModel[]> LoadLeaderboardDataUnsafe()
        {
            // ConfigureAwait(false) lets the code after the await run off the caller's context;
            // only model building happens there.
            System.Runtime.CompilerServices.ConfiguredTaskAwaitable<IReadOnlyList<UserHighscore>> task = _lobbyApi.GetHighscores(Enumerable.Empty<string>()).ConfigureAwait(false);

            var highscoreTop = await task;

            var models = highscoreTop.Select(Create).OrderByDescending(s => s.Level).ToArray();
            for (var i = 0; i < models.Length; i++)
            {
                models[i].Place = i + 1;
            }
            if (models.Length > 0)
            {
                models[models.Length - 1].IsLastPlace = true;
            }

            return models;
        }

        /// <summary>
        /// Adds the player's own profile to a non-empty friends list so they are ranked among their
        /// friends. Union drops duplicates according to SocialNetworkFriend's equality. An empty
        /// friends list gets no self entry.
        /// </summary>
        private async Task<FriendListItemModel[]> LoadFriendsDataUnsafe(IReadOnlyList<SocialNetworkFriend> friends)
        {
            //Join FB friends list with getHighScores            
            IEnumerable<SocialNetworkFriend> requestFriends = friends;

            if (friends.Count != 0)
            {
                requestFriends = friends.Union((new[] {
                    new SocialNetworkFriend {
                        Id = _session.SocialNetworkProfile.Id,
                        FirstName = _session.SocialNetworkProfile.FirstName,
                        LastName = _session.SocialNetworkProfile.LastName,
                        IsAppUser = true
                    }
                }));
            }   

            // Avoids a copy when the sequence is already an array; the Union result is not, so it
            // gets copied.
            SocialNetworkFriend[] requestFriendsArray = requestFriends as SocialNetworkFriend[] ?? requestFriends.ToArray();

            Log.Info(LogCategory.Feature | LogCategory.Api, string.Format("Loading friends (count = {0}), who can receive gifts today", requestFriendsArray.Length));

            // Today's receivers are awaited before the highscore lookup begins, so the two calls
            // run one after the other.
            var giftRecieversTask = _lobbyApi.GetTodayReceivers();

            var giftRecievers = await giftRecieversTask;

            var highscoreFriends = await ExtractLeaders(requestFriendsArray);

            // An inner join on social id, so friends with no highscore entry are dropped, and an
            // id that matches several entries appears several times. A friend shows HappyFriend
            // when they already got a gift today or GiftManager refuses to send to them.
            var partWithTheScore = requestFriendsArray.Join(
                highscoreFriends, 
                o => o.Id,
                i => i.sn_id,
                (friend, score) => CreateFriend(score, friend, giftRecievers.Contains(friend.Id) || !_giftManager.CanSendGiftTo(friend.Id))
            ); 

            // Places are numbered 1..n by descending level, as in the leaderboard, but no entry is
            // flagged as last.
            var models = partWithTheScore.OrderByDescending(s => s.Level).ToArray();

            for (var i = 0; i < models.Length; i++)
            {
                models[i].Place = i + 1;
            }
            return models;
        }

        /// <summary>
        /// Lists of up to 2000 ids go out in one request. Larger lists are split into chunk
        /// requests that run concurrently; a chunk that fails with an AppException logs it and
        /// counts as empty. The sn_ids returned by the chunks then replace the id list, and one
        /// final request is sent for those ids only. That final list is not chunked again, so it
        /// can exceed 2000.
        /// </summary>
        private async Task<IReadOnlyList<UserHighscore>> ExtractLeaders(IEnumerable<SocialNetworkFriend> socialNetworkFriends)
        {
            Log.Info(LogCategory.Feature | LogCategory.Api, "Extract leaders from friends list");

            var friendIdList = socialNetworkFriends.Select(f => f.Id).ToList();

            if (friendIdList.Count > ChunkFriendsAmount)
            {
                var chunks = new List<Func<Task<IReadOnlyList<UserHighscore>>>>();
                for (var chunkOffset = 0; chunkOffset < friendIdList.Count; chunkOffset += ChunkFriendsAmount)
                {
                    // The last chunk is shorter: with 4500 ids, the offset 4000 gives
                    // Math.Min(2000, 500) = 500.
                    var chunk = friendIdList.GetRange(chunkOffset, Math.Min(ChunkFriendsAmount, friendIdList.Count - chunkOffset));

                    chunks.Add(async () => {
                        try
                        {
                            return await _lobbyApi.GetHighscores(chunk);
                        }
                        catch (AppException ex)
                        {
                            Log.Error(LogCategory.Feature, "Failed to leaders from server", ex);
                            return new UserHighscore[0];
                        }
                    });
                }

                var chunkScores = new List<string>();
                
                try
                {
                    // Any AppException that still escapes the chunk calls makes the method return
                    // an empty list, and no final request is sent.
                    var chunkResults = await Task.WhenAll(chunks.Select(t => t()));
                    foreach (var chunk in chunkResults)
                    {
                        chunkScores.AddRange(chunk.Select(x => x.sn_id));
                    }
                }
                catch (AppException ex)
                {
                    Log.Error(LogCategory.Feature, "Failed to load leaders from server", ex);
                    return new List<UserHighscore>();
                }

                friendIdList = chunkScores;
            }

            return await _lobbyApi.GetHighscores(friendIdList);
        }

        /// <summary>
        /// The item id comes from the highscore entry. The name comes from the social network, or
        /// from the score when that is null. IsMe compares the id with the current profile's id.
        /// </summary>
        private FriendListItemModel CreateFriend(UserHighscore score, SocialNetworkFriend friend, bool hasAlreadyRecievedGift)
        {
            return new FriendListItemModel(_socialNetwork.GetUserAvatarUriDelegate) {
                Id = score.sn_id,
                FirstName = friend.FirstName ?? score.first_name,
                Level = score.level,
                Balance = score.balance,
                GiftStatus = hasAlreadyRecievedGift ?
                    FriendListItemModel.GiftState.HappyFriend :
                    FriendListItemModel.GiftState.SendGift,
                IsMe = score.sn_id == _session.SocialNetworkProfile.Id
            };
        }

        #endregion //Loading

        /// <summary>
        /// A leaderboard item built from the score alone. IsMe is false when the session has no
        /// social-network profile.
        /// </summary>
        private LeaderboardListItemModel Create(UserHighscore score)
        {
            return new LeaderboardListItemModel(_socialNetwork.GetUserAvatarUriDelegate) {
                Id = score.sn_id,
                FirstName = score.first_name,
                Level = score.level,
                IsMe = _session.SocialNetworkProfile != null && score.sn_id == _session.SocialNetworkProfile.Id
            };
        }

        /// <summary>
        /// Disposes the view if it was created, and logs the close-button analytics every time it
        /// stops, however the popup was closed.
        /// </summary>
        protected override void OnStop()
        {
            _popup.DisposeIfNotNull();
            _analytics.TrackUI("/scoreboard/FB-20-Popup/X-button/");
            _analytics.LogEvent(() => new PreLoginFbDialogActionCancel(_eventStreamDialogType));
        }

        /// <summary>
        /// Impression analytics for the no-permission case, reported with the ScoreBoard dialog
        /// type directly rather than the field.
        /// </summary>
        private void LogNoPermissionFriends()
        {
            _analytics.TrackUI("/scoreboard/FB-20-Popup/");
            _analytics.LogEvent(() => new PreLoginFbDialogImpressionSuccess(FbDialogTypes.ScoreBoard));
        }

        protected override void OnDispose()
        {
        }
    }
}
