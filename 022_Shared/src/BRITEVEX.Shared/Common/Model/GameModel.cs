/*
 * Builds the client-side model of a game machine: its display data, availability, and the lock
 * rules that decide whether it opens by level, loyalty tier, payment or not at all. Instances come
 * only from Create, which maps a server game DTO and the user's state, or from From, which wraps a
 * model from the games API and keeps it in sync. UpdateUnlockByTier and Refresh change the lock
 * state afterwards. Listeners follow changes through Refreshed, ProgressChanged and
 * ProgressStateChanged.
 */
using System;
using RemoteResources;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Loyalty;
using BRITEVEX.Shared.Machines.Logic;

namespace BRITEVEX.Shared.Common.Model
{
    public class GameModel
    {
        /// <summary>
        /// Each event starts with an empty handler, so it can be raised without a null check even
        /// when nobody has subscribed.
        /// </summary>
        public event Action Refreshed = () => { };
        public event Action ProgressChanged = () => { };
        public event Action ProgressStateChanged = () => { };

        public const int EmbeddedGameId = 3;

        /// <summary>
        /// Room type ids as sent in the DTO's room_type; Create maps them to IsAvailable,
        /// IsWebOnly, IsDefaultRoom and IsClassicRoom.
        /// </summary>
        private const int DefaultRoomTypeId = 1;
        private const int VipRoomRoomTypeId = 2;
        private const int SlotoClassicsRoomTypeId = 3;

        public string Name;
        public string Version;
        public string MinAppVersion;
        public string ResourceFile;
        protected int RoomTypeId;
        public bool IsAvailable;
        public bool IsDefaultRoom;
        public bool IsWebOnly;
        public bool IsClassicRoom;
        public bool IsEmbedded;
        public bool AppUpdateRequired;
        public bool IsSupportedByCode;

        public System.Version GameIconVer;
        public string GameIconUrl;
        public string MachineUnlockBackgroundUrl;

        public bool IsComingSoon;
        public bool IsNew;
        public bool IsMaintenance;
        public bool IsFeatured;

        public int GameId;

        public SlotoClassicState SlotoClassicState;

        public int UnlockedFromTier;
        public int UnlockedFromLevel;
        public int UnlockedAsRegularFromLevel;
        public int UnlockedAsFeaturedFromLevel;

        public ApiType ApiType;

        public int IncreaseMaxBetGrade;

        public bool IsPayToUnlock;
        public bool CanBeOpenedByPayToUnlock;
        public bool PayToUnlockStatus;
        public bool IsUnlockedByPay;
        public bool IsUnlockedByTier;
        public bool IsUnlockedByLevel;
        public bool IsFacebookUnlock;
        public bool IsLocked;
        public bool CanBeOpenedByLevel;
        public bool CanBeOpenedByTier;
        public string FacebookUnlockDescription;

        public int Position;
        public bool IsGiftComingSoon;
        /// <summary>
        /// Filled from the DTO's file_size.
        /// </summary>
        public int WrongFileSize;

        /// <summary>
        /// Progress is shown only when none of the five blocking flags is set; for example a
        /// coming-soon game or a pay-to-unlock game never shows it.
        /// </summary>
        public bool CanShowProgress
        {
            get { return !IsComingSoon && !IsMaintenance && !IsPayToUnlock && !IsLocked && !IsFacebookUnlock; }
        }

        private float _progress;

        public float Progress
        {
            get { return _progress; }
            // Raises ProgressChanged on every assignment, even when the value is unchanged.
            set
            {
                _progress = value;
                ProgressChanged();
            }
        }

        private ProgressState _progressState;

        public ProgressState ProgressState
        {
            get { return _progressState; }
            set
            {
                _progressState = value;
                ProgressStateChanged();
            }
        }

        /// <summary>
        /// Private, so objects can only be built through Create or From.
        /// </summary>
        private GameModel() { }

        /// <summary>
        /// Checks run in order and the first match wins. IsFacebookUnlock returns false before
        /// anything else, even for a paid unlock. Example: CanBeOpenedByLevel true,
        /// UnlockedAsRegularFromLevel 8 and userLevel 10 returns true; at userLevel 5 it goes on to
        /// the tier, featured and pay checks.
        /// </summary>
        public bool IsUnlocked(int userLevel, LoyaltyStatus loyaltyStatus)
        {
            if (IsFacebookUnlock)
                return false;
            if (CanBeOpenedByLevel && UnlockedAsRegularFromLevel <= userLevel)
                return true;
            if (CanBeOpenedByTier && UnlockedFromTier <= (int) loyaltyStatus)
                return true;
            if (IsFeatured && UnlockedAsFeaturedFromLevel <= userLevel)
                return true;
            return IsUnlockedByPay;
        }


        public void Refresh()
        {
            Refreshed();
        }

