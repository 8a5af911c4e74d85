/*
 * Requests the current user's level and next-level reward from the level-up server. Each method
 * builds request fields that hold only the session id, formats the user id into a path template to
 * form the RPC address, and sends a form-urlencoded request through the conveyor. Callers compare
 * the static Empty instances by reference to detect a failed fetch.
 */
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;

using Core.Http;

using SYDENOR.Common.Dal.Communicators;
using SYDENOR.Common.Dal.Model.UniformRequest;

using BRITEVEX.Shared.Common.Model;

using System;
using System.Threading.Tasks;

namespace BRITEVEX.Shared.API.UserInfo.Level
{
    public class UserLevelInfoDto
    {
        /// <summary>
        /// A sentinel that is compared by reference, not by value. Its fields are all zero, but a
        /// real reply with zero values is a different object and so is not treated as Empty.
        /// </summary>
        public static readonly UserLevelInfoDto Empty = new UserLevelInfoDto();
        
        public int userLevel;
        public double userExperience;
        public double currentLevelExperience;
        public double nextLevelExperience;
    }

    public class UserLevelRewardsDto
    {
        public static readonly UserLevelRewardsDto Empty = new UserLevelRewardsDto();
        
        public long nextLevelReward;
        public double nextLevelRewardMultiplier;
    }

    public class LevelServiceApi
    {
        /// <summary>
        /// With user id 42, this template gives "users/42/level" and the rewards template gives
        /// "users/42/level/reward".
        /// </summary>
        public const string GetUserLevelQueryString = "users/{0}/level";
        public const string GetUserLevelRewardsQueryString = "users/{0}/level/reward";

        private readonly GameSession _gameSession;
        private readonly IRequestConveyor _requestConveyor;

        public LevelServiceApi(GameSession gameSession, IRequestConveyor requestConveyor)
        {
            _gameSession = gameSession;
            _requestConveyor = requestConveyor;
        }

        public async Task<UserLevelInfoDto> GetUserLevelInfo()
        {
            Func<object> requestBuilder = () => new UniformRequest()
                .WithSessionIdCamelCase(_gameSession.Session.SessionId)
                .Fields;

            // The address is built on every call because its path contains the user id read from
            // the session at that moment. AchievementsApi and UserScoreServiceApi use fixed static
            // addresses instead.
            var request = new RpcAddress(
                ServerCommunicator.LevelUp, 
                string.Format(GetUserLevelQueryString, _gameSession.Session.UserId), 
                RequestPlacement.Uri);

            return await _requestConveyor.MakeRequest<UserLevelInfoDto>(request, requestBuilder, new RequestExecutionParams(true), null, "application/x-www-form-urlencoded").ConfigureAwait(false);
        }

        public async Task<UserLevelRewardsDto> GetUserLevelRewards()
        {
            Func<object> requestBuilder = () => new UniformRequest()
                .WithSessionIdCamelCase(_gameSession.Session.SessionId)
                .Fields;

            var request = new RpcAddress(
                ServerCommunicator.LevelUp, 
                string.Format(GetUserLevelRewardsQueryString, _gameSession.Session.UserId), 
                RequestPlacement.Uri);

            return await _requestConveyor.MakeRequest<UserLevelRewardsDto>(request, requestBuilder, new RequestExecutionParams(true), null, "application/x-www-form-urlencoded").ConfigureAwait(false);
        }
    }
}
