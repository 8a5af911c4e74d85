/*
 * Drives TimeBonusesModelBuilder with a validator that accepts any non-null current or special
 * part and rejects every lotto part, so one response can hold both a valid and an invalid part.
 * The log manager is set up in the constructor before any builder runs.
 */
using BRITEVEX.Bonuses.API.Models.TimeBonuses;
using BRITEVEX.Shared.UserBonuses.TimeBonuses.Model;
using Xunit;
using XLog;
using CurrentDto = BRITEVEX.Bonuses.API.Models.TimeBonus.CurrentBonusInfoDto;

namespace Renvatra.Tests.Bonuses
{
    // The time bonuses' model built from the server's answer: a failed answer and a part that fails validation.
    public class TimeBonusesModelBuilderTests
    {
        private class LottoRejectingValidator : ITimeBonusesDtoValidator
        {
            public bool IsValid(CurrentDto dto) { return dto != null; }
            public bool IsValid(SpecialBonusInfoDto dto) { return dto != null; }
            public bool IsValid(LottoBonusInfoDto dto) { return false; }
        }

        public TimeBonusesModelBuilderTests()
        {
            // Initialised only when no configuration is set yet, so tests in one process share one
            // log setup.
            if (LogManager.Default.Config == null)
                LogManager.Init(new LogConfig(null));
        }

        [Fact]
        public void FailedAnswerGivesTheErrorModel()
        {
            var builder = new TimeBonusesModelBuilder(new LottoRejectingValidator());

            // The same instance, not an equal one: the shared error response maps to the shared
            // error model.
            Assert.Same(TimeBonusesInfoModel.WithError, builder.BuildTimeBonusesInfoModel(TimeBonusesInfoResponse.WithError));
        }

        [Fact]
        public void InvalidPartIsEmptyWhileTheOthersAreRead()
        {
            var response = new TimeBonusesInfoResponse
            {
                currentBonus = new CurrentDto { ready = true },
                specialBonusInfo = new SpecialBonusInfoDto { collectedCount = 3, timeToNextBonusInSec = 600 },
                lottoBonusInfo = new LottoBonusInfoDto { numberOfConsecutiveDays = 2 }
            };

            // The lotto part is rejected by the validator while the current and special parts
            // pass.
            var model = new TimeBonusesModelBuilder(new LottoRejectingValidator()).BuildTimeBonusesInfoModel(response);

            Assert.True(model.CurrentBonus.Ready);
            Assert.Equal(600, model.SpecialBonus.TimeToNextBonusInSec);
            // The rejected lotto part becomes the shared LottoBonusInfoModel.Empty instance, while
            // the other parts keep their values, such as 600 seconds to the next special bonus.
            Assert.Same(LottoBonusInfoModel.Empty, model.LottoBonus);
        }
    }
}