        /// <summary>
        /// Applies only to default-room games that open by tier. It rewrites IsLocked and
        /// IsPayToUnlock and raises Refreshed only when the tier result flips. Example:
        /// UnlockedFromTier 2 with a status cast to 3 sets IsUnlockedByTier true. A second call
        /// with the same status changes nothing and raises no event.
        /// </summary>
        public void UpdateUnlockByTier(LoyaltyStatus loyaltyStatus)
        {
            if (CanBeOpenedByTier && RoomTypeId == DefaultRoomTypeId)
            {
                var loyaltyUnlocked = UnlockedFromTier <= (int) loyaltyStatus;
                if (IsUnlockedByTier != loyaltyUnlocked)
                {
                    IsUnlockedByTier = loyaltyUnlocked;
                    IsLocked = !IsUnlockedByLevel && !IsUnlockedByTier && !IsUnlockedByPay &&
                               !CanBeOpenedByPayToUnlock;
                    IsPayToUnlock = !IsUnlockedByLevel && !IsUnlockedByTier && !IsFeatured && CanBeOpenedByPayToUnlock &&
                                    !PayToUnlockStatus;
                    Refreshed();
                }
            }
        }

        public static GameModel Create(GameInfoDto dto, string appVersion, bool isSupportedByCode,
            GameFeatures gameFeatures,
            GetUserInfoResponse userInfo, LoyaltyStatus loyaltyStatus, UriResolver uriResolver, bool isFacebookUnlock,
            string facebookUnlockDescription)
        {
            // Tier opening and buying an unlock both need their game feature; without it, the
            // matching DTO flag is ignored.
            var canBeUnlockedByPay = gameFeatures.Contains(GameFeature.BuyUnlockMachine);
            var isCanBeOpenByTierEnabled = gameFeatures.Contains(GameFeature.Loyalty);
            var isClassicMachineEnabled = gameFeatures.Contains(GameFeature.ClassicRoom);

            var canBeOpenedByLevel = dto.is_open_by_level == 1;
            var canBeOpenedByTier = dto.is_open_by_tier == 1 && isCanBeOpenByTierEnabled;
            var supportUnlockMachine = dto.is_support_unlock_machine == 1 && canBeUnlockedByPay;
            // && binds tighter than ||, so this reads as (not featured and opens by level and
            // level_type <= level) or (featured and featured_level <= level). Example: a featured
            // game with featured_level 5 is unlocked for a level 7 user even when is_open_by_level
            // is 0.
            var isUnlockedByLevel = dto.is_featured == 0 && canBeOpenedByLevel &&
                                    dto.level_type <= userInfo.level ||
                                    dto.is_featured == 1 && dto.featured_level <= userInfo.level;
            var isUnlockedByTier = canBeOpenedByTier && dto.minimum_required_tier <= (int) loyaltyStatus;

            var canBeOpenedByPayment = supportUnlockMachine && dto.pay_to_unlock_status == 0;
            // Unlike canBeOpenedByPayment, this ignores the BuyUnlockMachine feature, so an
            // already paid game stays unlocked when the feature is off.
            var isUnlockedByPay = dto.is_support_unlock_machine == 1 &&
                                  dto.pay_to_unlock_status == 1;

            var gameIconVersion = new System.Version(0, 0, 0, 0);
            if (!System.Version.TryParse(dto.icon_version, out gameIconVersion)) {
                gameIconVersion = new System.Version(0, 0, 0, 0);
            }
            return new GameModel
            {
                Name = dto.game_desc,
                ResourceFile = dto.game_type_resource_file,
                Version = dto.game_version,
                MinAppVersion = dto.min_app_version,
                AppUpdateRequired = VersionComparer.Compare(dto.min_app_version, appVersion) > 0,
                IsSupportedByCode = isSupportedByCode,
                IsEmbedded = dto.generic_game_type_id == EmbeddedGameId,
                GameIconUrl = uriResolver.ResolveIcon(dto.generic_game_type_id),
                GameIconVer = gameIconVersion,
                MachineUnlockBackgroundUrl = uriResolver.ResolveMachineUnlockBackground(dto.generic_game_type_id),
                IsComingSoon = dto.is_upcoming_game == 1,
                IsMaintenance = dto.is_maintenance == 1,
                IsFeatured = dto.is_featured == 1,
                ApiType = dto.game_engine == 3 ? ApiType.BestApps : ApiType.Official,
                IncreaseMaxBetGrade = dto.increase_max_bet_grade,
                GameId = dto.generic_game_type_id,
                IsAvailable = dto.room_type == DefaultRoomTypeId ||
                              isClassicMachineEnabled && dto.room_type == SlotoClassicsRoomTypeId,
                RoomTypeId = dto.room_type,
                IsWebOnly = !(dto.room_type == DefaultRoomTypeId || dto.room_type == SlotoClassicsRoomTypeId),
                IsDefaultRoom = dto.room_type == DefaultRoomTypeId,
                IsClassicRoom = dto.room_type == SlotoClassicsRoomTypeId,
                IsGiftComingSoon = !dto.is_gift_allowed,
                WrongFileSize = dto.file_size,
                Position = dto.game_position,
                UnlockedFromTier = dto.minimum_required_tier,
                UnlockedFromLevel = dto.is_featured == 1 ? dto.featured_level : dto.level_type,
                UnlockedAsRegularFromLevel = dto.level_type,
                UnlockedAsFeaturedFromLevel = dto.featured_level,
                CanBeOpenedByLevel = canBeOpenedByLevel,
                CanBeOpenedByTier = canBeOpenedByTier,
                CanBeOpenedByPayToUnlock = supportUnlockMachine,
                PayToUnlockStatus = dto.pay_to_unlock_status == 1,
                IsUnlockedByPay = isUnlockedByPay,
                IsUnlockedByLevel = isUnlockedByLevel,
                IsUnlockedByTier = isUnlockedByTier,
                IsLocked = !(isUnlockedByLevel || isUnlockedByTier || isUnlockedByPay || supportUnlockMachine) ||
                           (isClassicMachineEnabled && dto.room_type == SlotoClassicsRoomTypeId),
                IsPayToUnlock = !isUnlockedByLevel && !isUnlockedByTier && dto.is_featured == 0 && canBeOpenedByPayment,
                IsFacebookUnlock = isFacebookUnlock,
                FacebookUnlockDescription = facebookUnlockDescription
            };
        }

