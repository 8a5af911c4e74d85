/*
 * Feature data builder for reel jackpots. OnInitialize stores the bet manager and start config,
 * and each CustomCalculateModelDto call builds a fresh ReelsJackpotDtoBuilder. That builder gets
 * these values, the response context, and the injected ids, calculator and factories. The
 * resulting model DTO is also returned as the view DTO.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.ReelsJackpot
{
    using Abstract;
    using FeatureEvent;

    using JetBrains.Annotations;

    using Machines.Networking.Model;
    using DtoBuilder;
    using Dto;
    using Dto.ReelsJackpot;


    [UsedImplicitly]
    public class ReelsJackpotDataBuilder : FeatureDataBuilderBase
    {
        /// <summary>
        /// Protected, so subclasses can replace the info factory; it is read on every model build.
        /// </summary>
        protected IReelsJackpotModelInfoFactory InfoFactory;

        private readonly int[] _jackpotIds;
        private readonly IReelsJackpotPrizePoolCalculator _prizePoolCalculator;
        private readonly IReelsJackpotModelDtoFactory _dtoFactory;

        /// <summary>
        /// Both fields stay null until OnInitialize runs, so that must happen before any model DTO
        /// is calculated.
        /// </summary>
        private BetManager _betManager;
        private IStartGameConfig _startGameConfig;


        public ReelsJackpotDataBuilder(int[] jackpotIds, IReelsJackpotPrizePoolCalculator prizePoolCalculator, IReelsJackpotModelDtoFactory dtoFactory, IReelsJackpotModelInfoFactory infoFactory)
        {
            _jackpotIds = jackpotIds;
            _prizePoolCalculator = prizePoolCalculator;
            _dtoFactory = dtoFactory;
            InfoFactory = infoFactory;
        }

        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            var dtoBuilder = new ReelsJackpotDtoBuilder(_startGameConfig, featureContext.CurrentResponse, featureContext.PreviousResponse, _betManager, _jackpotIds);
            dtoBuilder.SetPrizePoolCalculator(_prizePoolCalculator);
            dtoBuilder.SetDtoFactory(_dtoFactory);
            dtoBuilder.SetInfoFactory(InfoFactory);

            return dtoBuilder.Build();
        }

        public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto)
        {
            // The model DTO also serves as the view DTO; the cast throws if another model type is
            // passed in.
            return (ReelsJackpotModelDto)featureModelDto;
        }

        protected override void OnInitialize(IFeatureInitializeDataContext featureInitializeContext)
        {
            var context = (FeatureInitializeContext)featureInitializeContext;
            _betManager = context.BetManager;
            _startGameConfig = context.StartGameConfig;
        }
    }
}
