/*
 * Async machine requests by machine id: fetch the state, or post a spin and get its result.
 */
using System.Threading.Tasks;
using BRITEVEX.FeatureMachineCommon.Common.Service.Dto;

namespace BRITEVEX.FeatureMachineCommon.Common.Service.Services {
    public interface IMachineApi {
        Task<StateDto> ExecuteGetStateRequest(string machineId);
        Task<SpinResultDto> ExecutePostSpinRequest(string machineId);
    }
}
