using BRITEVEX.PickGame.API.Enum;
using BRITEVEX.PickGame.API.Model;
using System;
using System.Threading.Tasks;

namespace BRITEVEX.PickGame.API.Service
{
    public interface IPickGameProgressService
    {
        /// <summary>
        /// Method returns <see cref="PickGameProgressInfoModel"/> by type from cache.
        /// </summary>
        /// <param name="type">Prize board game type</param>
        /// <returns><see cref="PickGameProgressInfoModel"/> model if cache exist for this type, null if no cache model avaible.</returns>
        PickGameProgressInfoModel GetCachedProgressInfo(PickGameType type);

        Task<PickGameProgressInfoModel> GetPickGameProgressInfo(PickGameType type);

        event Action<PickGameProgressInfoModel> ProgressModelUpdated;
    }
}
