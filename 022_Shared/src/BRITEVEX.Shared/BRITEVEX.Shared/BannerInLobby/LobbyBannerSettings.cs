/*
 * Reads the lobby banner setup from dynamic config once, at construction: the rotation time, a
 * list of poster image entries and a parallel list of action strings. The session's
 * LobbyBannerUseSecondSet feature picks which pair of lists is read. Each poster entry becomes a
 * full path and is paired by index with its action. An entry with no usable action falls back to
 * opening the payment page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DynamicConfig;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.BannerInLobby.Model;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Shared.BannerInLobby
{
    public class LobbyBannerSettings
    {
        public readonly int RotationTime;
        public readonly Poster[] Posters;

        public LobbyBannerSettings(IDynamicConfig dynamicConfig, UriResolver uriResolver, GameSession gameSession)
        {
            var stageDataPath = dynamicConfig.Get<string>("stage_data:data_path");

            // The stage data path is prefixed to the configured posters path, and the joined
            // string is then used as a format string: {0} gets the resolver's ResPath and {1} gets
            // the poster entry.
            var postersPath = stageDataPath + dynamicConfig.Get<string>("lobby_banner:posters_path");

            RotationTime = dynamicConfig.Get<int>("lobby_banner:rotation_time");

            string[] posterPaths;
            List<object> actionPaths;

            var getSecondSet = gameSession.Features.Contains(GameFeature.LobbyBannerUseSecondSet);

            // Both branches do the same work on different keys; a missing key gives an empty list
            // rather than an error, so a missing posters key means no posters at all.
            if (getSecondSet)
            {
                posterPaths = dynamicConfig.TryGet<List<object>>("lobby_banner:posters2", out var o)
                    ? o.Select(p => string.Format(postersPath, uriResolver.ResPath, p)).ToArray()
                    : new string[0];

                if (!dynamicConfig.TryGet<List<object>>("lobby_banner:actions2", out actionPaths))
                {
                    actionPaths = new List<object>();
                }
            }
            else
            {
                posterPaths = dynamicConfig.TryGet<List<object>>("lobby_banner:posters", out var o)
                    ? o.Select(p => string.Format(postersPath, uriResolver.ResPath, p)).ToArray()
                    : new string[0];

                if (!dynamicConfig.TryGet<List<object>>("lobby_banner:actions", out actionPaths))
                {
                    actionPaths = new List<object>();
                }
            }
            
            var poster = new List<Poster>();
            // Posters drive the loop, so extra action entries beyond the poster count are ignored.
            for (int i = 0; i < posterPaths.Length; ++i)
            {
                Poster poster1;
                if (i < actionPaths.Count)
                {
                    var order = actionPaths[i].ToString().Split('|'); // format "actionName|actionParam", i.e. "LaunchGame|608"
                    if (order.Length > 0 && Enum.TryParse(order[0], out PosterActionType openPoster))
                    {
                        switch (openPoster)
                        {
                            case PosterActionType.LaunchGame:
                                // LaunchGame needs a numeric game id after the pipe: "LaunchGame"
                                // alone or "LaunchGame|abc" turns into an OpenPaymentPage poster
                                // instead of a LaunchGamePoster.
                                poster1 = order.Length > 1 && int.TryParse(order[1], out var gameId)
                                    ? new LaunchGamePoster(posterPaths[i], PosterActionType.LaunchGame, gameId)
                                    : new Poster(posterPaths[i], PosterActionType.OpenPaymentPage);
                                break;
                            default:
                                // Any other parsed action keeps its type and ignores whatever
                                // follows the pipe.
                                poster1 = new Poster(posterPaths[i], openPoster);
                                break;
                        }
                    }
                    else
                    {
                        // Use poster with "Open Payment Page action" as a default in case when poster path is available,
                        // but poster action is not defined
                        poster1 = new Poster(posterPaths[i], PosterActionType.OpenPaymentPage);
                    }
                }
                else
                {
                    // Use poster with "Open Payment Page action" as a default in case when poster path is available,
                    // but poster action is not defined at all (i.e. poster actions is shorter than poster paths)
                    poster1 = new Poster(posterPaths[i], PosterActionType.OpenPaymentPage);
                }

                poster.Add(poster1);
            }

            Posters = poster.ToArray();
        }
    }
}
