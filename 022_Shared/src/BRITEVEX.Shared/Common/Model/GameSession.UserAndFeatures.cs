/*
 * Adds state setters, feature toggling, user data and client-kind checks to the game session.
 * SetState applies games, bonus, promotions and the club model in that order. A null promotions
 * repository leaves the current promotions unchanged. DisableFeature raises
 * ActiveFeatureSetChanged only when a feature was actually removed. SetUser from a UserInfoModel
 * updates five fields on a copy of the current user response and passes the copy to the other
 * SetUser overload.
 */
namespace BRITEVEX.Shared.Common.Model
{
    public partial class GameSession
    {
        public void SetState(GamesRepository gamesRepository, BonusModel bonusModel,
            global::BRITEVEX.Promotions.Repository.PromotionsRepository promotions,
            global::BRITEVEX.Shared.SlotoClub.Model.Interfaces.ISlotoClubModelRepository slotoClubModel)
        {
            SetGames(gamesRepository);
            SetBonus(bonusModel);
            if (promotions != null)
            {
                // The newer repository is wrapped in the legacy PromotionsRepository, which builds
                // its own list from the newer one.
                SetPromotions(new PromotionsRepository(promotions));
            }
            SetSlotoClubModel(slotoClubModel);
        }

        /// <summary>
        /// Starts with an empty delegate, so it can be invoked without a null check.
        /// </summary>
        public event System.Action ActiveFeatureSetChanged = delegate { };

        public void DisableFeature(BRITEVEX.Shared.API.Model.Lobby.GameFeature feature)
        {
            // Does nothing when there are no features or the feature was not present, so listeners
            // are not notified needlessly.
            if (Features != null && Features.Remove(feature))
            {
                ActiveFeatureSetChanged();
            }
        }

        public UserSession UserSession
        {
            // Stored in the session's property bag under the property's own name, not in a field.
            get { return GetProperty<UserSession>(nameof(UserSession)); }
            set { SetProperty(nameof(UserSession), value); }
        }

        public BRITEVEX.Shared.Promotion.GameMania.GameManiaRepository GameMania { get; } =
            new BRITEVEX.Shared.Promotion.GameMania.GameManiaRepository();

        public bool IsPwaClient
        {
            get
            {
                // With no server session the client is treated as non-PWA.
                if (Session == null)
                    return false;

                // Compares through int against the common ClientType enum. Four values count as
                // PWA and every other value is false.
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

        public global::BRITEVEX.Shared.API.UserInfo.Level.UserLevelRewardsDto UserRewards { get; private set; } =
            global::BRITEVEX.Shared.API.UserInfo.Level.UserLevelRewardsDto.Empty;

        public void SetUserRewards(global::BRITEVEX.Shared.API.UserInfo.Level.UserLevelRewardsDto userRewards)
        {
            // Null becomes the Empty instance, so readers never get null.
            UserRewards = userRewards ?? global::BRITEVEX.Shared.API.UserInfo.Level.UserLevelRewardsDto.Empty;
        }

        public void SetUser(global::BRITEVEX.Shared.API.UserInfo.UserInfoModel userInfo)
        {
            // Clones the current response so its other fields carry over. Before any user exists,
            // it starts from a fresh response.
            var response = UserInfo != null ? UserInfo.Clone() : new global::BRITEVEX.Shared.API.Model.Lobby.GetUserInfoResponse();
            // userInfo is dereferenced without a check, so a null argument throws here.
            response.balance = userInfo.balance;
            response.level = userInfo.level;
            response.experience = userInfo.experience;
            // Both experience bounds are converted with explicit long casts to fit the response
            // fields.
            response.next_level_experience = (long)userInfo.next_level_experience;
            response.prev_level_experience = (long)userInfo.prev_level_experience;
            // Resolves to the overload taking a GetUserInfoResponse, not back to this method.
            SetUser(response);
        }
    }
}
