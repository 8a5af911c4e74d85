using RemoteResources;
using Xunit;

namespace Renvatra.Tests.Infrastructure
{
    // The state GamesRepository reads per game: a finished bundle counts as fully downloaded, one never reported as not started.
    public class ProgressReporterStateTests
    {
        [Fact]
        public void A_done_bundle_reads_as_completed_with_its_full_value_and_an_unknown_one_as_undefined_at_zero()
        {
            var reporter = new ProgressReporter<int>();
            reporter.SetState(7, ProgressState.Done);

            Assert.Equal(ProgressState.Completed, reporter.GetState(7).ProgressState);
            Assert.Equal(1f, reporter.GetState(7).Value);
            Assert.Equal(ProgressState.Undefined, reporter.GetState(8).ProgressState);
            Assert.Equal(0f, reporter.GetState(8).Value);
        }
    }
}
