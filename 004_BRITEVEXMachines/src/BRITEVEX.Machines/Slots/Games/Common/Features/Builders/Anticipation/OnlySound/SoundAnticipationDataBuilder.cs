/*
 * Computes the model for sound-only anticipation. It counts target icons on each visible reel and
 * accumulates the counts from left to right. It pairs that array with the regular anticipation
 * model built from the same config and geometry. The view data is the same object as the model.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Builder;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Data;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Logic;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Anticipation.OnlySound;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.Anticipation.OnlySound
{
	internal class SoundAnticipationDataBuilder : FeatureDataBuilderBase
	{
		private readonly AnticipationBaseTypeConfig _config;
		private readonly List<GameFieldGeometryModel> _gameFieldsGeometryList;
		private readonly List<int> _anticipationIconIds;

		public SoundAnticipationDataBuilder(AnticipationBaseTypeConfig config, List<GameFieldGeometryModel> gameFieldsGeometryList)
		{
			_config = config;
			_gameFieldsGeometryList = gameFieldsGeometryList;
			_anticipationIconIds = config.TargetIconIds;
		}

		public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
		{
			var reels = featureContext.CurrentResponse.ViewReels;
			var scatterNumbers = new int[reels.Count];

			// Each entry becomes the count up to and including that reel. For example, reels
			// holding 1, 0 and 2 target icons give [1, 1, 3].
			for (int i = 0; i < reels.Count; i++)
			{
				for (int j = 0; j < reels[i].Count; j++)
				{
					if (_anticipationIconIds.Contains(reels[i][j]))
					{
						scatterNumbers[i]++;
					}
				}

				if (i > 0)
				{
					scatterNumbers[i] += scatterNumbers[i - 1];
				}
			}

			// A new regular builder is created on every call, using this builder's single config.
			var regularBuilder = new AnticipationDataBuilder(new[] { _config }, _gameFieldsGeometryList);

			return new SoundAnticipationModelDto(scatterNumbers, regularBuilder.CalculateModelDto(featureContext) as AnticipationModelDto);
		}

		public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto)
		{
			// The model doubles as the view data, so the cast fails if another model type is
			// passed in.
			return (SoundAnticipationModelDto)featureModelDto;
		}
	}
}
