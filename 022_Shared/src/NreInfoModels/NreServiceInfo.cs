/*
 * Carries the machine session GUID string that NreGameApi puts into game requests.
 */
namespace BRITEVEX.GameNRE.Model {
    public class NreServiceInfo
    {
        public string machineSessionGuid;
    }
}
