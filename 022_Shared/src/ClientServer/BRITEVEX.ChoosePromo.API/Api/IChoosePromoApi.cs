/*
 * Poll calls for promo choice: fetch one poll config, post choices with source trigger, id and
 * type, and fetch assigned polls.
 */
using System.Threading.Tasks;
using BRITEVEX.ChoosePromo.API.Dto;

namespace BRITEVEX.ChoosePromo.API.Api
{
	public interface IChoosePromoApi
	{
		Task<PollConfigDto> GetPoll(string pollId);

		Task<PollPostResponseDto> PostPoll(string pollId, ChoosePromoSourceTrigger sourceTrigger, long sourceId, ChoosePromoSourceType sourceType, string[] choices);

		Task<PollConfigDto[]> GetAssigned();
	}
}
