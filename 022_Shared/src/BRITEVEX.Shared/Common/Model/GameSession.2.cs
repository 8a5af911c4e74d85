namespace BRITEVEX.Shared.Common.Model
{
    public partial class GameSession
    {
        /// <summary>
        /// The session's state as the arena's SetGameSessionDataExtender sets it once its loaders are done: the games,
        /// the bonus, the promotions (the newer repository LoadPromotionsExtender loads, kept as the session's own)
        /// and the SlotoClub model. Promotions not loaded leave the session's as they were.
        /// </summary>
        public void SetState(GamesRepository gamesRepository, BonusModel bonusModel,
            global::BRITEVEX.Promotions.Repository.PromotionsRepository promotions,
            global::BRITEVEX.Shared.SlotoClub.Model.Interfaces.ISlotoClubModelRepository slotoClubModel)
        {
            SetGames(gamesRepository);
            SetBonus(bonusModel);
            if (promotions != null)
            {
                SetPromotions(new PromotionsRepository(promotions));
            }
            SetSlotoClubModel(slotoClubModel);
        }

        /// <summary>
        /// The session's features changed: a new feature set (SetFeatures) or features the server switched on or off
        /// (UpdateFeatures). RafflesScreenController and the store's raffles tab close when their feature goes.
        /// </summary>
        public event System.Action ActiveFeatureSetChanged = delegate { };

        /// <summary>
        /// The server turned a feature off for this session (RafflesService on the raffles' "feature disabled" answer):
        /// it leaves the session's features, and those who watch them hear of it.
        /// </summary>
        public void DisableFeature(BRITEVEX.Shared.API.Model.Lobby.GameFeature feature)
        {
            if (Features != null && Features.Remove(feature))
            {
                ActiveFeatureSetChanged();
            }
        }

        /// <summary>
        /// The user service's tokens of this session (LoginService: the session token and the refresh token it
        /// renews the session with), kept with the session's other properties.
        /// </summary>
        public UserSession UserSession
        {
            get { return GetProperty<UserSession>(nameof(UserSession)); }
            set { SetProperty(nameof(UserSession), value); }
        }

        /// <summary>
        /// The session's game manias (machines under a game mania promotion, by machine id), kept up to date by
        /// GameManiaService from the server's messages.
        /// </summary>
        public BRITEVEX.Shared.Promotion.GameMania.GameManiaRepository GameMania { get; } =
            new BRITEVEX.Shared.Promotion.GameMania.GameManiaRepository();

        /// <summary>
        /// Whether the session's client is a progressive web app: the server's client type ids of the PWA clients
        /// (SYDENOR.Common.Model.ClientType's PwaIos*/PwaAndroid*). The main menu hides its fullscreen option for them.
        /// </summary>
        public bool IsPwaClient
        {
            get
            {
                if (Session == null)
                    return false;

                switch ((SYDENOR.Common.Model.ClientType)(int)Session.ClientType)
                {
                    case SYDENOR.Common.Model.ClientType.PwaIosFb:
                    case SYDENOR.Common.Model.ClientType.PwaIosOneConnect:
                    case SYDENOR.Common.Model.ClientType.PwaAndroidFb:
                    case SYDENOR.Common.Model.ClientType.PwaAndroidOneConnect:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// The user's next level reward and its multiplier, as the level service last answered
        /// (UpdateUserLevelRewardsCommand; the top panel's boost-me tooltip reads them).
        /// </summary>
        public global::BRITEVEX.Shared.API.UserInfo.Level.UserLevelRewardsDto UserRewards { get; private set; } =
            global::BRITEVEX.Shared.API.UserInfo.Level.UserLevelRewardsDto.Empty;

        public void SetUserRewards(global::BRITEVEX.Shared.API.UserInfo.Level.UserLevelRewardsDto userRewards)
        {
            UserRewards = userRewards ?? global::BRITEVEX.Shared.API.UserInfo.Level.UserLevelRewardsDto.Empty;
        }

        /// <summary>
        /// The user's balance and level from the newer user info service (balance and level come from two
        /// services there): the session's user info takes them, keeping its other fields.
        /// </summary>
        public void SetUser(global::BRITEVEX.Shared.API.UserInfo.UserInfoModel userInfo)
        {
            var response = UserInfo != null ? UserInfo.Clone() : new global::BRITEVEX.Shared.API.Model.Lobby.GetUserInfoResponse();
            response.balance = userInfo.balance;
            response.level = userInfo.level;
            response.experience = userInfo.experience;
            response.next_level_experience = (long)userInfo.next_level_experience;
            response.prev_level_experience = (long)userInfo.prev_level_experience;
            SetUser(response);
        }
    }
}
