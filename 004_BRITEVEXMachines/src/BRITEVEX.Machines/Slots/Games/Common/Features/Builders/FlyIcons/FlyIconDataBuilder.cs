/*
 * Builds the fly-icon feature model. It asks the injected provider for the reel, line and position
 * data of the configured icon ids in the current response and wraps the result in a
 * FlyIconModelDto. That same object is then returned as the view data.
 */
using Autofac;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.FlyIcons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using XLog;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.FlyIcons
{
	public class FlyIconDataBuilder : FeatureDataBuilderBase
	{
		protected readonly int[] IconIds;
		protected readonly IReelLineIconInfoProvider ReelLineIconInfoProvider;

		public FlyIconDataBuilder(int[] iconIds, IReelLineIconInfoProvider reelLineIconInfoProvider)
		{
			IconIds = iconIds;
			ReelLineIconInfoProvider = reelLineIconInfoProvider;
		}

		public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
		{
			return new FlyIconModelDto(ReelLineIconInfoProvider.GetReelLinePositionIconInfos(IconIds, featureContext));
		}

		public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto)
		{
			// The model doubles as the view data, so the cast fails if another model type is
			// passed in.
			return (FlyIconModelDto) featureModelDto;
		}

		protected static readonly Logger Log = LogManager.Default.GetLogger("FlyIconDataBuilder", null);
	}
}
