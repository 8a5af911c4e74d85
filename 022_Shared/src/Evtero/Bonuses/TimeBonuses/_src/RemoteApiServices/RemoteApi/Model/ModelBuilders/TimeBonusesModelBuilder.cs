/*
 * Assembles the combined time bonus info model from an info response by building its current,
 * special and lotto bonus parts in turn. Each private helper throws IncorrectDataException when
 * its section is null. BuildInfoModel catches that exception, logs its message and returns
 * TimeBonusesInfoModel.Empty, so the result is either complete or empty. Exceptions of other types
 * are not caught here.
 */
using System;
using SYDENOR.Common.Exceptions;
using SYDENOR.Common.Logging;
using BRITEVEX.TimeBonuses.API.Model.GetInfo;
using BRITEVEX.TimeBonuses.API.Model.LottoBonus.Info;
using BRITEVEX.TimeBonuses.API.Model.SpecialBonus.Info;
using BRITEVEX.TimeBonuses.RemoteApi.Contracts;
using BRITEVEX.TimeBonuses.RemoteApi.Dto.GetInfo;
using BRITEVEX.TimeBonuses.RemoteApi.Dto.LottoBonus.Info;
using BRITEVEX.TimeBonuses.RemoteApi.Dto.SpecialBonus.Info;
using XLog;

namespace BRITEVEX.TimeBonuses.RemoteApi.ModelBuilders
{
    public class TimeBonusesModelBuilder : ITimeBonusesModelBuilder
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(TimeBonusesModelBuilder));

        public TimeBonusesInfoModel BuildInfoModel(TimeBonusesInfoResponseDto dto)
        {
            if (dto == null)
            {
                Log.Error(LogCategory.Api | LogCategory.Feature,"TimeBonusesModelBuilder: TimeBonusesInfoResponse is null");
                return TimeBonusesInfoModel.Empty;
            }

            // The sections are built in order, and the first null section skips the rest, so one
            // missing section empties the whole model.
            try
            {
                var currentBonus = BuildCurrentBonusInfoModel(dto.currentBonus);
                var specialBonus = BuildSpecialBonusInfoModel(dto.specialBonusInfo);
                var lottoBonus = BuildLottoBonusInfoModel(dto.lottoBonusInfo);
                return new TimeBonusesInfoModel(currentBonus, specialBonus, lottoBonus);
            }
            catch (IncorrectDataException exception)
            {
                Log.Error(LogCategory.Api | LogCategory.Feature,exception.Message);
                return TimeBonusesInfoModel.Empty;
            }
        }

        private CurrentBonusInfoModel BuildCurrentBonusInfoModel(CurrentBonusInfoDto dto)
        {
            if(dto == null)
            {
                throw new IncorrectDataException("TimeBonusesModelBuilder: CurrentBonusInfoDto is null");
            }
            return new CurrentBonusInfoModel(dto.bonusTypeId, dto.extra, dto.ready);
        }

        private SpecialBonusInfoModel BuildSpecialBonusInfoModel(SpecialBonusInfoDto dto)
        {
            if(dto == null)
            {
                throw new IncorrectDataException("TimeBonusesModelBuilder: SpecialBonusInfoDto null");
            }
            // The relative delay becomes an absolute UTC time at the moment of building. For
            // example, timeToNextBonusInSec of 90 gives the build time plus 90 seconds, so any lag
            // between receiving and building the response moves the result later.
            return new SpecialBonusInfoModel(dto.collectedCount,DateTime.UtcNow.AddSeconds(dto.timeToNextBonusInSec));
        }
        
        private LottoBonusInfoModel BuildLottoBonusInfoModel(LottoBonusInfoDto dto)
        {
            if (dto == null)
            {
                throw new IncorrectDataException("TimeBonusesModelBuilder: LottoBonusInfoDto null");
            }
            // The day counts pass through unchanged. Unlike the special bonus, no absolute time is
            // derived from them.
            return new LottoBonusInfoModel(dto.numberOfConsecutiveDays,dto.requiredNumberOfDays,dto.timeToNextBonusInDays);
        }
    }
}
