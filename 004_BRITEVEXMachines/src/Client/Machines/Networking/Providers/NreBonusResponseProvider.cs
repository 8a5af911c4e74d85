/*
 * Converts an Nre bonus-game response by returning the same object as a CommonResponse, with no
 * field-by-field mapping.
 */
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Shared.API.Model.GameNRE;
using NreBonusGameResponse = BRITEVEX.GameNRE.Model.NreBonusGameResponse;

namespace BRITEVEX.Machines.Networking.Providers
{
	internal class NreBonusResponseProvider : IProvider<NreBonusGameResponse, CommonResponse>
    {
        public CommonResponse ConvertObject(NreBonusGameResponse obj)
        {
            return obj;
        }
    }
}
