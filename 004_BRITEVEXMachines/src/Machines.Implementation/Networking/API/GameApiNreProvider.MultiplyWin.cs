/*
 * Multiply-win calls of the NRE game API provider. Start, select and collect are not served by
 * this server and return tasks that have already faulted with NotSupportedException, while feature
 * updates are passed to the wrapped game API.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Networking.API
{
    public partial class GameApiNreProvider
    {
        public Task<MultiplyWinResponse> MultiplyWinStart(int gameSubTypeId)
        {
            return Unsupported(gameSubTypeId);
        }

        public Task<MultiplyWinResponse> MultiplyWinSelect(int gameSubTypeId, int userSelection)
        {
            return Unsupported(gameSubTypeId);
        }

        public Task<MultiplyWinResponse> MultiplyWinCollect(int gameSubTypeId)
        {
            return Unsupported(gameSubTypeId);
        }

        public Task<BRITEVEX.GameNRE.Model.NreGameFeaturesInfo> UpdateMachineFeatures(int gameSubTypeId)
        {
            return _gameApi.UpdateMachineFeatures(gameSubTypeId);
        }

        private static Task<MultiplyWinResponse> Unsupported(int gameSubTypeId)
        {
            // The exception is set on the task rather than thrown, so a caller sees it only when
            // awaiting, not at the call itself; the message carries the game sub-type id.
            var result = new TaskCompletionSource<MultiplyWinResponse>();
            result.SetException(new NotSupportedException($"Game {gameSubTypeId}: the NRE server has no double-or-nothing game"));
            return result.Task;
        }
    }
}
