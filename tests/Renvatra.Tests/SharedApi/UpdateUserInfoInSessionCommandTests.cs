/*
 * Runs UpdateUserInfoInSessionCommand over a LocalHttpServer that serves the level, level-reward
 * and coins endpoints for user 42. The session starts with a user named Ann who has balance 10,
 * level 2 and experience 3. After the command the level fields come from the level reply and the
 * experience from userExperience. The balance comes from the coins reply and goes into both the
 * session and the Balance object, the reward comes from the reward reply, and the name is kept.
 * Any other path answers error code -1.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using ApiCommunication.API;
using ApiCommunication.API.Infra;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Logger;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.API.UserInfo;
using BRITEVEX.Shared.API.UserInfo.Commands;
using BRITEVEX.Shared.API.UserInfo.Level;
using BRITEVEX.Shared.API.UserInfo.UserScore;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Server.Model;
using Core.Http;
using Renvatra.Tests.Infrastructure;
using SYDENOR.Common.Network;
using Xunit;
using Balance = BRITEVEX.Shared.UserScore.Model.Balance;

namespace Renvatra.Tests.SharedApi
{
    // The level and score services on 127.0.0.1 (the default server): level 5 and 1500 coins for user 42.
    public class UpdateUserInfoInSessionCommandTests : IDisposable
    {
        private readonly LocalHttpServer _server = new LocalHttpServer(new Dictionary<string, byte[]>());

        [Fact]
        public async Task Execute_TakesBalanceAndLevelIntoSessionAndKeepsTheOtherFields()
        {
            _server.Handler = request =>
            {
                // Routes by path; each known path answers with error code 0.
                switch (request.Url.AbsolutePath)
                {
                    case "/users/42/level":
                        return "{\"data\":{\"userLevel\":5,\"userExperience\":120,\"currentLevelExperience\":100,\"nextLevelExperience\":250},\"service\":{\"errorCode\":0}}";
                    case "/users/42/level/reward":
                        return "{\"data\":{\"nextLevelReward\":700,\"nextLevelRewardMultiplier\":2},\"service\":{\"errorCode\":0}}";
                    case "/coins":
                        // The coins reply's data is a bare number, 1500, not an object.
                        return "{\"data\":1500,\"service\":{\"errorCode\":0}}";
                    default:
                        return "{\"data\":null,\"service\":{\"errorCode\":-1}}";
                }
            };
            var httpService = new HttpService(() => new HttpClient(), HttpThrottler.NullThrottler);
            var manager = new ApiRequestManager(new JsonFormatter(), httpService, new UriResolver(_server.BaseUrl),
                new DefaultApiLogger(), new CacheControlHttpClientConfigurator());
            // The conveyor passes each request through the repeat step only.
            var conveyor = new RequestConveyor(manager) { Steps = new IRequestConveyorStep[] { new RepeatRequestConveyorStep() } };
            var session = new GameSession(ServerSession.CreateStandalone("42", "s1", ClientType.AndroidGoogle), LoginMode.Standalone, false);
            // Starting values that the command must overwrite (balance, level, experience) or keep
            // (first name).
            session.SetUser(new GetUserInfoResponse { first_name = "Ann", balance = 10, level = 2, experience = 3 });
            var balance = new Balance(null);
            // Both service APIs share the session and the conveyor; ExecutionStrategies is built
            // with null dependencies.
            var service = new UserInfoService(new LevelServiceApi(session, conveyor), new UserScoreServiceApi(session, conveyor),
                new ExecutionStrategies(null, null));

            await new UpdateUserInfoInSessionCommand(service, session, balance).Execute();

            Assert.Equal("Ann", session.UserInfo.first_name);
            Assert.Equal(5, session.UserInfo.level);
            Assert.Equal(250, session.UserInfo.next_level_experience);
            // 120 is userExperience, not the currentLevelExperience of 100 in the same reply.
            Assert.Equal(120, session.Experience);
            Assert.Equal(1500, session.Balance);
            // The Balance object passed to the command is updated as well as the session.
            Assert.Equal(1500, balance.RealBalance);
            Assert.Equal(700, session.UserRewards.nextLevelReward);
        }

        public void Dispose()
        {
            _server.Dispose();
        }
    }
}
