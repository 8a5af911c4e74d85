/*
 * Declares the asynchronous server calls a machine makes: starting a game, spinning, ignoring or
 * starting bonuses, bonus choices, mini-game wins, multiply-win start, select and collect, and
 * feature updates. Two members have default bodies. One StartBonusGame overload forwards with
 * isRestored false. One BonusChoose overload converts a client cheat and extra info, calls the
 * abstract BonusChoose, and turns its response into the NRE model.
 */
using System.Threading.Tasks;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Shared.API.Model.Game;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.Networking.API
{
    public interface IGameApi
    {
        Task<StartGameResponseEx> StartGame(int gameTypeId, long contestId);
        Task<SpinResponseEx> Spin(int gameSubTypeId, int betId, double betValue, int betMultiplierId, int betMultiplierValue, int linesCount, double totalBet, SpinCheat cheat = SpinCheat.None, int[][] cheatLinesConfig = null);
        Task<BRITEVEX.GameNRE.Model.NreBonusGameResponse> IgnoreBonus(int gameSubTypeId);
        Task DropReplayBonus(int gameSubTypeId);
        Task<CommonResponse> StartBonusGame(int gameSubTypeId, bool isRestored, int userChoice);
        Task<CommonResponse> StartBonusGame(int gameSubTypeId, int userChoice) => StartBonusGame(gameSubTypeId, false, userChoice);
        Task<CommonResponse> BonusChoose(int gameSubTypeId, int userChoice, long bonusId, BonusCheat cheat = BonusCheat.None, string addInfo = null);

        async Task<BRITEVEX.GameNRE.Model.CommonResponse> BonusChoose(int gameSubTypeId, int userChoice, long bonusId,
            SYDENOR.Common.Model.Game.BonusCheat cheat, string cheatValue, string addInfo)
        {
            BonusCheat serverCheat;
            // Conversion goes by name: cheat.ToString() is parsed into the server enum. A name the
            // server enum lacks becomes BonusCheat.None.
            if (!System.Enum.TryParse(cheat.ToString(), out serverCheat))
            {
                serverCheat = BonusCheat.None;
            }

            // addInfo wins when it is not null. Otherwise a non-empty cheatValue is sent, and a
            // null or empty cheatValue sends null.
            var info = addInfo ?? (string.IsNullOrEmpty(cheatValue) ? null : cheatValue);
            // ConfigureAwait(false) lets the rest of the method run off the caller's
            // synchronization context.
            var response = await BonusChoose(gameSubTypeId, userChoice, bonusId, serverCheat, info).ConfigureAwait(false);
            return BRITEVEX.Machines.Utils.CommonResponseTaskExtensions.ToNreModel(response);
        }
        Task<SpinMiniGameWinResponse> SpinMiniGameWin(int gameSubTypeId, SpinCheat cheat = SpinCheat.None, int choose = 1);
        Task<MultiplyWinResponse> MultiplyWinStart(int gameSubTypeId);
        Task<MultiplyWinResponse> MultiplyWinSelect(int gameSubTypeId, int userSelection);
        Task<MultiplyWinResponse> MultiplyWinCollect(int gameSubTypeId);
        Task<BRITEVEX.GameNRE.Model.NreGameFeaturesInfo> UpdateMachineFeatures(int gameSubTypeId);
    }
}
