/*
 * Forwards progression requests to the jackpot API and returns its task directly, without awaiting
 * it.
 */
using System.Threading.Tasks;
using BRITEVEX.Jackpot.API.Dto;

namespace BRITEVEX.Jackpot.API.Api.Progression {
    public class JackpotProgressionApiWrapper: IJackpotProgressionApiWrapper {
        private readonly IJackpotApi _jackpotApi;

        public JackpotProgressionApiWrapper(IJackpotApi jackpotApi) {
            _jackpotApi = jackpotApi;
        }

        public Task<JackpotProgressionInfoResponse> GetProgression() {
            return _jackpotApi.GetProgression();
        }
    }
}
