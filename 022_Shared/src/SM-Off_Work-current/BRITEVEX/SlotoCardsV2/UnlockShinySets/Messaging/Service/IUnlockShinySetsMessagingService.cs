/*
 * Declares subscribe and unsubscribe calls and an event carrying raw
 * Message<UnlockShinySetsMessageDto> values, the same type that IUnlockShinySetsMessageBuilder
 * takes as input.
 */
using System;
using Messaging;
using BRITEVEX.SlotoCardsV2.UnlockShinySets.Messaging.Dto;

namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Messaging.Service
{
	internal interface IUnlockShinySetsMessagingService
	{
		event Action<Message<UnlockShinySetsMessageDto>> ShinySetsUnlockReceived;
		void SubscribeOnMessages();
		void UnsubscribeFromMessages();
	}
}
