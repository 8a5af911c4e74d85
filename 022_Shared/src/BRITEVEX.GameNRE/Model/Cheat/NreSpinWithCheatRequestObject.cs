using BRITEVEX.API.Core;
using BRITEVEX.GameNRE.Model.Game;

namespace BRITEVEX.GameNRE.Model.Cheat
{
    /// <summary>
    /// Object that will be send to server at start of the game in cheat mode
    /// </summary>
    public class NreSpinWithCheatRequestObject : NreSpinRequestObject
    {
        public string cheat;

        public string cheatValue;

        public NreSpinWithCheatRequestObject(NreSpinRequestObject request, string cheatConstant, string cheatRequestValue)
        {
            cheat = cheatConstant;
            cheatValue = cheatRequestValue;
            protocolVersion = request.protocolVersion;
            serviceInfo = request.serviceInfo;
            gameSubTypeId = request.gameSubTypeId;
            totalBet = request.totalBet;
            originId = request.originId;
        }
    }
}
