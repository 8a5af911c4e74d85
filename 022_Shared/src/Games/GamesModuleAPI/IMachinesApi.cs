/*
 * Machine API kinds with values 0 to 2, and async fetches of machine DTOs for one type or for
 * several.
 */
using System.Threading.Tasks;
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.Games.API.Api
{
    public enum ApiType
    {
        Nre,
        Nre3,
        // value chosen
        SM_COMMON = 2
    }

    public interface IMachinesApi
    {
        Task<MachineDto[]> GetMachines(string machinesType, UpdateMachinesParams parameters);
        Task<MachinesByTypesDto> GetMachinesByTypes(string[] types, UpdateMachinesParams parameters);
    }
}
