using System.Threading;
using Evtero;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Exceptions;
using Xunit;

namespace Renvatra.Tests.MiniGames
{
    // The new mini-game engine's scene lookups: a round that asks its scene for an object the scene lacks fails with
    // SceneObjectNotFoundException naming the id (not a null that breaks later); an object the scene holds is found.
    public class SceneObjectNotFoundTests
    {
        private sealed class OneSceneProvider : ISceneProvider
        {
            private readonly SceneObject _scene;
            public OneSceneProvider(SceneObject scene) { _scene = scene; }
            public SceneObject LoadAndBuildScene(string path) { return _scene; }
            public void Dispose() { }
        }

        // A round as the mini games write them: it takes its objects from the built scene by id in Init.
        private sealed class RoundScene : SceneBase
        {
            private readonly string _wantedId;
            public SceneObject Found { get; private set; }
            public RoundScene(string wantedId) { _wantedId = wantedId; }
            protected override string ScenePath { get { return "round"; } }
            protected override void Init() { Found = ById(Scene, _wantedId); }
        }

        private static SceneObject SceneWithChild(string childId)
        {
            var game = new Game(new TestPlatform());
            var scene = new SceneObject(game, null);
            scene.AddChild(new SceneObject(game, null) { Id = childId });
            return scene;
        }

        [Fact]
        public void LookingUpAnIdTheSceneLacksThrowsNamingTheId()
        {
            var round = new RoundScene("bonusWheel");

            var error = Assert.Throws<SceneObjectNotFoundException>(
                () => round.Build(new OneSceneProvider(SceneWithChild("coins")), CancellationToken.None));

            Assert.Contains("bonusWheel", error.Message);
        }

        [Fact]
        public void AnIdTheSceneHoldsIsFound()
        {
            var round = new RoundScene("coins");

            round.Build(new OneSceneProvider(SceneWithChild("coins")), CancellationToken.None);

            Assert.Equal("coins", round.Found.Id.ToString());
        }
    }
}
