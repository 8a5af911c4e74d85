/*
 * Builds the per-spin free-spins message. It holds the mode id and total free spins, plus the
 * super free spins icon layout from HappyPawsSuperFsGameFieldConfig when that table has the mode,
 * or null otherwise. It also lists which of game fields 1 to 4 contain at least one winning
 * combination in this spin. The class keeps no state, so each Build depends only on the response
 * passed in.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using JsonParser.Contract;
using JsonParser.Implementation;
using BRITEVEX.Machines.Networking.Infos;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.SlotEngine.FeatureEngine.Contract;

namespace BRITEVEX.Machines.SlotEngine.Builders.HappyPaws
{
    public class HappyPawsFreeSpinsDataBuilder : IArtBuilder
    {
        /// <summary>
        /// Inclusive range of game fields to check. Field 0 and any field above 4 are never
        /// reported.
        /// </summary>
        private const int _featureFirstGameFieldIndex = 1;
        private const int _featureLastGameFieldIndex = 4;
        
        public void OnInitialize(StartGameResponseEx startGameResponse) { }

        public IDataMessage Build(SpinResponseEx response, SpinResponseEx prevResponse, IDataMessage resp)
        {
            return CreateProgressiveModelDto(response);
        }

        private IDataMessage CreateProgressiveModelDto(SpinResponseEx currentResponse)
        {
            var shouldAnimSuperIconPerGameField = ShouldAnimPerGameField(currentResponse);

            return new Message(new Dictionary<string, object>
            {
                {"modeId", currentResponse.FreeSpinModeId},
                {"totalFreeSpins", currentResponse.TotalFreeSpins},
                {"superFsData", HappyPawsSuperFsGameFieldConfig.SuperFsConfig.ContainsKey(currentResponse.FreeSpinModeId)
                    ? HappyPawsSuperFsGameFieldConfig.SuperFsConfig[currentResponse.FreeSpinModeId]
                    : null},
                {"shouldAnimSuperIconPerGameField", shouldAnimSuperIconPerGameField}
            });
        }

        private int[] ShouldAnimPerGameField(SpinResponseEx currentResponse)
        {
            var result = new List<int>();
            // Fields are added in ascending order. For example, wins on fields 2 and 4 give [2,
            // 4], and a spin with no wins on fields 1 to 4 gives an empty array.
            for (int i = _featureFirstGameFieldIndex; i <= _featureLastGameFieldIndex; i++)
            {
                if (HasWinLineOnGameField(currentResponse, i))
                    result.Add(i);
            }
            return result.ToArray();
        }

        /// <summary>
        /// True when at least one of the spin's combinations is on this game field.
        /// </summary>
        private static bool HasWinLineOnGameField(SpinResponseEx currentResponse, int gameFieldIndex)
        {
            return currentResponse.Combination
                .GetAll()
                .ByGameFields(new []{gameFieldIndex})
                .Any();
        }
    }
}
