/*
 * Identifies a Sic Bo game by guid and owner, and carries a Nito.AsyncEx TaskCompletionSource
 * whose Task lets the sender wait for the outcome.
 */
using Nito.AsyncEx;
using System.Threading.Tasks;

namespace BRITEVEX.EventBusExtensions.Params {
    public class OpenSicBoParams {
        public readonly string GameGuid;
        public readonly string GameOwner;
        public readonly TaskCompletionSource CompletionSource;

        public OpenSicBoParams(string gameGuid, string gameOwner, TaskCompletionSource completionSource) {
            GameGuid = gameGuid;
            GameOwner = gameOwner;
            CompletionSource = completionSource;
        }
    }
}
