/*
 * Mutable holder for games repository data: game models grouped by machine type, plus assorted id
 * lists and promotion data.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Promotions.Model;
using BRITEVEX.Shared.Promotion.GameMania;

namespace BRITEVEX.Shared.Common.Model {
    public class GamesRepositoryStorage {
        /// <summary>
        /// Field initializers run before this body, so the dictionary already exists here. Each
        /// machine type gets an empty list, so lookups by those keys find a list. The other fields
        /// stay null until assigned.
        /// </summary>
        public GamesRepositoryStorage() {
            foreach (var machineType in MachineType.All) {
                GameModels.Add(machineType, new List<GameModel>());
            }
        }
        public IEnumerable<GameModel> All => GameModels.SelectMany(p => p.Value);
        public Dictionary<string, List<GameModel>> GameModels = new Dictionary<string, List<GameModel>>();
        public bool IsFavoritesUpdated;
        public GameManiaRepository GameManiaRepository;
        public GameManiaPromotionData GameManiaPromotionData;
        public long[] AceGamesIds;
        public List<System.Tuple<int, string>> Badges;
        public List<int> SlotoHeroesLabels;
        public Dictionary<int, int> SkuManiaIds;
        public long[] SpecialIngredientsGamesIds;
        public int[] SocialLiftGamesIds;
        public int[] TrophiesGamesIds;
        public int[] PRASGameManiaIds;
        public ArenaRoom Room;
    }
}
