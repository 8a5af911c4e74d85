/*
 * Adapts lobby data into the arguments a GamesRepository.Factory takes, then calls that factory
 * once. Machine models grouped by machine type become a GameInfoDto array, with a room type and a
 * 1-based position for each game. Enabled segmentation features become a GameFeatures set of lobby
 * features. The user info provider becomes a GetUserInfoResponse holding level and experience.
 * Each converter accepts a null source and returns an empty result instead, so the factory still
 * gets non-null values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Shared.API.Model.Lobby;
using SM.Segmentation.API;
using LobbyGameFeature = BRITEVEX.Shared.API.Model.Lobby.GameFeature;
using SegmentGameFeature = SM.Segmentation.API.GameFeature;

namespace BRITEVEX.Shared.Common.Model
{
    public static class GamesRepositoryFactoryExtensions
    {
        /// <summary>
        /// Room type for games under every key except MachineType.Classic; games under the Classic
        /// key get SlotoClassicsRoomTypeId instead.
        /// </summary>
        private const int DefaultRoomTypeId = 1;
        private const int SlotoClassicsRoomTypeId = 3;

        /// <summary>
        /// Has the factory's own Invoke name but takes the raw sources. The three conversions run
        /// in argument order before the single factory call.
        /// </summary>
        public static GamesRepository Invoke(this GamesRepository.Factory factory,
            Dictionary<string, MachineModel[]> machineModels, IFeatureProvider featureProvider,
            IUserInfoProvider userInfoProvider, LoginMode loginMode)
        {
            return factory.Invoke(ToGameInfos(machineModels), ToGameFeatures(featureProvider), ToUserInfo(userInfoProvider),
                loginMode);
        }

        private static GameInfoDto[] ToGameInfos(Dictionary<string, MachineModel[]> machineModels)
        {
            var games = new List<GameInfoDto>();
            var ids = new HashSet<int>();
            if (machineModels == null)
            {
                return games.ToArray();
            }

            // The Classic key sorts first, so when a MachineId appears under Classic and under
            // another key, the Classic entry is kept and the later one is dropped through the ids
            // set; the other keys keep dictionary order.
            foreach (var pair in machineModels.OrderBy(p => p.Key == MachineType.Classic ? 0 : 1))
            {
                var roomType = pair.Key == MachineType.Classic ? SlotoClassicsRoomTypeId : DefaultRoomTypeId;
                var position = 0;
                foreach (var machine in pair.Value ?? new MachineModel[0])
                {
                    // Position counts every slot in the array, including null and duplicate
                    // entries that are then skipped, so positions can have gaps: for [A, null, B],
                    // B gets position 3.
                    position++;
                    // ids.Add returns false for an id that was already added, which removes
                    // duplicates across all keys, not just within one array.
                    if (machine != null && ids.Add(machine.MachineId))
                    {
                        games.Add(ToGameInfo(machine, roomType, position));
                    }
                }
            }
            return games.ToArray();
        }

        /// <summary>
        /// OpenToAll overrides the level fields: OpenByLevel false, OpenToAll true and LevelType 5
        /// give is_open_by_level 1 and level_type 0. Gifting is set to true for every game.
        /// </summary>
        private static GameInfoDto ToGameInfo(MachineModel machine, int roomType, int position)
        {
            return new GameInfoDto
            {
                generic_game_type_id = machine.MachineId,
                game_type_id = machine.MachineId,
                game_type_name = machine.MachineName,
                game_desc = machine.MachineName,
                game_type_resource_file = machine.ResourceFile,
                game_version = machine.ResourceVersion,
                min_app_version = machine.MinAppVersion,
                is_developer_mode = machine.IsDeveloperMode ? 1 : 0,
                is_maintenance = machine.IsMaintenance ? 1 : 0,
                is_upcoming_game = machine.IsUpcomingGame ? 1 : 0,
                is_open_by_level = machine.OpenByLevel || machine.OpenToAll ? 1 : 0,
                level_type = machine.OpenToAll ? 0 : machine.LevelType,
                room_type = roomType,
                game_position = position,
                is_gift_allowed = true
            };
        }

        private static GameFeatures ToGameFeatures(IFeatureProvider featureProvider)
        {
            var features = new List<LobbyGameFeature>();
            if (featureProvider != null)
            {
                // Only names found in both enums are mapped. Each lobby feature name is parsed as
                // a segmentation feature, and the lobby feature is kept when that segment feature
                // is enabled.
                foreach (var name in Enum.GetNames(typeof(LobbyGameFeature)))
                {
                    SegmentGameFeature segment;
                    if (Enum.TryParse(name, out segment) && featureProvider.IsFeatureEnabled(segment))
                    {
                        features.Add((LobbyGameFeature) Enum.Parse(typeof(LobbyGameFeature), name));
                    }
                }
                // ClassicRoom has its own mapping from the Classics segment feature; Distinct
                // drops the repeat if the name loop already added ClassicRoom.
                if (featureProvider.IsFeatureEnabled(SegmentGameFeature.Classics))
                {
                    features.Add(LobbyGameFeature.ClassicRoom);
                }
            }
            return new GameFeatures(features.Distinct());
        }

        private static GetUserInfoResponse ToUserInfo(IUserInfoProvider userInfoProvider)
        {
            var userInfo = new GetUserInfoResponse();
            if (userInfoProvider != null)
            {
                userInfo.level = userInfoProvider.UserLevel;
                double experience;
                // Experience arrives as a string and is parsed with the invariant culture, so
                // "1234.5" reads the same under any locale. Text that fails to parse leaves
                // experience as the new response set it.
                if (double.TryParse(userInfoProvider.Experience, NumberStyles.Any, CultureInfo.InvariantCulture, out experience))
                {
                    userInfo.experience = experience;
                }
            }
            return userInfo;
        }
    }
}
