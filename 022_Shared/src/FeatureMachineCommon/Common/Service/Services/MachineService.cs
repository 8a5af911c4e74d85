/*
 * Fetches the machine state or a spin result for the current machine and converts the response
 * into a model. Each method wraps the API call with Observable.FromAsync and maps the DTO with the
 * matching builder through Then, passing the cancellation token to that step.
 */
using System.Threading;
using System.Threading.Tasks;
using SYDENOR.Common;
using BRITEVEX.FeatureMachineCommon.Api;
using BRITEVEX.FeatureMachineCommon.Common.Model.Models;
using BRITEVEX.FeatureMachineCommon.Common.Model.ModelBuilders;
using BRITEVEX.FeatureMachineCommon.Common.Service.Dto;

namespace BRITEVEX.FeatureMachineCommon.Common.Service.Services
{
    public class MachineService : IMachineService
    {
        private readonly IMachineApi _machineApi;
        private readonly IGameStateModelBuilder _gameStateModelBuilder;
        private readonly ISpinResultModelBuilder _spinResultModelBuilder;
        private readonly IMachineViewContext _featureContext;

        public MachineService(IMachineApi machineApi, IGameStateModelBuilder gameStateModelBuilder,
            ISpinResultModelBuilder spinResultModelBuilder,
            IMachineViewContext featureContext)
        {
            _machineApi = machineApi;
            _gameStateModelBuilder = gameStateModelBuilder;
            _spinResultModelBuilder = spinResultModelBuilder;
            _featureContext = featureContext;
        }

        public Task<GameStateModel> GetState(CancellationToken ct)
        {
            // The builder throws ArgumentNullException on a null DTO.
            return Observable.FromAsync(() => { return _machineApi.ExecuteGetStateRequest(_featureContext.MachineId); })
                             .Then((StateDto stateDto) => { return _gameStateModelBuilder.Build(stateDto); },ct);
        }

        public Task<SpinResultModel> Spin(CancellationToken ct)
        {
            // Spin conversion also builds win lines, so more reel results than the grid size, or
            // fewer machine reels than results, fail in this step.
            return Observable.FromAsync(() => { return _machineApi.ExecutePostSpinRequest(_featureContext.MachineId); })
                             .Then((SpinResultDto dto) => { return _spinResultModelBuilder.Build(dto); }, ct);
        }
    }
}
