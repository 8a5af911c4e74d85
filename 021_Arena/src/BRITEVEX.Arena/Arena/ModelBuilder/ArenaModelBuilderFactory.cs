/*
 * Chooses an arena model builder for a room and navigation type from five builder instances
 * injected once. The same object, with the game lists it has built up, is returned for the same
 * case on every call. Main rooms depend on club membership and navigation type, Favorites has its
 * own builder, and every other room gets the plain ArenaModelBuilder.
 */
using BRITEVEX.Contracts.Arena;
using BRITEVEX.Games.API.GameIcon;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Arena.Arena.ModelBuilder
{
    public class ArenaModelBuilderFactory : IArenaModelBuilderFactory
    {
        private readonly ArenaModelBuilder _arenaModelBuilder;
        private readonly SlotoClubArenaModelBuilder _slotoClubArenaModelBuilder;
        private readonly FavoritesArenaModelBuilder _favoritesArenaModelBuilder;
        private readonly OneRoomArenaModelBuilder _oneRoomArenaModelBuilder;
        private readonly OneRoomSlotoClubArenaModelBuilder _oneRoomSlotoClubArenaModelBuilder;
        private readonly GameSession _gameSession;

        public ArenaModelBuilderFactory(
            ArenaModelBuilder arenaModelBuilder,
            OneRoomArenaModelBuilder oneRoomArenaModelBuilder,
            SlotoClubArenaModelBuilder slotoClubArenaModelBuilder,
            FavoritesArenaModelBuilder favoritesArenaModelBuilder,
            OneRoomSlotoClubArenaModelBuilder oneRoomSlotoClubArenaModelBuilder,
            GameSession gameSession)
        {
            _arenaModelBuilder = arenaModelBuilder;
            _oneRoomArenaModelBuilder = oneRoomArenaModelBuilder;
            _oneRoomSlotoClubArenaModelBuilder = oneRoomSlotoClubArenaModelBuilder;
            _slotoClubArenaModelBuilder = slotoClubArenaModelBuilder;
            _favoritesArenaModelBuilder = favoritesArenaModelBuilder;
            _gameSession = gameSession;
        }

        /// <summary>
        /// For example, Favorites returns the favorites builder whatever the navigation type.
        /// Classic falls to the default and gets the map builder, even with OneScreen navigation.
        /// </summary>
        public IArenaModelBuilder GetArenaModelBuilderForRoom(ArenaRoom arenaRoom, ArenaNavigationType arenaNavigationType)
        {
            switch (arenaRoom)
            {
                case ArenaRoom.Main:
                    return GetMainArenaModelBuilder(arenaNavigationType);

                case ArenaRoom.Favorites:
                    return _favoritesArenaModelBuilder;

                default:
                    return _arenaModelBuilder;
            }
        }

        private IArenaModelBuilder GetMainArenaModelBuilder(ArenaNavigationType arenaNavigationType)
        {
            // The club builders need InClub and also at least one machine benefit. A club member
            // with zero benefits gets the non-club builders.
            if (_gameSession.SlotoClubModelRepository.InClub && _gameSession.SlotoClubModelRepository.MachineBenefits.Length > 0)
            {
                // OneScreen selects the one-room variant, and every other navigation type selects
                // the map builder. For example, InClub with two benefits and OneScreen gives
                // _oneRoomSlotoClubArenaModelBuilder.
                return arenaNavigationType == ArenaNavigationType.OneScreen ? _oneRoomSlotoClubArenaModelBuilder : _slotoClubArenaModelBuilder;
            }

            return arenaNavigationType == ArenaNavigationType.OneScreen ? _oneRoomArenaModelBuilder : _arenaModelBuilder;
        }
    }
}
