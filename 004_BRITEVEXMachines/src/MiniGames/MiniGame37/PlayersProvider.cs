/*
 * Keeps the five seats of a game, with slot 0 always the local user. The constructor picks the
 * user's id, name and avatar delegate from the login mode. InitPlayers or RestorePlayers must then
 * run before Players or SortedPlayers are read, because until then the slots are null. With a
 * social-network login, opponents are drawn at random from friends, and any slots left over get
 * fixed stand-alone players. Colors are either shuffled or taken from the restore data, and each
 * seat's Index is set at the same time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SYDENOR.Common.Network;
using SYDENOR.Common.SocialNetwork;
using BRITEVEX.Shared.Common.Model;
using SYDENOR.Common;
using Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame37
{
    internal class PlayersProvider
    {
        private const string SAUserName = "ME";
        private const string SAUserId = "-1";
        private readonly GameSession _gameSession;
        private readonly ISocialNetwork _socialNetwork;

        /// <summary>
        /// These ids are matched back to names by position in GetStandAlonePlayerName.
        /// FillWithStandAlonePlayers uses at most the first four, since it starts filling at slot 1
        /// or later.
        /// </summary>
        private readonly string[] _saPlayersIds = { "fake1", "fake2", "fake3", "fake4", "fake5" };
        private readonly string[] _saPlayersNames = { "Thomas", "Jek", "Dereck", "Mike", "Christy" };

        internal string UserId { get; private set; }
        internal string UserName { get; private set; }
        internal PlayerDto[] Players { get; private set; }
        internal WebImageLoader WebImageLoader { get; private set; }
        internal UserAvatarUriDelegate UserAvatarUriDelegate { get; private set; }

        internal PlayersProvider(GameSession gameSession, WebImageLoader webImageLoader, ISocialNetwork socialNetwork)
        {
            Players = new PlayerDto[5];
            _gameSession = gameSession;
            WebImageLoader = webImageLoader;
            _socialNetwork = socialNetwork;
            SetInitialData();
        }

        private void SetInitialData()
        {
            if (_gameSession.LoginMode == LoginMode.FB)
            {
                UserId = _gameSession.SocialNetworkProfile.Id;
                UserName = _gameSession.SocialNetworkProfile.FirstName;
                UserAvatarUriDelegate = _socialNetwork.GetUserAvatarUriDelegate;
            }
            else
            {
                // Stand-alone users all share id "-1", and SelectRandomSnIds compares friend ids
                // against this value.
                UserId = SAUserId;
                UserName = !string.IsNullOrEmpty(_gameSession.FirstName) ? _gameSession.FirstName : SAUserName;
                UserAvatarUriDelegate = null;
            }
        }

        internal async Task InitPlayers()
        {
            User = new PlayerDto(UserId, UserName);
            
            if (_gameSession.LoginMode == LoginMode.FB)
            {
                // GetSnFriends returns an empty list instead of throwing, so a missing permission
                // or a network error simply gives an all-stand-alone table.
                var snFriends = await GetSnFriends();
                var startIndex = 1;
                if (snFriends.Any())
                {
                    var selectedUsers = SelectRandomSnIds(snFriends);
                    for (var i = 1; i <= selectedUsers.Count; i++)
                    {
                        var index = selectedUsers[i - 1];
                        Players[i] = new PlayerDto(snFriends[index].Id, snFriends[index].FirstName);
                    }
                    // For example, if two friends are selected, they fill slots 1 and 2,
                    // startIndex becomes 3, and fake1 and fake2 take slots 3 and 4.
                    startIndex = selectedUsers.Count + 1;
                }
                FillWithStandAlonePlayers(startIndex);
            }
            else
            {
                User.IsSnUser = false;
                FillWithStandAlonePlayers();
            }

            // Colors must be set last, because SetPlayersColors writes into every slot, including
            // the ones filled just above.
            SetPlayersColors(GetRandomColors());
        }

        internal async Task RestorePlayers(RestoreDto dto)
        {
            var snFriends = Enumerable.Empty<SocialNetworkFriend>();
            User = new PlayerDto(UserId, UserName);

            if (_gameSession.LoginMode == LoginMode.FB)
            {
                snFriends = await GetSnFriends();
                // The loop starts at 1 because slot 0 is the local user and PlayerIds[0] is the
                // color string. It assumes PlayerIds has at least five entries.
                for (var i = 1; i < Players.Length; i++)
                {
                    var playerId = dto.PlayerIds[i];
                    var friend = snFriends.FirstOrDefault(p => p.Id == playerId);
                    // An id that is not a current friend falls back to the stand-alone name table.
                    // An unknown id gives an empty name.
                    var playerName = (friend != null) ? friend.FirstName : GetStandAlonePlayerName(playerId);
                    Players[i] = new PlayerDto(playerId, playerName)
                    {
                        IsSnUser = friend != null
                    };
                }
            }
            else
            {
                User.IsSnUser = false;
                for (var i = 1; i < Players.Length; i++)
                {
                    Players[i] = new PlayerDto(dto.PlayerIds[i], GetStandAlonePlayerName(dto.PlayerIds[i]))
                    {
                        IsSnUser = false
                    };
                }
            }

            // SetPlayersColors needs at least five color digits here, one per slot.
            SetPlayersColors(dto.Colors);

            foreach (var round in dto.RoundResults)
            {
                // Points are overwritten rather than added, so the last round in RoundResults
                // decides each player's score. Results must have at least PlayerIds.Length
                // entries.
                for (var i = 0; i < dto.PlayerIds.Length; ++i)
                {
                    var index = round.Results[i].PlayerIndex;
                    Players[index].Points = round.Results[i].Amount;
                }
            }
        }

        private PlayerDto User { get { return Players[0]; } set { Players[0] = value; } }

        internal PlayerDto[] SortedPlayers
        {
            get
            {
                // Sorts by points from high to low; ties keep slot order through Index, so the
                // local user wins a tie.
                return Players.OrderByDescending(p => p.Points).ThenBy(p => p.Index).ToArray();
            }
        }

        private async Task<IReadOnlyList<SocialNetworkFriend>> GetSnFriends()
        {
            try
            {
                return await _socialNetwork.HasPermission(SocialNetworkPermission.ReadFriendsList) 
                    ? await _socialNetwork.GetFriends(SocialNetworkFriend.Kind.Playing) 
                    : new SocialNetworkFriend[] {};
            }
            catch (AppException)
            {
                return new SocialNetworkFriend[] {};
            }
        }

        private void FillWithStandAlonePlayers(int startIndex = 1)
        {
            for (var i = startIndex; i < Players.Length; i++)
            {
                // Stand-alone names are taken in order from the first entry, whatever startIndex
                // is.
                var player = new PlayerDto(_saPlayersIds[i - startIndex], _saPlayersNames[i - startIndex])
                {
                    IsSnUser = false
                };
                Players[i] = player;
            }
        } 

        private void SetPlayersColors(IList<int> colors)
        {
            for (var i = 0; i < Players.Length; i++)
            {
                // Index is the tie-breaker that SortedPlayers relies on.
                Players[i].Index = i;
                Players[i].Color = colors[i];
            }
        }

        private string GetStandAlonePlayerName(string id)
        {
            var pos = Array.IndexOf(_saPlayersIds, id);
            return (pos >= 0 && pos < _saPlayersNames.Length) ? _saPlayersNames[pos] : string.Empty;
        }

        private List<int> SelectRandomSnIds(IReadOnlyList<SocialNetworkFriend> snFriends)
        {
            var r = new Random();
            var ids = new List<int>();
            // Friends with the user's own id are excluded from the count. The count of usable
            // distinct indices therefore equals usersCount, so the loop below always ends. For
            // example, six friends including the user give min(4, 5) = 4.
            var usersCount = Math.Min(Players.Length - 1, snFriends.Count(f => f.Id != UserId));
            while (ids.Count < usersCount)
            {
                // Indices are drawn at random until enough distinct ones that are not the user
                // have been collected.
                var i = r.Next(snFriends.Count);
                if (!ids.Contains(i) && UserId != snFriends[i].Id)
                    ids.Add(i);
            }
            return ids;
        }

        private int[] GetRandomColors()
        {
            // Fisher–Yates shuffle of the colors 1 to 5, producing one distinct color per slot.
            var numbers = Enumerable.Range(1, Players.Length).ToArray();
            var rnd = new Random();
            var n = numbers.Length;
            while (n > 1)
            {
                n--;
                // k ranges over 0..n, so element n can also stay where it is, which keeps every
                // ordering equally likely.
                var k = rnd.Next(n + 1);
                var value = numbers[k];
                numbers[k] = numbers[n];
                numbers[n] = value;
            }
            return numbers;
        }
    }
}
