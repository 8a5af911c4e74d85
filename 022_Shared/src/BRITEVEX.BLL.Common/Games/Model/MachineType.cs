/*
 * Holds the machine-type names and an All list of all six. The GameModel constructor maps four of
 * them to room flags, and Favorites and Mfe map to none.
 */
using System.Collections.Generic;

namespace BRITEVEX.Games.API.Model
{
    public static class MachineType
    {
        public const string Lobby = "lobby";
        public const string Classic = "classic";
        public const string Adventures = "adventures";
        public const string Slotoclub = "slotoclub";
        public const string Favorites = "favorites/machines";
        public const string Mfe = "mfe";

        public static readonly List<string> All = new List<string>()
        {
            Lobby,
            Classic,
            Adventures,
            Slotoclub,
            Favorites,
            Mfe
        };
    }
}
