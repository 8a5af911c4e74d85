/*
 * Declares an async fill of device identification fields and a synchronous footprint string
 * calculation.
 */
using System.Threading.Tasks;
using BRITEVEX.Shared.API.Model.Auth;

namespace BRITEVEX.Shared.API
{
    public interface IIdService
    {
        Task FillIdentificationAsync(IDeviceIdentification identification);

        string CalculateFootprint();
    }
}
