/*
 * Builds club data with no passes and 40 points against a threshold of 100, then checks that the
 * builder accepts it and that the resulting repository reports 40 points and the user outside the
 * club.
 */
using BRITEVEX.Shared.SlotoClub;
using BRITEVEX.Shared.SlotoClub.Model;
using BRITEVEX.Shared.SlotoClub.Model.Dto;
using Xunit;

namespace Renvatra.Tests.Shared
{
    public class SlotoClubModelTests
    {
        [Fact]
        public void Club_data_without_pass_events_passes_the_check_and_builds_the_repository()
        {
            var dto = new SlotoClubDataDto { clubPoints = 40, passes = new SlotoClubPasses[0] };
            // commonConfigs is written into without being created here, so the DTO is relied on to
            // create it.
            dto.commonConfigs.threshold = 100;
            dto.commonConfigs.maxPasses = 3;
            dto.commonConfigs.benefits = new SlotoClubBenefits();
            var builder = new SlotoClubModelBuilder(new SlotoClubSettings(), new SlotoClubArenaBuilder(), null);

            Assert.True(builder.IsSlotoClubDtoCorrect(dto));
            var repository = builder.BuildSlotoClubModelRepository(dto);

            Assert.Equal(40, repository.ClubPointValue);
            // 40 points is below the threshold of 100, which the test expects to leave the user
            // outside the club.
            Assert.False(repository.InClub);
        }
    }
}
