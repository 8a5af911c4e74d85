using System.Threading.Tasks;
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.Games.API.Api
{
    public enum ApiType
    {
        Nre,
        Nre3,
        // the data-driven (slot engine) machines' common api, as the newer SlotData names it; value chosen: no file of the sources gives it
        SM_COMMON = 2
    }

    public interface IMachinesApi
    {
        Task<MachineDto[]> GetMachines(string machinesType, UpdateMachinesParams parameters);
        Task<MachinesByTypesDto> GetMachinesByTypes(string[] types, UpdateMachinesParams parameters);
    }
}
