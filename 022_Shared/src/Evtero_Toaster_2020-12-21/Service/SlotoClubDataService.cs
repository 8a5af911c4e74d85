/*
 * Loads club data, exchange-rate data and tooltip config from the club API and hands each result
 * on with a fallback. Every API call goes through the same IgnoreException strategy, whose handler
 * logs the AppException and returns true. Club data that fails the model builder's check becomes
 * null, and GetSlotoClubModelRepository passes that on to the builder. Exchange-rate data that
 * fails its check becomes an empty DTO. The tooltip config is not returned but written into the
 * shared settings object.
 */
using System.Threading.Tasks;
using Core;
using Core.Utils;
using SYDENOR.Common.Utils;
using SYDENOR.Common.Logging;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.Common;
using XLog;
using BRITEVEX.Shared.SlotoClub.Model;
using BRITEVEX.Shared.SlotoClub.Model.Dto;
using BRITEVEX.Shared.SlotoClub.Model.Interfaces;

namespace BRITEVEX.Shared.SlotoClub.Service
{
    public class SlotoClubDataService : ISlotoClubDataService
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("SlotoClubDataService", null);
        private readonly ISlotoClubApi _slotoClubApi;
        private readonly ExecutionStrategies _executionStrategies;
        private readonly SlotoClubModelBuilder _modelBuilder;
        private readonly SlotoClubSettings _slotoClubSettings;

        public SlotoClubDataService(ISlotoClubApi slotoClubApi, ExecutionStrategies executionStrategies,
            SlotoClubModelBuilder modelBuilder, SlotoClubSettings slotoClubSettings)
        {
            _slotoClubApi = slotoClubApi;
            _executionStrategies = executionStrategies;
            _modelBuilder = modelBuilder;
            _slotoClubSettings = slotoClubSettings;
        }

        public async Task<ISlotoClubModelRepository> GetSlotoClubModelRepository()
        {
            Log.Debug(LogCategory.Application | LogCategory.Api, "Get SlotoClub info");
            var slotoClubData = await GetSlotoClubData();
            // slotoClubData is null when the API call failed or the DTO failed validation, so the
            // builder may receive null here.
            return _modelBuilder.BuildSlotoClubModelRepository(slotoClubData);
        }

        public async Task<SlotoClubDataDto> GetSlotoClubData()
        {
            var data = await Exec
                .AsyncBlock(() => _slotoClubApi.GetSlotoClubData())
                .With(func => _executionStrategies.IgnoreException<AppException, SlotoClubDataDto>(func, null,
                    ex =>
                    {
                        Log.Error(LogCategory.Api | LogCategory.Feature, "Can not get SlotoClub info", ex);
                        return true;
                    }))
                .Build();
            // The check runs on whatever the strategy produced, including its null fallback.
            // Callers must treat a null result as "no club data".
            return _modelBuilder.IsSlotoClubDtoCorrect(data) ? data : null;
        }

        public async Task<SlotoClubExchangeRateDto> GetSlotoClubExchangeRateData(double[] payments)
        {
            var data = await Exec
                .AsyncBlock(() => _slotoClubApi.GetSlotoClubExchangeRateData(payments))
                .With(func => _executionStrategies.IgnoreException<AppException, SlotoClubExchangeRateDto>(func, null,
                    ex =>
                    {
                        Log.Error(LogCategory.Api | LogCategory.Feature, "Can not get SlotoClub payment", ex);
                        return true;
                    }))
                .Build();
            // Unlike GetSlotoClubData, an invalid or missing result becomes a fresh empty DTO, so
            // callers always get a non-null object back.
            return _modelBuilder.IsSlotoClubExchangeRateDtoCorrect(data) ? data : new SlotoClubExchangeRateDto();
        }

        public async Task GetSlotoClubConfigData()
        {
            var data = await Exec
                .AsyncBlock(() => _slotoClubApi.GetTooltipConfigData())
                .With(func => _executionStrategies.IgnoreException<AppException, SlotoClubTooltipConfigDto>(func, new SlotoClubTooltipConfigDto(),
                    ex =>
                    {
                        Log.Error(LogCategory.Api | LogCategory.Feature, "Can not get SlotoClub tooltip config", ex);
                        return true;
                    }))
                .Build();
            // The settings object is the only place the fetched config ends up, so callers read it
            // from there after awaiting this method.
            _slotoClubSettings.SetConfigData(data);
        }
    }
}
