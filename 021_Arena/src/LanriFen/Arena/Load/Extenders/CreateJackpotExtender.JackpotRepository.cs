/*
 * Builds the jackpot repository for the loaded games and fills it in the background.
 */
using System;
using BRITEVEX.Jackpot.Extensions;
using SM.Segmentation.API;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Arena.Load.Extenders
{
    public partial class CreateJackpotExtender
    {
        private JackpotRepository CreateJackpotRepository(GamesRepository gamesRepository, SegmentationProfile features)
        {
            var repository = _jackpotRepositoryFactory(gamesRepository);
            // When no jackpot is enabled for these segmentation features, the feature is disabled
            // and nothing is fetched.
            if (!repository.Feature.IsAnyJackpotEnabled(features))
            {
                repository.Feature.Disable();
                return repository;
            }

            // Not awaited: the repository is returned at once and updated when the minigames
            // arrive. An exception thrown while building or updating is only logged.
            LoadJackpots(repository, _jackpotModelBuilderFactory(gamesRepository));
            return repository;
        }

        private async void LoadJackpots(JackpotRepository repository, JackpotModelBuilder modelBuilder)
        {
            try
            {
                var minigames = await ReturnEmptyOnException(() => _jackpotApi.GetMinigames());
                repository.Update(modelBuilder.Build(minigames));
            }
            catch (Exception e)
            {
                Log.Error("Jackpots were not loaded", e);
            }
        }
    }
}
