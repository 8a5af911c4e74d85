using System.Threading.Tasks;
using BRITEVEX.GameNRE.Model;

namespace BRITEVEX.Machines.Networking.API
{
    public partial class GameApiNreProvider
    {
        public Task<NreGameFeaturesInfo> UpdateMachineFeatures(int gameSubTypeId)
        {
            return _gameApi.UpdateMachineFeatures(gameSubTypeId);
        }
    }
}
