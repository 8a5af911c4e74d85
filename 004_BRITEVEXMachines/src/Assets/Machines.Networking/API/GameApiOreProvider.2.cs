using System;
using System.Threading.Tasks;
using BRITEVEX.GameNRE.Model;

namespace BRITEVEX.Machines.Networking.API
{
    // The machine's feature list stands only on the NRE server (NreGameApi's route, as GameApiNreProvider calls it); GameApi has
    // no such route, so on an Ore machine the request fails as unsupported (as the double-or-nothing game does on an NRE one).
    public partial class GameApiOreProvider
    {
        public Task<NreGameFeaturesInfo> UpdateMachineFeatures(int gameSubTypeId)
        {
            var result = new TaskCompletionSource<NreGameFeaturesInfo>();
            result.SetException(new NotSupportedException($"Game {gameSubTypeId}: the Ore server has no machine feature list"));
            return result.Task;
        }
    }
}
