/*
 * Represents one game machine: room, lock, badge and availability flags, plus download progress
 * and size. The main constructor derives those flags from a MachineModel, the user level, the app
 * version and a machine-type string, and registers the resource version with
 * ResourceVersionProvider, which also backs IsV3 and MachineSize by ResourceId. From wraps an
 * instance of the older Shared GameModel type, caching one wrapper per source and recopying its
 * fields whenever the source raises Refreshed. Some setters raise Refreshed only on a real change,
 * others on every call, and the favourite setters never. LaunchGameSource records how a game was
 * launched and can walk its launch stack back to an earlier slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Linq.Extras;
using BRITEVEX.Jackpot.API.Model;
using BRITEVEX.RemoteResourcesExtensions;
using BRITEVEX.RemoteResourcesExtensions.Contracts;
using RemoteResources;

namespace BRITEVEX.Games.API.Model
{
    public class GameModel : IGameResourceModel
    {
        /// <summary>
        /// Starts with an empty handler so Refreshed() can be invoked directly without a null
        /// check, even before anyone subscribes.
        /// </summary>
        public event Action Refreshed = () => { };

        /// <summary>
        /// Shared placeholder built by the parameterless constructor; IsEmpty compares by
        /// reference, so only this exact object counts as empty, and DbResourceVersion, ProgressV3
        /// and LaunchSource stay null on it.
        /// </summary>
        public static readonly GameModel Empty = new GameModel();
        private const float ProgressDoneValue = 1.0f;
        /// <summary>
        /// A single LaunchGameSource assigned to LaunchSource by both the main constructor and
        /// From, so those models share one object until LaunchSource is replaced; changing its
        /// public fields affects all of them.
        /// </summary>
        private static readonly LaunchGameSource _launchGameSource = ExtensionLaunchGameSource.Create(null, -1, GameLaunchSource.LobbyClassicsRoom, "", "");
        /// <summary>
        /// Resource ids checked by IsJsonConf; JsonConfBonus holds the same ids minus the last two
        /// here, so IsJsonConfBonus being true implies IsJsonConf is true.
        /// </summary>
        private static int[] JsonConf = new[] { 393, 419, 453, 454, 470, 476, 494, 483, 499, 506, 515, 517 };
        private static int[] JsonConfBonus = new[] { 393, 419, 453, 454, 470, 476, 494, 483, 499, 506 };

        /// <summary>
        /// Set only by the main constructor; when true it lets IsActiveOrDeveloper and
        /// IsProgressLockedInDevMode ignore the coming-soon and maintenance flags. Wrappers built
        /// by From keep it false.
        /// </summary>
        private bool _isDevModeEligible;

        public bool IsOpen;
        public string Name;
        public string MinAppVersion;
        public Version DbResourceVersion;
        public bool IsDefaultRoom;
        public bool IsClassicRoom;
        public bool IsAdventureRoom { get; set; }
        public bool IsEmbedded;
        public bool AppUpdateRequired;
        public bool IsSupportedByCode;
        public bool IsJackpot;
        public bool IsAceSlotoCards;
        public bool IsSkuManiaSlot;
        public int SkuManiaAssetId;
        public bool IsBakerySpecialIngredients;
        public bool HasTrophies;
        public string GameIconUrl;
        public string MachineUnlockBackgroundUrl;
        public bool IsComingSoon;
        public bool IsNew;
        public bool IsMaintenance;
        public bool IsFeatured;
        public bool IsGameManiaEnabled;
        public bool IsPRASGameManiaEnabled;
        public bool IsSocialLiftEnabled;
        public int UnlockedFromLevel;
        public int UnlockedAsRegularFromLevel;
        public bool IsUnlockedByLevel;
        public bool IsFacebookUnlock;
        public bool IsLocked;
        public bool CanBeOpenedByLevel;
        public bool IsFavorite;
        public bool IsDeveloperMode;
        public bool IsMfeSlot;
        public bool IsPartOfMachinePlaylist;
        public bool IsSlotoClub { get; set; }
        public bool IsVipPremium;
        public bool IsNewContent;
        public bool IsSlotoHeroes;
        public int SlotoClubPosition = 1;
        public bool IsLobbyIconAnimated;
        public FavoritesState FavoritesState;
        public LaunchGameSource LaunchSource;
        public int DownloadSize;
        public string FacebookUnlockDescription;
        /// <summary>
        /// Checks GameId, not ResourceId, against a fixed list that is rebuilt on each read.
        /// </summary>
        public bool IsMaasMachine
        {
            get
            {
                int[] maasMachines = new[]
                {
                    483,
                    512,
                    11512,
                    522,
                    524,
                    526,
                    527,
                    528,
                    11528,
                    530,
                    531,
                    11524,
                    11527,
                    11530
                };

                return maasMachines.Contains(GameId);
            }
        }

        public int ResourceId { get; }
        public int GameId { get; }
        public string ResourceVersion { get; }
        public string ResourceFile { get; }
        public RemoteResources.Progress<int> ProgressV3;
        public double PrizePool;
        public JackpotKind JackpotKind;

        private float _progress;
        private ProgressState _progressState;

        public static bool IsJsonConf(int resourcesId) => JsonConf.Contains(resourcesId);


        public static bool IsJsonConfBonus(int resourcesId) => JsonConfBonus.Contains(resourcesId);

        /// <summary>
        /// Indicates if the game is an Empty-Game - "nobody" to allow editor assignment
        /// </summary>
        public bool IsEmpty => this == Empty;

        /// <summary>
        /// Indicates new progress API should be shown
        /// </summary>
        public bool CanShowProgress => !IsProgressLockedInDevMode && !IsLocked && !IsFacebookUnlock;

        /// <summary>
        /// Indicates whether the game is active and available for user or not
        /// </summary>
        public bool IsActive => !IsMaintenance && !IsComingSoon;

        /// <summary>
        /// Indicates whether the game is active and available for user or not with dev mode override
        /// </summary>
        public bool IsActiveOrDeveloper => !IsMaintenance && !IsComingSoon || _isDevModeEligible;

        /// <summary>
        /// Indicates whether game progress is locked because the game is coming soon or in maintenance and the user is not eligible for developer mode
        /// </summary>
        public bool IsProgressLockedInDevMode => !_isDevModeEligible && (IsComingSoon || IsMaintenance);

        /// <summary>
        /// Embedded games always report 1.0, V3 resources read ProgressV3.Value, and the rest
        /// return the stored field. The setter always writes the stored field, so for embedded or
        /// V3 games the value set is not what the getter returns.
        /// </summary>
        public float Progress
        {
            get
            {
                if (IsEmbedded)
                    return ProgressDoneValue;

                if (IsV3)
                    return ProgressV3.Value;


                return _progress;
            }
            set
            {
                _progress = value;
            }
        }

        /// <summary>
        /// Size is not held on the model but kept in ResourceVersionProvider under the ResourceId
        /// and ResourceVersion pair, so two models with the same pair read and write the same
        /// value.
        /// </summary>
        public int MachineSize
        {
            get
            {
                return ResourceVersionProvider.GetResourceSize(ResourceId, ResourceVersion);
            }
            set
            {
                ResourceVersionProvider.SetResourceSize(ResourceId, ResourceVersion, value);
            }
        }


        /// <summary>
        /// Truncates toward zero: MachineSize 1001 with Progress 0.5 gives 500.5, cast to 500.
        /// </summary>
        public int DownloadedSize => (int)(MachineSize * Progress);

        /// <summary>
        /// Same precedence as Progress: embedded games report Done, V3 resources defer to
        /// ProgressV3 (which starts at About), and the rest return the state stored through the
        /// setter.
        /// </summary>
        public ProgressState ProgressState
        {
            get
            {
                if (IsEmbedded)
                    return ProgressState.Done;

                if (IsV3)
                    return ProgressV3.ProgressState;


                return _progressState;
            }
            set
            {
                _progressState = value;
            }
        }


        /// <summary>
        /// Decided by ResourceVersionProvider for this ResourceId, not by DbResourceVersion; IsDbV3
        /// is the check against the version parsed for this model.
        /// </summary>
        public bool IsV3 => ResourceVersionProvider.IsV3(ResourceId);


        /// <summary>
        /// Needs DbResourceVersion to be set, which the main constructor and From do but Empty and
        /// parameterless instances do not. Version 3.1 gives true, 2.9 false.
        /// </summary>
        public bool IsDbV3 => DbResourceVersion.Major == 3;

        /// <summary>
        /// When IsFacebookUnlock is set the game is never unlocked here. Otherwise &amp;&amp; binds
        /// before ||, so a featured game is unlocked at any level, and a level-openable game
        /// unlocks once userLevel reaches UnlockedAsRegularFromLevel: with 10, level 9 gives false
        /// and level 10 true.
        /// </summary>
        public bool IsUnlocked(int userLevel)
        {
            if (IsFacebookUnlock)
                return false;

            return CanBeOpenedByLevel && UnlockedAsRegularFromLevel <= userLevel || IsFeatured;
        }

        /// <summary>
        /// Raises Refreshed without changing state; the handler that From attaches calls it after
        /// recopying the source's fields.
        /// </summary>
        public void Refresh()
        {
            Refreshed();
        }

        /// <summary>
        /// Raises Refreshed only when the value actually changes; SetNewContentState,
        /// SetGameManiaState, SetGameSocialLiftState and UpdatePRASGameManiaState follow the same
        /// rule, while ShowVipPremiumBadge writes the same field and raises every time.
        /// </summary>
        public void SetVipPremiumState(bool isVipPremium)
        {
            if (IsVipPremium != isVipPremium)
            {
                IsVipPremium = isVipPremium;
                Refreshed();
            }
        }

        public void SetNewContentState(bool isNewContent)
        {
            if (IsNewContent != isNewContent)
            {
                IsNewContent = isNewContent;
                Refreshed();
            }
        }

        /// <summary>
        /// Only level-openable default-room games react. The unlock is recomputed from
        /// UnlockedFromLevel, not UnlockedAsRegularFromLevel, and a refresh fires when the unlocked
        /// state flips or the level equals the unlock level exactly: with UnlockedFromLevel 10,
        /// going from 9 to 10 flips and refreshes, reaching 10 again refreshes anyway, and level 11
        /// on an already unlocked game does nothing.
        /// </summary>
        public void UpdateOnLevelUp(int level)
        {
            if (CanBeOpenedByLevel && IsDefaultRoom)
            {
                bool tempIsUnlockedByLevel = UnlockedFromLevel <= level;
                if (IsUnlockedByLevel != tempIsUnlockedByLevel || UnlockedFromLevel == level)
                {
                    IsUnlockedByLevel = tempIsUnlockedByLevel;
                    UpdateLockSettingsAndRefresh();
                }
            }
        }

        public void SetGameManiaState(bool isGameManiaEnabled)
        {
            if (IsGameManiaEnabled != isGameManiaEnabled)
            {
                IsGameManiaEnabled = isGameManiaEnabled;
                Refreshed();
            }
        }

        public void SetGameSocialLiftState(bool isSocialLiftEnabled)
        {
            if (IsSocialLiftEnabled != isSocialLiftEnabled)
            {
                IsSocialLiftEnabled = isSocialLiftEnabled;
                Refreshed();
            }
        }

        /// <summary>
        /// Like the indicator and badge setters that follow, assigns and raises Refreshed even when
        /// the value is unchanged.
        /// </summary>
        public void UpdateAceCardsIndication(bool isAceMachine)
        {
            IsAceSlotoCards = isAceMachine;
            Refreshed();
        }

        public void ShowVipPremiumBadge(bool isVipPremium)
        {
            IsVipPremium = isVipPremium;
            Refreshed();
        }

        public void ShowNewContentBadge(bool isNewContent)
        {
            IsNewContent = isNewContent;
            Refreshed();
        }

        public void ShowSlotoHeroesLabel(bool isSlotoHeroes)
        {
            IsSlotoHeroes = isSlotoHeroes;
            Refreshed();
        }

        public void ShowSkuManiaIndication(bool isSkuManiaSlot, int assetId)
        {
            IsSkuManiaSlot = isSkuManiaSlot;
            SkuManiaAssetId = assetId;
            Refreshed();
        }

        public void UpdateSpecialIngredientsIndication(bool isSpecialIngredientsMachine)
        {
            IsBakerySpecialIngredients = isSpecialIngredientsMachine;
            Refreshed();
        }

        public void UpdateTrophiesIndication(bool hasTrophies)
        {
            HasTrophies = hasTrophies;
            Refreshed();
        }

        public void UpdatePRASGameManiaState(bool isPRASGameManiaEnabled)
        {
            if (IsPRASGameManiaEnabled != isPRASGameManiaEnabled)
            {
                IsPRASGameManiaEnabled = isPRASGameManiaEnabled;
                Refreshed();
            }
        }

        /// <summary>
        /// Neither favourite setter raises Refreshed, so subscribers are not told of these changes
        /// through this model.
        /// </summary>
        public void UpdateFavorite(bool isFavorite)
        {
            IsFavorite = isFavorite;
        }

        /// <summary>
        /// Marks the game favourite and sets FavoritesState to Hidden in one step, unlike
        /// UpdateFavorite, which leaves FavoritesState alone.
        /// </summary>
        public void SetFavorite()
        {
            IsFavorite = true;
            FavoritesState = FavoritesState.Hidden;
        }

        /// <summary>
        /// IsLocked here depends only on IsUnlockedByLevel; unlike the main constructor it does not
        /// consider CanBeOpenedByLevel or IsOpen.
        /// </summary>
        private void UpdateLockSettingsAndRefresh()
        {
            IsLocked = !IsUnlockedByLevel;
            Refreshed();
        }

        /// <summary>
        /// Leaves every member at its default: ids are 0, and ProgressV3, DbResourceVersion and
        /// LaunchSource are null. Empty is built this way.
        /// </summary>
        public GameModel()
        {

        }

        /// <summary>
        /// Derives lock, room and availability flags from dto and the current user level; dto's
        /// MachineId and ResourceId become the get-only ids and feed the icon URLs and version
        /// registry.
        /// </summary>
        public GameModel(MachineModel dto, string appVersion, bool isSupportedByCode, int level, IAssetsUrlResolver uriResolver, bool isFacebookUnlock, string facebookUnlockDescription, string machineType, bool isDevModeEligible)
        {
            IsOpen = dto.IsOpen;
            Name = dto.MachineName;


            ResourceFile = dto.ResourceFile;
            ResourceVersion = dto.ResourceVersion;
            // Throws when ResourceVersion is null or lacks at least a major and minor part (a bare
            // "2", for example), so a malformed DTO aborts construction here.
            DbResourceVersion = new Version(ResourceVersion);
            MinAppVersion = dto.MinAppVersion;
            AppUpdateRequired = VersionComparer.Compare(dto.MinAppVersion, appVersion) > 0;
            IsSupportedByCode = isSupportedByCode;
            GameIconUrl = uriResolver.ResolveIcon(dto.MachineId);
            MachineUnlockBackgroundUrl = uriResolver.ResolveMachineUnlockBackground(dto.MachineId);
            IsComingSoon = dto.IsUpcomingGame;
            IsMaintenance = dto.IsMaintenance;
            GameId = dto.MachineId;
            ResourceId = dto.ResourceId;
            UnlockedFromLevel = dto.LevelType;
            UnlockedAsRegularFromLevel = UnlockedFromLevel;
            CanBeOpenedByLevel = dto.OpenByLevel;
            // Unlocked by level when the machine opens by level and its LevelType is at most the
            // user level: LevelType 20 gives true at level 25 and false at level 15.
            IsUnlockedByLevel = dto.OpenByLevel && !(dto.LevelType > level);
            // Locked only if the game opens by level, that level is not yet reached and the DTO
            // did not mark it open, so an IsOpen machine with LevelType 20 at level 15 is not
            // locked.
            IsLocked = CanBeOpenedByLevel && !IsUnlockedByLevel && !IsOpen;
            IsFacebookUnlock = isFacebookUnlock;
            FacebookUnlockDescription = facebookUnlockDescription;
            // Starts in the About state at 0; this is the object Progress and ProgressState read
            // for V3 resources.
            ProgressV3 = new RemoteResources.Progress<int>()
            {
                Id = ResourceId,
                ProgressState = ProgressState.About,
                Value = 0
            };

            LaunchSource = _launchGameSource;

            // Registers the parsed version under ResourceId in ResourceVersionProvider, the same
            // store IsV3 and MachineSize query.
            ResourceVersionProvider.AddVersion(ResourceId, DbResourceVersion);
            // At most one room flag is set; other machine types such as Favorites or Mfe leave all
            // room flags false.
            switch (machineType)
            {
                case MachineType.Lobby:
                    IsDefaultRoom = true;
                    break;

                case MachineType.Classic:
                    IsClassicRoom = true;
                    break;

                case MachineType.Adventures:
                    IsAdventureRoom = true;
                    break;

                case MachineType.Slotoclub:
                    IsSlotoClub = true;
                    break;
            }
            IsDeveloperMode = dto.IsDeveloperMode;
            // Stored only here, so dev-mode overrides apply only to models built through this
            // constructor.
            _isDevModeEligible = isDevModeEligible;
        }

        /// <summary>
        /// Lets From set the get-only identity properties, which otherwise only the main
        /// constructor assigns.
        /// </summary>
        private GameModel(int gameId, int resourceId, string resourceVersion, string resourceFile)
        {
            GameId = gameId;
            ResourceId = resourceId;
            ResourceVersion = resourceVersion;
            ResourceFile = resourceFile;
        }

        /// <summary>
        /// Keys are held weakly by the older model instance, so each source gets one wrapper for as
        /// long as it lives and the entry goes away with it.
        /// </summary>
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<BRITEVEX.Shared.Common.Model.GameModel, GameModel> _fromOlderModel =
            new System.Runtime.CompilerServices.ConditionalWeakTable<BRITEVEX.Shared.Common.Model.GameModel, GameModel>();

        /// <summary>
        /// Returns null for null input and the same wrapper on every call with the same source
        /// object.
        /// </summary>
        public static GameModel From(BRITEVEX.Shared.Common.Model.GameModel model)
        {
            if (model == null)
                return null;
            return _fromOlderModel.GetValue(model, m =>
            {
                // The source's GameId serves as both GameId and ResourceId, so resource lookups
                // such as IsV3 and MachineSize use the game id.
                var game = new GameModel(m.GameId, m.GameId, m.Version, m.ResourceFile);
                Version version;
                // Falls back to 0.0 when the source version string does not parse, so IsDbV3 is
                // then false instead of throwing.
                game.DbResourceVersion = Version.TryParse(m.Version, out version) ? version : new Version(0, 0);
                game.ProgressV3 = new RemoteResources.Progress<int>
                {
                    Id = game.ResourceId,
                    ProgressState = ProgressState.About,
                    Value = 0
                };
                game.LaunchSource = _launchGameSource;
                game.CopyFrom(m);
                // Keeps the wrapper in step: each source refresh recopies the fields and then
                // raises the wrapper's own Refreshed. The handler is attached once, because this
                // factory runs only on the first From call for a source.
                m.Refreshed += () =>
                {
                    game.CopyFrom(m);
                    game.Refresh();
                };
                return game;
            });
        }

        /// <summary>
        /// Copies only the listed display and lock fields; badges, favourite state,
        /// IsAdventureRoom, IsSlotoClub and dev-mode state keep the wrapper's own values across
        /// refreshes.
        /// </summary>
        private void CopyFrom(BRITEVEX.Shared.Common.Model.GameModel m)
        {
            Name = m.Name;
            MinAppVersion = m.MinAppVersion;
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
            CanBeOpenedByLevel = m.CanBeOpenedByLevel;
            IsUnlockedByLevel = m.IsUnlockedByLevel;
            IsFacebookUnlock = m.IsFacebookUnlock;
            FacebookUnlockDescription = m.FacebookUnlockDescription;
            IsLocked = m.IsLocked;
        }

        public override string ToString()
        {
            return string.Format("Name: {0}, GameId: {1}", Name, GameId);
        }
    }

    /// <summary>
    /// Describes how a game was launched: the source kind, an optional extra id, an optional origin
    /// id and a stack of earlier sources.
    /// </summary>
    public class LaunchGameSource
    {
        public GameLaunchSource LaunchSource;
        public string LaunchSourceAdditionalId;
        public string OriginId;
        /// <summary>
        /// Not set by the constructor; GetLastOpenSlotId requires it to be assigned first.
        /// </summary>
        public List<LaunchGameSource> LaunchStack;

        public LaunchGameSource(GameLaunchSource launchSource, string launchSourceAdditionalId = "", string originId = "")
        {
            LaunchSource = launchSource;
            LaunchSourceAdditionalId = launchSourceAdditionalId;
            OriginId = originId;
        }

        /// <summary>
        /// Compares against a GameLaunchSource value; a null instance is never equal, so null !=
        /// value is always true.
        /// </summary>
        public static bool operator ==(LaunchGameSource source, GameLaunchSource launchSource)
        {
            return !ReferenceEquals(source, null) && source.LaunchSource == launchSource;
        }

        public static bool operator !=(LaunchGameSource source, GameLaunchSource launchSource)
        {
            return !(source == launchSource);
        }

        /// <summary>
        /// A non-empty OriginId is returned alone; otherwise the numeric source value, followed by
        /// "-" and the additional id when there is one. A source with value 5 and additional id
        /// "42" gives "5-42", and with no additional id just "5".
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder(100);
            
            if (OriginId.IsNullOrEmpty())
            {
                builder.Append((int) LaunchSource);
                if (!LaunchSourceAdditionalId.IsNullOrEmpty())
                {
                    builder.Append("-");
                    builder.Append(LaunchSourceAdditionalId);
                }
            }
            else
            {
                builder.Append(OriginId);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Searches backwards for the nearest earlier Slot entry and returns its id. Returns -1
        /// when there are fewer than two entries, when a lobby or banner source is reached first,
        /// or when no Slot entry exists.
        /// </summary>
        public int GetLastOpenSlotId()
        {
            var result = -1;
            if (LaunchStack.Count < 2)
            {
                return -1;
            }

            GameLaunchSource[] ignoreSources =
            {
                GameLaunchSource.LobbyDefaultRoom, GameLaunchSource.LobbyClassicsRoom, GameLaunchSource.LobbyFavoritesRoom,
                GameLaunchSource.LobbyBanner
            };
            // Starts at Count - 2, skipping the final entry. With stack [LobbyDefaultRoom, Slot
            // "77", X] it returns 77; with [Slot "77", LobbyBanner, X] it reaches the banner first
            // and returns -1.
            for (var i = LaunchStack.Count - 2; i >= 0; i--)
            {
                if (ignoreSources.IndexOf(LaunchStack[i].LaunchSource) != -1)
                    return -1;

                if (LaunchStack[i].LaunchSource == GameLaunchSource.Slot)
                {
                    // Int32.Parse throws if a Slot entry's additional id is not an integer.
                    result = Int32.Parse(LaunchStack[i].LaunchSourceAdditionalId);
                    return result;
                }
            }

            return result;
        }
    }
}
