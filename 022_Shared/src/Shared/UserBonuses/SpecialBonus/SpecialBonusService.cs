/*
 * Wraps the special bonus API calls so the handled errors become results instead of exceptions.
 * GetSpecialBonus and CollectSpecialBonus start from Success and let handlers in the execution
 * strategy chain set a failure status with an Empty response. The status and the response's
 * errorCode then go through the validator, which can turn Success into Error. GetSettings falls
 * back to a null DTO on any exception, and the model builder turns that into Empty settings.
 * SendLogs logs each failure and sends it as an analytics event.
 */
using System.Threading.Tasks;
using Core;
using Core.Utils;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Utils;
using BRITEVEX.TimeBonuses.RemoteApi.Contracts;
using System;
using ApiCommunication.Exceptions;
using BRITEVEX.Bonuses.API.Contracts;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Bonuses.API.Models.SpecialBonus;
using BRITEVEX.Shared.UserBonuses.SpecialBonus.Model;
using BRITEVEX.Shared.UserBonuses.SpecialBonus.Dto;
using BRITEVEX.Analytics;
using BRITEVEX.UserBonuses.API;
using XLog;
using static BRITEVEX.Analytics.EventStreaming.Events.ES;

namespace BRITEVEX.Shared.UserBonuses.SpecialBonus
{
    public class SpecialBonusService : ISpecialBonusService
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("SpecialBonusService");

        private readonly ISpecialBonusApi _specialBonusApi;
        private readonly ITimeBonusesRemoteApi _timeBonusesRemoteApi;
        private readonly ISpecialBonusModelBuilder _modelBuilder;
        private readonly IExecutionStrategies _executionStrategies;
        private readonly UserBonusResponseValidator _userBonusResponseValidator;
        private readonly RenvatraAnalytics _renvatraAnalytics;

        public SpecialBonusService(ISpecialBonusApi specialBonusApi, ITimeBonusesRemoteApi timeBonusesRemoteApi,
            ISpecialBonusModelBuilder modelBuilder, IExecutionStrategies executionStrategies,
            UserBonusResponseValidator.Factory userBonusResponseValidatorFactory, RenvatraAnalytics renvatraAnalytics)
        {
            _specialBonusApi = specialBonusApi;
            _timeBonusesRemoteApi = timeBonusesRemoteApi;
            _modelBuilder = modelBuilder;
            _executionStrategies = executionStrategies;
            // The validator gets this service's logger, so its maintenance errors appear under
            // this service's log name.
            _userBonusResponseValidator = userBonusResponseValidatorFactory(Log);
            _renvatraAnalytics = renvatraAnalytics;
        }

        public async Task<SpecialBonusResponseModel<SpecialBonusInfo>> GetSpecialBonus()
        {
            Log.Info(LogCategory.Feature | LogCategory.Api, "Get Special Bonus");
            
            // The handler lambdas capture status; whichever handler fires overwrites it before the
            // validator reads it.
            BonusResponseStatus status = BonusResponseStatus.Success;

            var response = await Exec.AsyncBlock(() => _specialBonusApi.GetSpecialBonus())
                .With(f => _executionStrategies.ExecuteOnRecoverableException(f,
                    (AppException exception) =>
                    {
                        status = BonusResponseStatus.Error;
                        SendLogs(nameof(GetSpecialBonus), exception);
                    }, SpecialBonusInfo.Empty))
                .Build();

            // After a normal return, response is the server result. After a handled recoverable
            // exception, it is SpecialBonusInfo.Empty with status already Error, which the
            // validator returns unchanged.
            status = _userBonusResponseValidator.GetStatus(status, response.errorCode, nameof(GetSpecialBonus));
            
            return new SpecialBonusResponseModel<SpecialBonusInfo>
            {
                Status = status,
                Response = response
            };
        }

        public async Task<SpecialBonusResponseModel<CollectSpecialBonusResponse>> CollectSpecialBonus()
        {
            Log.Info(LogCategory.Feature | LogCategory.Api, "Collect Special Bonus");
            
            BonusResponseStatus status = BonusResponseStatus.Success;

            // An ApiResponseException whose error code marks the bonus as already collected yields
            // AlreadyCollected with the Empty response. A handled recoverable exception yields
            // Error, also with the Empty response.
            var response = await Exec.AsyncBlock(() => _specialBonusApi.CollectSpecialBonus())
                .With(f => _executionStrategies.ExecuteOnException(f, () =>
                    {
                        status = BonusResponseStatus.AlreadyCollected;
                        return TaskUtils.CompletedTask;
                    }, (ApiResponseException ex) => ServerErrorRegistry.IsBonusAlreadyCollectedError(ex.ErrorCode),
                    CollectSpecialBonusResponse.Empty))
                .With(f => _executionStrategies.ExecuteOnRecoverableException(f,
                    (AppException exception) =>
                    {
                        status = BonusResponseStatus.Error;
                        SendLogs(nameof(CollectSpecialBonus), exception);
                    }, CollectSpecialBonusResponse.Empty))
                .Build();

            // Example: a normal response whose errorCode the registry flags as maintenance turns
            // Success into Error; AlreadyCollected and Error pass through the validator unchanged.
            status = _userBonusResponseValidator.GetStatus(status, response.errorCode, nameof(CollectSpecialBonus));

            return new SpecialBonusResponseModel<CollectSpecialBonusResponse>
            {
                Status = status,
                Response = response
            };
        }

        public async Task<SpecialBonusSettingsModel> GetSettings()
        {
            // Any exception is logged and replaced by a null DTO, so a failed request ends as
            // SpecialBonusSettingsModel.Empty instead of throwing.
            var response = await Exec.AsyncBlock(() => _timeBonusesRemoteApi
                    .GetSettings<SpecialBonusSettingsDto>(BonusTypeId.SpecialBonus))
                .With(f => _executionStrategies.ReturnOnException(f,
                    (Exception e) => SendLogs($"Get Special bonus settings", e), (SpecialBonusSettingsDto)null))
                .Build();

            return _modelBuilder.BuildSettingsModel(response);
        }

        /// <summary>
        /// Builds one string from the action name, the exception's full text and its message, and
        /// uses it for both the error log and the analytics event.
        /// </summary>
        private void SendLogs(string actionName, Exception exception)
        {
            string log = $"{actionName} failed with exception {exception}. Message: {exception.Message}";
            Log.Error(log);
            _renvatraAnalytics.LogEvent(BonusServiceRequestErrorEvent(log));
        }
    }
}
