/*
 * Sends the choose-promo poll requests through a shared request conveyor: fetch one poll, fetch
 * the assigned polls, and post the user's choices. Each method builds an RpcAddress on the
 * ChoosePromo communicator with the RestPolls placement. It then asks ChoosePromoDtoFactory for a
 * body builder bound to the current game session and returns the conveyor's typed task.
 */
using System.Threading.Tasks;
using ApiCommunication.API.Infra.Communicators;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;
using Core;
using Core.Http;
using SYDENOR.Common.Dal.Communicators;
using BRITEVEX.ChoosePromo.API.Dto;
using BRITEVEX.Contracts.Session;

namespace BRITEVEX.ChoosePromo.API.Api
{
    public class ChoosePromoApi : IChoosePromoApi
    {
        private static readonly ServerCommunicator ServerCommunicator = ServerCommunicator.ChoosePromo;

        private readonly IRequestConveyor _requestConveyor;

        private readonly IGameSession _gameSession;

        public ChoosePromoApi(
            IGameSession gameSession,
            IRequestConveyor requestConveyor)
        {
            _gameSession = gameSession;
            _requestConveyor = requestConveyor;
        }

        /// <summary>
        /// This is the only call that passes true to RequestExecutionParams; the other two pass
        /// false.
        /// </summary>
        public Task<PollConfigDto> GetPoll(string pollId)
        {
            var address = new RpcAddress(ServerCommunicator, $"poll/{pollId}", RequestPlacement.RestPolls);
            var request = ChoosePromoDtoFactory.GetGetPollRequestConfig(_gameSession);
            return _requestConveyor.MakeRequest<PollConfigDto>(address, request, new RequestExecutionParams(true));
        }

        /// <summary>
        /// The choices go to poll/{pollId}/choice with an explicit HTTP POST, while the other two
        /// addresses use the RpcAddress default method.
        /// </summary>
        public Task<PollPostResponseDto> PostPoll(
            string pollId, ChoosePromoSourceTrigger sourceTrigger, long sourceId,
            ChoosePromoSourceType sourceType, string[] choices)
        {
            var address = new RpcAddress(ServerCommunicator, $"poll/{pollId}/choice", RequestPlacement.RestPolls, HttpMethod.Post);
            var request = ChoosePromoDtoFactory.GetPostPollsRequestConfig(_gameSession, sourceTrigger, sourceId, sourceType, choices);

            return _requestConveyor.MakeRequest<PollPostResponseDto>(address, request, new RequestExecutionParams(false));
        }

        /// <summary>
        /// Reuses the get-poll body builder, so this request carries only the user and session IDs.
        /// </summary>
        public Task<PollConfigDto[]> GetAssigned()
        {
            var address = new RpcAddress(ServerCommunicator, "poll/assigned", RequestPlacement.RestPolls);
            var request = ChoosePromoDtoFactory.GetGetPollRequestConfig(_gameSession);
            return _requestConveyor.MakeRequest<PollConfigDto[]>(address, request, new RequestExecutionParams(false));
        }
    }
}
