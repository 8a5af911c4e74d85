/*
 * Assembles one ReelsJackpotModelDto per spin. It holds the responses, config, bet manager and
 * jackpot ids, and takes its two factories and the calculator through setters. Build then asks the
 * info factory for one info per id and hands that list to the DTO factory. All three setters must
 * be called before Build, because Build reads the fields they set.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.ReelsJackpot.DtoBuilder
{
    using System.Collections.Generic;
    using Machines.Networking.Model;
    using Dto.ReelsJackpot;


    public class ReelsJackpotDtoBuilder
    {
        private readonly IStartGameConfig _startGameConfig;
        private readonly SpinResponseEx _currentResponse;
        private readonly SpinResponseEx _previousResponse;
        private readonly BetManager _betManager;
        /// <summary>
        /// The order of these ids fixes the order of the infos, so position i in the DTO refers to
        /// the id at position i here.
        /// </summary>
        private readonly int[] _reelsJackpotId;

        private IReelsJackpotModelDtoFactory _dtoFactory;
        private IReelsJackpotModelInfoFactory _infoFactory;
        private IReelsJackpotPrizePoolCalculator _prizePoolCalculator;

        public ReelsJackpotDtoBuilder(IStartGameConfig startGameConfig, SpinResponseEx currentResponse, SpinResponseEx previousResponse, BetManager betManager, int[] reelsJackpotId)
        {
            _startGameConfig = startGameConfig;
            _currentResponse = currentResponse;
            _previousResponse = previousResponse;
            _betManager = betManager;
            _reelsJackpotId = reelsJackpotId;
        }

        public void SetDtoFactory(IReelsJackpotModelDtoFactory dtoFactory)
        {
            _dtoFactory = dtoFactory;
        }

        public void SetInfoFactory(IReelsJackpotModelInfoFactory infoFactory)
        {
            _infoFactory = infoFactory;
        }

        public void SetPrizePoolCalculator(IReelsJackpotPrizePoolCalculator prizePoolCalculator)
        {
            _prizePoolCalculator = prizePoolCalculator;
        }

        public ReelsJackpotModelDto Build()
        {
            var jackpotInfos = new List<ReelsJackpotModelInfo>(_reelsJackpotId.Length);
            // An empty id array yields an empty list, which is still passed on to the DTO factory.
            for (var i = 0; i < _reelsJackpotId.Length; i++)
            {
                jackpotInfos.Add(_infoFactory.CreateJackpotModelInfo(_reelsJackpotId[i], _startGameConfig, _currentResponse, _previousResponse, _betManager, _prizePoolCalculator));
            }


            return _dtoFactory.CreateReelsJackpotModelDto(jackpotInfos, _startGameConfig, _betManager, _currentResponse, _previousResponse, _prizePoolCalculator);
        }
    }
}
