/*
 * Fetches machines asynchronously in three ways: for one lobby, for several types with results
 * keyed by type, or by type straight into a given games repository. The repository form takes
 * optional parameters.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BRITEVEX.Games.API.Games;
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.Games.API.Service
{
    public interface IMachinesService
    {
        Task UpdateMachines(string machineType, IGamesRepository gamesRepository, UpdateMachinesParams parameters = null);
        Task<MachineModel[]> GetMachines(string lobby, UpdateMachinesParams parameters);
        Task<Dictionary<string, MachineModel[]>> GetMachinesByTypes(string[] types, UpdateMachinesParams parameters);
    }
}
