/*
 * Maps a time bonuses response into a TimeBonusesInfoModel. An error response is logged and mapped
 * straight to TimeBonusesInfoModel.WithError. Otherwise the injected validator checks each of the
 * three parts on its own. A part that fails is logged and replaced by its Empty model, and the
 * valid parts are kept.
 */
using SYDENOR.Common.Logging;
using BRITEVEX.Bonuses.API.Models.TimeBonuses;
using XLog;

namespace BRITEVEX.Shared.UserBonuses.TimeBonuses.Model
{
    public class TimeBonusesModelBuilder : ITimeBonusesModelBuilder
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(TimeBonusesModelBuilder));

        private readonly ITimeBonusesDtoValidator _dtoValidator;

        public TimeBonusesModelBuilder(ITimeBonusesDtoValidator dtoValidator)
        {
            _dtoValidator = dtoValidator;
        }

        public TimeBonusesInfoModel BuildTimeBonusesInfoModel(TimeBonusesInfoResponse dto)
        {
            // This is checked first, so no part of an error response reaches the validator.
            if (dto == TimeBonusesInfoResponse.WithError)
            {
                Log.Error(LogCategory.Api | LogCategory.Feature,
                    "TimeBonusesModelBuilder: GetTimeBonusesInfo request returned an error");
                return TimeBonusesInfoModel.WithError;
            }

            // Example: valid current and special parts with an invalid lotto part give the real
            // current and special models, LottoBonusInfoModel.Empty and one error log entry.
            var currentBonus = BuildCurrentBonusInfoModel(dto.currentBonus);
            var specialBonus = BuildSpecialBonusInfoModel(dto.specialBonusInfo);
            var lottoBonus = BuildLottoBonusInfoModel(dto.lottoBonusInfo);

            return new TimeBonusesInfoModel(currentBonus, specialBonus, lottoBonus);
        }

        private CurrentBonusInfoModel BuildCurrentBonusInfoModel(CurrentBonusInfoDto dto)
        {
            if (!_dtoValidator.IsValid(dto))
            {
                Log.Error($"TimeBonusesModelBuilder: CurrentBonusInfoDto data isn't correct");
                return CurrentBonusInfoModel.Empty;
            }

            return new CurrentBonusInfoModel(dto);
        }

        private SpecialBonusInfoModel BuildSpecialBonusInfoModel(SpecialBonusInfoDto dto)
        {
            if (!_dtoValidator.IsValid(dto))
            {
                Log.Error($"TimeBonusesModelBuilder: SpecialBonusInfoDto data isn't correct");
                return SpecialBonusInfoModel.Empty;
            }

            return new SpecialBonusInfoModel(dto);
        }

        private LottoBonusInfoModel BuildLottoBonusInfoModel(LottoBonusInfoDto dto)
        {
            if (!_dtoValidator.IsValid(dto))
            {
                Log.Error($"TimeBonusesModelBuilder: LottoBonusInfoDto data isn't correct");
                return LottoBonusInfoModel.Empty;
            }

            return new LottoBonusInfoModel(dto);
        }
    }
}
