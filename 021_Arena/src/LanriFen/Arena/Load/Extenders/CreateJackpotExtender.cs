/*
 * Builds a jackpot repository from the segmentation profile and the games repository that earlier
 * steps published, then passes both repositories to the ticker-updater factory delegate. The step
 * runs synchronously and returns an already-completed task. Jackpot fetches can be wrapped so that
 * an exception yields a fallback value.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.ExceptionFramework;
using Core.Logs;
using DynamicConfig;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Utils;
using SYDENOR.Common.Utils.TaskIteration;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.Jackpot.API.Api;
using BRITEVEX.Jackpot.API.Dto;
using BRITEVEX.Jackpot.Extensions;
using SM.Segmentation.API;
using BRITEVEX.Shared.Common.Model;
using XLog;
using static SYDENOR.Common.Utils.TaskResultNode.TaskNodeResultKeyNames;

namespace BRITEVEX.Arena.Load.Extenders
{
    using static SYDENOR.Common.Utils.TaskResultNode.TaskNodeResultKeyNames;

    public partial class CreateJackpotExtender : TaskResultNodeBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger<CreateJackpotExtender>();

        private readonly IDynamicConfig _dynamicConfig;
        /// <summary>
        /// The factory fields are delegates: they are invoked to build the repository, the model
        /// builder and the ticker updater.
        /// </summary>
        private readonly JackpotRepository.Factory _jackpotRepositoryFactory;
        private readonly JackpotModelBuilder.Factory _jackpotModelBuilderFactory;
        private readonly IJackpotMinigameApi _jackpotApi;
        private readonly IExecutionStrategies _executionStrategies;
        private readonly JackpotTickerUpdater.Factory _jackpotTickerUpdaterFactory;

        public CreateJackpotExtender(IDynamicConfig dynamicConfig,
            JackpotRepository.Factory jackpotRepositoryFactory,
            JackpotModelBuilder.Factory jackpotModelBuilderFactory,
            IJackpotMinigameApi jackpotApi,
            IExecutionStrategies executionStrategies,
            JackpotTickerUpdater.Factory jackpotTickerUpdaterFactory)
        {
            _dynamicConfig = dynamicConfig;
            _jackpotRepositoryFactory = jackpotRepositoryFactory;
            _jackpotModelBuilderFactory = jackpotModelBuilderFactory;
            _jackpotApi = jackpotApi;
            _executionStrategies = executionStrategies;
            _jackpotTickerUpdaterFactory = jackpotTickerUpdaterFactory;
        }

        /// <summary>
        /// The execution strategy is given the fetch delegate, an empty response array as the
        /// fallback, and null as the third argument.
        /// </summary>
        private Task<IReadOnlyCollection<JackpotGetMinigameResponse>> ReturnEmptyOnException(
            Func<Task<IReadOnlyCollection<JackpotGetMinigameResponse>>> getJackpots)
        {
            return _executionStrategies.ReturnOnException<IReadOnlyCollection<JackpotGetMinigameResponse>>(
                getJackpots,
                new JackpotGetMinigameResponse[0],
                null);
        }

        public override Task Execute()
        {
            // Both values come from earlier steps. The as-casts pass null along when a key is
            // missing or holds another type.
            var features = GetResult(SegmentationProfile) as SegmentationProfile;
            var gamesRepository = GetResult(GamesRepository) as GamesRepository;
            var jackpotRepository = CreateJackpotRepository(gamesRepository, features);
            // The ticker updater is created only for its side effects; the delegate's return value
            // is discarded.
            _jackpotTickerUpdaterFactory(gamesRepository, jackpotRepository);

            return Task.FromResult(Task.CompletedTask);
        }
    }
}
