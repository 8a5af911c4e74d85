/*
 * Identifies a casino bonus game by guid and owner, and carries a Nito.AsyncEx
 * TaskCompletionSource whose Task lets the sender wait for the outcome.
 */
using Nito.AsyncEx;
using System.Threading.Tasks;

namespace BRITEVEX.EventBusExtensions.Params {
    public class OpenCasinoBonusParams {
        public readonly string GameGuid;
        public readonly string GameOwner;
        public readonly TaskCompletionSource CompletionSource;

        public OpenCasinoBonusParams(string gameGuid, string gameOwner, TaskCompletionSource completionSource) {
            GameGuid = gameGuid;
            GameOwner = gameOwner;
            CompletionSource = completionSource;
        }
    }
}
