/*
 * Runs GetFilteredInAppsCommand against a fake in-app API that answers only the filters it has
 * been given, with a real messages repository and an unstarted lobby controller that carries a
 * view context. The filter string is used unchanged as the lookup key, so "17,18" has to match
 * exactly; any other filter gets null from the fake. The test checks the command's returned models
 * and the repository's contents together.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BRITEVEX.InApp.API.Common;
using BRITEVEX.InApp.API.Interfaces;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.Shared.InApp.Commands;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.Controllers.Infra;
using Xunit;

namespace Renvatra.Tests.Shared
{
    // The in-apps a filter names are asked of the server and put into the messages repository, set to show in the
    // asking controller's view context.
    // In the Android device collection: a platform's disposal there turns the marshaller off, which would drop the update.
    [Collection("Android device")]
    public class GetFilteredInAppsCommandTests
    {
        /// <summary>
        /// xUnit runs the tests of one collection one at a time. This constructor runs before each
        /// test and switches the marshaller back on in case an earlier test there left it off.
        /// </summary>
        public GetFilteredInAppsCommandTests() { global::Evtero.ContextMarshaller.Disabled = false; }

        /// <summary>
        /// Only GetFilteredInAppsTask returns data: it looks up the whole id string and answers
        /// null when it is absent. The other members return empty results or complete at once.
        /// </summary>
        private sealed class InAppServer : IInAppApiService
        {
            public readonly Dictionary<string, UserMessageModel[]> ByFilter = new Dictionary<string, UserMessageModel[]>();
            public bool IsInMaintenance => false;
            public Task<UserMessageModel[]> GetFilteredInAppsTask(string inAppsIds) => Task.FromResult(ByFilter.TryGetValue(inAppsIds, out var m) ? m : null);
            public Task<UserMessageModel[]> GetInAppsTask() => Task.FromResult(new UserMessageModel[0]);
            public Task<UserMessageModel[]> GetInAppsTask(InAppEventType inAppEventType, string eventValue) => Task.FromResult(new UserMessageModel[0]);
            public Task UpdateViewedInApp(long id) => Task.CompletedTask;
            public Task<Dictionary<string, string>> PrepareInAppAssets(UserMessageModel[] models) => Task.FromResult(new Dictionary<string, string>());
            public Task SendUserActionRequest(long inAppId, long ctaId, MessageAction actionId) => Task.CompletedTask;
        }

        private sealed class Lobby : ControllerBase
        {
            protected override void OnInitialize() { }
            protected override void OnStart() { }
            protected override void OnStop() { }
            protected override void OnDispose() { }
        }

        /// <summary>
        /// A minimal in-app model that has only an id and the InApp message type.
        /// </summary>
        private static UserMessageModel InApp(long id) => new UserMessageModel { Id = id, Data = new UserMessageData { Type = MessageType.InApp } };

        [Fact]
        public async Task The_filtered_in_apps_go_into_the_repository_in_the_asking_controllers_view_context()
        {
            var server = new InAppServer();
            server.ByFilter["17,18"] = new[] { InApp(17), InApp(18) };
            var repository = new UserMessagesRepository();
            // The lobby is given a view context built on a new container node and navigation
            // stack, and it is never started.
            var lobby = new ControllerBuilder<Lobby>(new Lobby())
                .WithContext(new SYDENOR.Common.UI.ViewContext.ViewContext(new ContainerNode(null), new SYDENOR.Common.NavigationStack()))
                .Build();

            var shown = await new GetFilteredInAppsCommand(server, null, repository).Execute(lobby, "17,18", true);

            // The repository keeps the server's order, 17 then 18.
            Assert.Equal(new long[] { 17, 18 }, System.Array.ConvertAll(repository.InApps, m => m.Id));
            // Each model the command returns is expected to carry the lobby's own ViewContext
            // instance.
            Assert.All(shown, m => Assert.Same(lobby.ViewContext, m.ViewContext));
        }
    }
}
