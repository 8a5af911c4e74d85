/*
 * Declares Start and Stop and an event that carries an UnlockShinySetsMessage.
 */
using System;
using BRITEVEX.SlotoCardsV2.UnlockShinySets.Messaging.Model;

namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Messaging
{
    internal interface IUnlockShinySetMessagingObserver
    {
        event Action<UnlockShinySetsMessage> ShinySetsUnlockReceived;
        void Start();
        void Stop();
    }
}
