/*
 * Pairs a message action with its action data string, as a DTO.
 */
using SYDENOR.Common.Dto;

namespace BRITEVEX.InApp.API.Model
{
	public class MultipleCtaActionData : IDto
	{
		public MessageAction Action;
		public string ActionData;
	}
}
