/*
 * Write-only set of device identifier properties, the target that
 * IIdService.FillIdentificationAsync receives; no getters are declared.
 */
namespace BRITEVEX.Shared.API.Model.Auth
{
    public interface IDeviceIdentification
    {
        string Udid { set; }
        string Guid { set; }
        string IdForVendor { set; }
        string IdForAdvertiser { set; }
        string AndroidId { set; }
        string Carrier { set; }
        string MacAddress { set; }
        string OUid { set; }
    }
}
