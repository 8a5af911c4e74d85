/*
 * Builds the respin feature model from the current and previous spin responses. A detector
 * command, made per response, tells whether each response is a respin. The three outcomes are
 * respin on current only, on both, or on previous only. Each is mapped to a respin count and three
 * reel-index arrays: reels that stick, reels that skip the spin start, and reels that skip the
 * stop. When neither response is a respin, the model is null.
 */
using System;
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Respin;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.Respin.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors.Respin.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Respin;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.Respin
{
    using Utils = Core.Utils.Array<int>;

    public class RespinFeatureDataBuilder : FeatureDataBuilderBase
    {
        private readonly IRespinDetectorCommandFactory _respinDetectorCommandFactory;
        private readonly IRespinStickedReelsCommandFactory _respinStickedReelsCommandFactory;
        private readonly IRespinCountCommandFactory _respinCountCommandFactory;
        
        public RespinFeatureDataBuilder(
            IRespinDetectorCommandFactory respinDetectorCommandFactory,
            IRespinStickedReelsCommandFactory respinStickedReelsCommandFactory,
            IRespinCountCommandFactory respinCountCommandFactory)
        {
            _respinDetectorCommandFactory = respinDetectorCommandFactory;
            _respinStickedReelsCommandFactory = respinStickedReelsCommandFactory;
            _respinCountCommandFactory = respinCountCommandFactory;
        }
        
        /// <summary>
        /// The previous response's detector is only consulted after the current one's result is
        /// known. Its command is built in either branch, so it is evaluated at most once per call.
        /// </summary>
        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            RespinFeatureModelDto respinDto = null;
            var detectorCommand  = _respinDetectorCommandFactory.GetRespinDetectorCommand(featureContext.CurrentResponse);

            if (detectorCommand.GetCommandResult())
            {
                // Current and previous both respin: the reels stuck now and before are combined.
                // Current only: the respin starts, with only this response's reels.
                respinDto = _respinDetectorCommandFactory.GetRespinDetectorCommand(featureContext.PreviousResponse).GetCommandResult()
                    ? CreateDtoIfCurrentAndPreviousRespin(featureContext)
                    : CreateDtoIfCurrentRespin(featureContext);
            }
            else if (_respinDetectorCommandFactory.GetRespinDetectorCommand(featureContext.PreviousResponse).GetCommandResult())
            {
                // Only the previous response was a respin, so the sequence is ending: the count is
                // 0 and the held reels must not stop again.
                respinDto = CreateDtoIfPreviousRespin(featureContext);
            }

            return respinDto;
        }

        /// <summary>
        /// The model object doubles as the view DTO. A model of any other type would fail this
        /// cast, while a null model passes through as null.
        /// </summary>
        public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto)
        {
            return (RespinFeatureModelDto) featureModelDto;
        }

        /// <summary>
        /// This is the override point for subclasses that need a derived DTO. All three case
        /// builders route through it.
        /// </summary>
        protected virtual RespinFeatureModelDto CreateRespinFeatureModelDto(int respinCount, int[] stickedReels, int[] nonStartReels, int[] nonStopReels)
        {
            return new RespinFeatureModelDto(
                respinCount,
                stickedReels,
                nonStartReels,
                nonStopReels);
        }

        /// <summary>
        /// The reels held on the previous respin stay visible but are marked as non-stopping. No
        /// reel is kept from starting.
        /// </summary>
        private RespinFeatureModelDto CreateDtoIfPreviousRespin(IResponseFeatureContext featureContext)
        {
            var stickedPreviousReels = _respinStickedReelsCommandFactory.GetStickedReels(featureContext.PreviousResponse);

            var respinCount = 0;
            var nonStartReels = Utils.Empty;
            var stickedReels = stickedPreviousReels;
            var nonStopReels = stickedPreviousReels;

            return CreateRespinFeatureModelDto(respinCount, stickedReels, nonStartReels, nonStopReels);
        }

        /// <summary>
        /// The freshly stuck reels skip the start of the spin. The non-stop list is empty because
        /// none of these reels was held while spinning.
        /// </summary>
        private RespinFeatureModelDto CreateDtoIfCurrentRespin(IResponseFeatureContext featureContext)
        {
            var respinCount = _respinCountCommandFactory.GetRespinCountCommand(featureContext.CurrentResponse).GetCommandResult();
            var stickedReels = _respinStickedReelsCommandFactory.GetStickedReels(featureContext.CurrentResponse);

            var nonStartReels = stickedReels;
            var nonStopReels = Utils.Empty;

            return CreateRespinFeatureModelDto(respinCount, stickedReels, nonStartReels, nonStopReels);
        }

        /// <summary>
        /// The count comes from the current response only. The reel lists mix current and previous
        /// holds.
        /// </summary>
        private RespinFeatureModelDto CreateDtoIfCurrentAndPreviousRespin(IResponseFeatureContext featureContext)
        {
            var respinCount = _respinCountCommandFactory.GetRespinCountCommand(featureContext.CurrentResponse).GetCommandResult();

            var currentStickedReels = _respinStickedReelsCommandFactory.GetStickedReels(featureContext.CurrentResponse);
            var previousStickedReels = _respinStickedReelsCommandFactory.GetStickedReels(featureContext.PreviousResponse);

            // The two arrays are concatenated, not merged, so a reel held in both responses can
            // appear twice. For example, [1, 3] and [3] give [1, 3, 3].
            var allStickedReels = currentStickedReels.ArrayConcat(previousStickedReels);

            var stickedReels = allStickedReels;
            var nonStartReels = allStickedReels;
            // Only the reels that were already held before this spin are kept from stopping. Reels
            // stuck now still take part in the stop.
            var nonStopReels = previousStickedReels;

            return CreateRespinFeatureModelDto(respinCount, stickedReels, nonStartReels, nonStopReels);
        }
    }
}
