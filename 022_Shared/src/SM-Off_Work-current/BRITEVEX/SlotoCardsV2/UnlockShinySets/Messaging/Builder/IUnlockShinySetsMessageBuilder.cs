/*
 * Declares conversion of a received Message that wraps an UnlockShinySetsMessageDto into the
 * UnlockShinySetsMessage model.
 */
using Messaging;
using BRITEVEX.SlotoCardsV2.UnlockShinySets.Messaging.Dto;
using BRITEVEX.SlotoCardsV2.UnlockShinySets.Messaging.Model;

namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Messaging.Builder
{
	internal interface IUnlockShinySetsMessageBuilder
	{
		UnlockShinySetsMessage BuildMessage(Message<UnlockShinySetsMessageDto> message);
	}
}
