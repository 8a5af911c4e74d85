/*
 * Turns server game descriptions into GameModel objects and lays them out as icon view models for
 * paged lobby screens. The constructor reads from dynamic config which games unlock through
 * Facebook, and the URL for each, and BuildModel consults that map per game. The list overload of
 * Build filters, orders and pads games to whole pages. The grid BuildModel then splits each page
 * into two rows, with empty columns between pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DynamicConfig;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.API.Model.Lobby.Generated;
using BRITEVEX.Shared.Loyalty;
using UriResolver = BRITEVEX.Shared.UriResolver;

namespace BRITEVEX.Shared.Common.Model
{
    public class GameIconViewModelBuilder
    {
        private readonly LoyaltyService _loyaltyService;
        private readonly UriResolver _uriResolver;
        private readonly IDeviceInfo _deviceInfo;
        private readonly ISlotFactory _slotFactory;
        private readonly Dictionary<int, string> _facebookUnlockGames;

        public GameIconViewModelBuilder(GameSession gameSession, LoyaltyService loyaltyService, UriResolver uriResolver,
            IDynamicConfig dynamicConfig, IDeviceInfo deviceInfo, ISlotFactory slotFactory)
        {
            _loyaltyService = loyaltyService;
            _uriResolver = uriResolver;
            _deviceInfo = deviceInfo;
            _slotFactory = slotFactory;

            _facebookUnlockGames = new Dictionary<int, string>();
            List<object> games;
            // Only int entries of the list are used; a duplicate id makes Dictionary.Add throw,
            // and whatever TryGet leaves in url is stored without checking its result.
            if (dynamicConfig.TryGet("unlock_by_fb:games", out games))
            {
                foreach (var gameId in games.OfType<int>())
                {
                    string url;
                    dynamicConfig.TryGet(string.Format("unlock_by_fb:{0}", gameId), out url);
                    _facebookUnlockGames.Add(gameId, url);
                }
            }
        }



        public GameModel BuildModel(GameInfoDto dto, GameFeatures gameFeatures, GetUserInfoResponse userInfo, LoginMode loginMode)
        {
            string fbUnlockUrl;
            _facebookUnlockGames.TryGetValue(dto.generic_game_type_id, out fbUnlockUrl);

            // fbUnlockUrl stays null for unlisted games, and the unlock flag is true only for
            // listed games in Standalone login mode.
            return GameModel.Create(
                dto, _deviceInfo.ApplicationVersion, _slotFactory.IsSupported(dto.generic_game_type_id), gameFeatures,
                userInfo, _loyaltyService.SocialStatus, _uriResolver,
                _facebookUnlockGames.ContainsKey(dto.generic_game_type_id) && loginMode == LoginMode.Standalone,
                fbUnlockUrl);
        }

        public GameIconViewModel Build(GameModel gameModel)
        {
            return new GameIconViewModel {GameModel = gameModel};
        }

        public List<GameIconViewModel> Build(IList<GameModel> games, int gamePerPage, bool isClassicRoom)
        {
            var vms = new List<GameIconViewModel>(games.Count);

            vms.AddRange(
                games.Where(g => g.IsAvailable).OrderBy(x => x.Position).Select(Build)
                );

            // Rounds the count up to whole pages, e.g. 7 games at 4 per page gives (7+3)/4*4 = 8,
            // so one dummy is added; 0 games adds none, and gamePerPage 0 throws
            // DivideByZeroException.
            var temp = (vms.Count + gamePerPage - 1) / gamePerPage * gamePerPage;
            for (var i = vms.Count; i < temp; i++)
            {
                vms.Add(new GameIconViewModel
                {
                    IsDummy = true,
                    IsClassicDummy = isClassicRoom
                });
            }

            return vms;
        }

        /// <summary>
        /// The first index is the column and the second the row; a null column sits before, between
        /// and after pages. E.g. gamesPerPage 6 with 12 games gives 9 columns: games 0-2 go on row
        /// 0 and games 3-5 on row 1 in columns 1-3, page 1 fills columns 5-7, and columns 0, 4 and
        /// 8 stay null.
        /// </summary>
        public GameIconViewModel[,] BuildModel(List<GameIconViewModel> games, int gamesPerPage)
        {
            var gamesPerOnePage = gamesPerPage/2;
            // Integer division drops games past the last full page, and an odd gamesPerPage leaves
            // out the last game of each page.
            var numberOfPages = games.Count / gamesPerPage;
            var exactGamesCount = numberOfPages * gamesPerOnePage + numberOfPages + 1;
            var result = new GameIconViewModel[exactGamesCount, 2];

            for (var page = 0; page < numberOfPages; page++)
            {
                var offset = page * gamesPerPage;
                var offsetInResult = page * gamesPerOnePage + page + 1;

                for (var line = 0; line < 2; line++)
                {
                    for (var gameNumerator = 0; gameNumerator < gamesPerOnePage; gameNumerator++)
                    {
                        result[offsetInResult + gameNumerator, line] =
                            games[offset + gameNumerator + gamesPerOnePage*line];
                    }
                }
            }

            return result;
        }

    }
}
