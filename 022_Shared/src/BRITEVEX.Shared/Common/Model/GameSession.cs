/*
 * Holds the logged-in player's session state: user info, balance and experience, enabled features,
 * games and promotions repositories, bonus model, in-app messages, classic room settings and a
 * free-form property bag. Server data arrives through SetState or one of the UpdateState
 * overloads. Both apply user, then features, then games, so handlers of those notifications see
 * the newly set user and features. UserInfo, Features and BonusModel start null, so members
 * reading them need one of these calls first. Dispose releases only the games repository.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JetBrains.Annotations;
using Evtero.Ext;
using SYDENOR.Common.SocialNetwork;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Bonus;
using BRITEVEX.Shared.API.Model;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.API.Model.Lobby.Generated;
using BRITEVEX.Shared.Server.Model;
using BRITEVEX.Shared.SlotoClub;
using BRITEVEX.Shared.SlotoClub.Model;
using BRITEVEX.Shared.SlotoClub.Model.Interfaces;

namespace BRITEVEX.Shared.Common.Model
{
    public partial class GameSession : IDisposable, ISlotoClubModelRepositorySaver, BRITEVEX.Contracts.Property.IPropertyProvider
    {
        private readonly Dictionary<string, object> _properties;
        private double _balance;
        private double _experience;

        /// <summary>
        /// Start as no-op delegates so the Balance and Experience setters can invoke them with no
        /// subscribers.
        /// </summary>
        private Action BalanceChangedInvoke = () => { };
        private Action ExperienceChangedInvoke = () => { };

        public GameSession(ServerSession session, LoginMode loginMode, bool isNewVersionAvailable)
        {
            Session = session;
            LoginMode = loginMode;
            _properties = new Dictionary<string, object>();
            IsUpdatePossible = isNewVersionAvailable;
            PiggyBank = new PiggyBankModel();
        }

        public GamesRepository Games { get; private set; }
        public GetUserInfoResponse UserInfo { get; private set; }
        public GameFeatures Features { get; private set; }
        public PromotionsRepository Promotions { get; private set; }
        public bool IsUpdatePossible { get; private set; }
        public ReadOnlyCollection<UserMessage> InApps { get; private set; }
        public ClassicRoomSettings ClassicRoomSettings { get; private set; }

        public bool IsTrsEnabled;

        public int SessionType;

        public static class EntryType
        {
            /// <summary>
            /// Qualified with Model. because inside this class the name SessionType refers to the
            /// int field, not the type.
            /// </summary>
            public const int RENVATRA = Model.SessionType.Regular;
        }

        public string RegistrationState;

        public double StatusBonus;

        /// <summary>
        /// A missing name returns defaultValue; a stored value of another type throws
        /// InvalidCastException, e.g. an int stored and read as long, since a boxed value unboxes
        /// only to its own type.
        /// </summary>
        public T GetProperty<T>(string name, T defaultValue = default(T))
        {
            object obj;
            if (_properties.TryGetValue(name, out obj))
                return (T)obj;
            return defaultValue;
        }

        public void SetProperty<T>(string name, T value)
        {
            _properties[name] = value;
        }

        /// <summary>
        /// Disposes the previous repository before replacing it, then notifies GamesUpdated
        /// subscribers with the new one.
        /// </summary>
        void SetGames(GamesRepository repository)
        {
            Games.DisposeIfNotNull();
            Games = repository;
            GamesUpdated(repository);
        }

        public event Action<BRITEVEX.Games.API.Games.IGamesRepository> GamesUpdated = delegate { };

        public void SetUser(GetUserInfoResponse getUserInfoResponse)
        {
            UserInfo = getUserInfoResponse;
            // Assigning through the properties fires BalanceChanged and ExperienceChanged.
            Balance = UserInfo.balance;
            Experience = UserInfo.experience;
        }

        public event Action BalanceChanged
        {
            add { BalanceChangedInvoke = (Action)Delegate.Combine(BalanceChangedInvoke, value); }
            remove { BalanceChangedInvoke = (Action)Delegate.Remove(BalanceChangedInvoke, value); }
        }

        public event Action ExperienceChanged
        {
            add { ExperienceChangedInvoke = (Action)Delegate.Combine(ExperienceChangedInvoke, value); }
            remove { ExperienceChangedInvoke = (Action)Delegate.Remove(ExperienceChangedInvoke, value); }
        }

        public double Balance
        {
            get { return _balance; }
            // Fires on every assignment, even when the value is unchanged.
            set
            {
                _balance = value;
                BalanceChangedInvoke();
            }
        }

        public double Experience
        {
            get { return _experience; }
            set
            {
                _experience = value;
                ExperienceChangedInvoke();
            }
        }

        public PiggyBankModel PiggyBank { get; private set; }

        public ISlotoClubModelRepository SlotoClubModelRepository { get; private set; } = SlotoClubModelRepositoryEmpty.Instance;

        public void SetSlotoClubModel(ISlotoClubModelRepository slotoClubModelRepository)
        {
            // Null falls back to the empty repository, so SlotoClubModelRepository is never null.
            SlotoClubModelRepository = slotoClubModelRepository ?? SlotoClubModelRepositoryEmpty.Instance;
        }

        public BRITEVEX.Shared.Server.Model.ServerSession Session;

        public readonly LoginMode LoginMode;

        public SocialNetworkUserInfo SocialNetworkProfile;

        public SocialNetworkUserInfo NetworkProfile => SocialNetworkProfile;

        public string FirstName
        {
            get
            {
                // Prefers the social network first name and falls back to UserInfo.first_name when
                // there is no profile or its name is null.
                return SocialNetworkProfile != null
                    ? SocialNetworkProfile.FirstName ?? UserInfo.first_name
                    : UserInfo.first_name;
            }
        }

        public bool IsFirstLogin { get; set; }
        public double WelcomeBonus { get; set; }

        public void AddExperience(double toAdd)
        {
            // Clamps at the next level threshold, e.g. 900 plus 200 with next_level_experience
            // 1000 gives 1000.
            Experience = Math.Min(Experience + toAdd, UserInfo.next_level_experience);
        }

        public void UpdateBonus(int timeTillNextBonus, int counter)
        {
            BonusModel.Update(timeTillNextBonus, counter);
        }

        public void UpdateBonus(SpecialBonusInfo bonusInfo)
        {
            // Needs Features set, since the bonus model is told whether the LottoBonus feature is
            // on.
            BonusModel.Update(bonusInfo, Features.Contains(GameFeature.LottoBonus));
        }

        public void UpdateStarDiceBonus(DateTime starDiceExpireTime)
        {
            BonusModel.UpdateStarDiceExpireTime(starDiceExpireTime);
        }

        void SetBonus(BonusModel bonusModel)
        {
            BonusModel = bonusModel;
        }

        public BonusModel BonusModel { get; private set; }

        public bool IsMegaBonus
        {
            // Throws NullReferenceException until a state call has set BonusModel.
            get { return BonusType.MegaBonus == BonusModel.BonusType; }
        }

        public void SetGameFeatures(GameFeatures features)
        {
            SetFeatures(features);
        }

        void SetFeatures(GameFeatures features)
        {
            Features = features;
            ActiveFeatureSetChanged();
        }

        public void UpdateFeatures(FeatureDto[] features, IList<GameFeature> supportedUpdateFeatures)
        {
            // Changes only features listed in supportedUpdateFeatures and edits the current
            // Features instance in place. E.g. current {A, B}, supported {B, C}, incoming {A, C}:
            // C is added, B removed, and A is kept because it is unsupported, giving {A, C}.
            var newFeatures = features.Select(f => (GameFeature)f.featureId).ToList();

            var addedUpdateFeatures = newFeatures.Where(f => supportedUpdateFeatures.Contains(f) && !Features.Contains(f)).ToArray();
            // Both sets are materialized with ToArray before Features is edited, since enumerating
            // Features while removing from it would fail.
            var removedUpdateFeatures = Features.Where(f => supportedUpdateFeatures.Contains(f) && !newFeatures.Contains(f)).ToArray();

            foreach (var addedFeature in addedUpdateFeatures)
                Features.Add(addedFeature);

            foreach (var removedFeature in removedUpdateFeatures)
                Features.Remove(removedFeature);

            // ActiveFeatureSetChanged fires only when at least one supported feature was added or
            // removed.
            if (addedUpdateFeatures.Length > 0 || removedUpdateFeatures.Length > 0)
                ActiveFeatureSetChanged();
        }

        public bool IsFeatureEnabled(GameFeature feature)
        {
            return Features.Contains(feature);
        }

        public void SetPromotions(PromotionsRepository promotions)
        {
            Promotions = promotions;
            PromotionsUpdated(promotions);
        }

        public event Action<PromotionsRepository> PromotionsUpdated = delegate { };

        public void SetInApps(UserMessage[] inApps)
        {
            // ReadOnlyCollection wraps the array without copying it, so later writes to the array
            // show through; a null array throws ArgumentNullException.
            InApps = new ReadOnlyCollection<UserMessage>(inApps);
        }

        public void Dispose()
        {
            Games.DisposeIfNotNull();
        }

        public void SetClassicRoomSettings(ClassicRoomSettings settings)
        {
            ClassicRoomSettings = settings;
        }

        /// <summary>
        /// Classic room settings are replaced only when the new feature set contains ClassicRoom,
        /// otherwise the previous ones stay; promotions are left untouched.
        /// </summary>
        public void UpdateState([NotNull] GetUserInfoResponse userInfo, [NotNull] GameFeatures features, [NotNull] GamesRepository gamesRepository,
            [NotNull] BonusModel bonusModel, [NotNull] UserMessage[] inApps, [NotNull] ClassicRoomSettings classicRoomSettings)
        {
            SetUser(userInfo);
            SetFeatures(features);
            // Runs after user and features are set, so GamesUpdated handlers see them, while the
            // bonus model is still the previous one.
            SetGames(gamesRepository);

            if (features.Contains(GameFeature.ClassicRoom))
                SetClassicRoomSettings(classicRoomSettings);

            SetInApps(inApps);
            SetBonus(bonusModel);
        }

        /// <summary>
        /// Refreshes only games and bonus, leaving user, features and the rest as they were.
        /// </summary>
        public void UpdateState([NotNull] GamesRepository gamesRepository, [NotNull] BonusModel bonusModel)
        {
            SetGames(gamesRepository);
            SetBonus(bonusModel);
        }

        /// <summary>
        /// Unlike UpdateState, applies classic room settings unconditionally and also replaces
        /// promotions, raising PromotionsUpdated.
        /// </summary>
        public void SetState([NotNull] GetUserInfoResponse userInfo, [NotNull] GameFeatures features, [NotNull] GamesRepository gamesRepository,
            [NotNull] BonusModel bonusModel, [NotNull] UserMessage[] inApps, [NotNull] ClassicRoomSettings classicRoomSettings, [NotNull] PromotionsRepository promotions)
        {
            SetUser(userInfo);
            SetFeatures(features);
            SetGames(gamesRepository);
            SetBonus(bonusModel);
            SetInApps(inApps);
            SetClassicRoomSettings(classicRoomSettings);
            SetPromotions(promotions);
        }

        /// <summary>
        /// Has the constructor's parameter list, so sessions can be created through a delegate.
        /// </summary>
        public delegate GameSession Factory(ServerSession session, LoginMode loginMode, bool isNewVersionAvailable);
    }
}
