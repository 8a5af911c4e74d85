using System.Threading.Tasks;
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.Games.API.Api
{
    public enum ApiType
    {
        Nre,
        Nre3
    }

    public interface IMachinesApi
    {
        Task<MachineDto[]> GetMachines(string machinesType, UpdateMachinesParams parameters);
        Task<MachinesByTypesDto> GetMachinesByTypes(string[] types, UpdateMachinesParams parameters);
    }
}
