/*
 * Queries over combinations: list all of them or those of one FeaturesType, get a coin amount for
 * any number of ids passed as params, or test whether any exist.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Networking.Infos;
using BRITEVEX.GameNRE.Model;

namespace BRITEVEX.Machines.Networking.Interfaces
{
    public interface ICombinationModel
    {
        IEnumerable<CombinationInfo> GetAll();

        double GetCoinsByCombinationIds(params int[] combinationIds);

        IEnumerable<CombinationInfo> GetAllByWinTypes(FeaturesType winType);

        bool HasCombination { get; }
    }
}
