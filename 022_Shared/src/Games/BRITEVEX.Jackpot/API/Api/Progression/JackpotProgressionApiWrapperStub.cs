/*
 * Progression wrapper that makes no request and always returns a completed task whose result is
 * null.
 */
using System.Threading.Tasks;
using BRITEVEX.Jackpot.API.Dto;

namespace BRITEVEX.Jackpot.API.Api.Progression {
  public class JackpotProgressionApiWrapperStub: IJackpotProgressionApiWrapper {
    public Task<JackpotProgressionInfoResponse> GetProgression() {
      return Task.FromResult((JackpotProgressionInfoResponse) null);
    }
  }
}