        /// <summary>
        /// Keyed weakly on the source model, so each games-API model gets exactly one wrapper, and
        /// that wrapper is released together with its source.
        /// </summary>
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<BRITEVEX.Games.API.Model.GameModel, GameModel> _fromGamesModel =
            new System.Runtime.CompilerServices.ConditionalWeakTable<BRITEVEX.Games.API.Model.GameModel, GameModel>();

        /// <summary>
        /// Returns null for null input. Otherwise GetValue runs the factory only the first time for
        /// a given model, so repeated calls return the same instance and subscribe to m.Refreshed
        /// only once.
        /// </summary>
        public static GameModel From(BRITEVEX.Games.API.Model.GameModel model)
        {
            if (model == null)
                return null;
            return _fromGamesModel.GetValue(model, m =>
            {
                var game = new GameModel { GameIconVer = new System.Version(0, 0, 0, 0) };
                game.CopyFrom(m);
                // Keeps the wrapper in step: every source refresh copies the fields again and then
                // raises this model's Refreshed.
                m.Refreshed += () =>
                {
                    game.CopyFrom(m);
                    game.Refresh();
                };
                return game;
            });
        }

        /// <summary>
        /// Writes _progress and _progressState directly rather than through the properties, so
        /// copying never raises ProgressChanged or ProgressStateChanged. RoomTypeId is derived from
        /// IsClassicRoom. Tier and pay-to-unlock fields are not copied, so they keep their
        /// defaults.
        /// </summary>
        private void CopyFrom(BRITEVEX.Games.API.Model.GameModel m)
        {
            Name = m.Name;
            Version = m.ResourceVersion;
            MinAppVersion = m.MinAppVersion;
            ResourceFile = m.ResourceFile;
            GameId = m.GameId;
            RoomTypeId = m.IsClassicRoom ? SlotoClassicsRoomTypeId : DefaultRoomTypeId;
            IsAvailable = m.IsActiveOrDeveloper;
            IsDefaultRoom = m.IsDefaultRoom;
            IsClassicRoom = m.IsClassicRoom;
            IsEmbedded = m.IsEmbedded;
            AppUpdateRequired = m.AppUpdateRequired;
            IsSupportedByCode = m.IsSupportedByCode;
            GameIconUrl = m.GameIconUrl;
            MachineUnlockBackgroundUrl = m.MachineUnlockBackgroundUrl;
            IsComingSoon = m.IsComingSoon;
            IsNew = m.IsNew;
            IsMaintenance = m.IsMaintenance;
            IsFeatured = m.IsFeatured;
            UnlockedFromLevel = m.UnlockedFromLevel;
            UnlockedAsRegularFromLevel = m.UnlockedAsRegularFromLevel;
            UnlockedAsFeaturedFromLevel = m.UnlockedFromLevel;
            CanBeOpenedByLevel = m.CanBeOpenedByLevel;
            IsUnlockedByLevel = m.IsUnlockedByLevel;
            IsFacebookUnlock = m.IsFacebookUnlock;
            FacebookUnlockDescription = m.FacebookUnlockDescription;
            IsLocked = m.IsLocked;
            _progress = m.Progress;
            _progressState = m.ProgressState;
        }

        public override string ToString()
        {
            return string.Format("Name: {0}, GameId: {1}", Name, GameId);
        }
    }
}
