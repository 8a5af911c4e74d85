/*
 * Fetches time bonuses from the API and turns them into a TimeBonusesInfoModel. The call runs
 * under an execution strategy that is given TimeBonusesInfoResponse.WithError as the value to
 * return on a recoverable exception. That value is logged and becomes
 * TimeBonusesInfoModel.WithError, and any other response goes to the model builder.
 */
using System;
using System.Threading.Tasks;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Utils;
using BRITEVEX.Bonuses.API.Contracts;
using BRITEVEX.Bonuses.API.Models.TimeBonuses;
using BRITEVEX.Shared.UserBonuses.TimeBonuses.Model;
using XLog;
using Core.Utils;

namespace BRITEVEX.Shared.UserBonuses.TimeBonuses.Service
{
    public class TimeBonusesService : ITimeBonusesService
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(TimeBonusesService));

        private readonly ITimeBonusesApi _timeBonusesApi;
        private readonly IExecutionStrategies _executionStrategies;
        private readonly ITimeBonusesModelBuilder _modelBuilder;

        public TimeBonusesService(ITimeBonusesApi timeBonusesApi, 
            IExecutionStrategies executionStrategies, 
            ITimeBonusesModelBuilder modelBuilder)
        {
            _timeBonusesApi = timeBonusesApi;
            _executionStrategies = executionStrategies;
            _modelBuilder = modelBuilder;
        }

        public async Task<TimeBonusesInfoModel> GetTimeBonusesInfo()
        {
            Log.Debug(LogCategory.Application | LogCategory.Feature | LogCategory.Api, 
                "TimeBonusesService: GetTimeBonusesInfo request");

            var response = await Exec.AsyncBlock(() => _timeBonusesApi.GetTimeBonusesInfo())
                .With(func => _executionStrategies.ReturnOnRecoverableException(func,
                    TimeBonusesInfoResponse.WithError))
                .Build();

            // Checking here keeps the builder from running on a failed fetch. The builder also
            // checks the same value for callers that reach it directly.
            if (response == TimeBonusesInfoResponse.WithError)
            {
                Log.Error(LogCategory.Api | LogCategory.Feature,
                    "TimeBonusesService: GetTimeBonusesInfo request returned an error");
                return TimeBonusesInfoModel.WithError;
            }

            return _modelBuilder.BuildTimeBonusesInfoModel(response);
        }
    }
}
