using System.Threading.Tasks;
using Autofac;
using BRITEVEX.Arena.Load.Extenders;
using BRITEVEX.Arena.Load;
using BRITEVEX.Tutorial.Api.Command;
using SM.Segmentation.API;
using SYDENOR.Common.Utils.TaskResultNode;
using Xunit;

namespace Renvatra.Tests.Arena
{
    public class ArenaLoadExtenderTests
    {
        private sealed class CountingUpdateTutorials : IUpdateTutorialsDataCommand
        {
            public int Runs;
            public Task Execute() { Runs++; return Task.CompletedTask; }
        }

        [Fact]
        public async Task TutorialExtender_UpdatesTutorialsOnlyWhenTheLoadedSegmentationHasThem()
        {
            var command = new CountingUpdateTutorials();
            var builder = new ContainerBuilder();
            builder.RegisterInstance(command).As<IUpdateTutorialsDataCommand>();
            builder.RegisterType<TutorialExtender>();
            using var container = builder.Build();

            var withTutorials = new TaskResultNodeManager(container, null);
            withTutorials.SetResult(RepositoryNames.SegmentationProfile, new SegmentationProfile(new[] { "Tutorials" }));
            var node = withTutorials.Add<TutorialExtender>();
            await node.Process();

            var without = new TaskResultNodeManager(container, null);
            without.SetResult(RepositoryNames.SegmentationProfile, new SegmentationProfile(new[] { "Clans" }));
            await without.Add<TutorialExtender>().Process();

            Assert.Equal(1, command.Runs);
            Assert.True(node.IsProcessFinished);
            Assert.Null(withTutorials.Exception);
        }
    }
}
