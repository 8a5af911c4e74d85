/*
 * Public face of a running mini-game. It loads and starts rounds, forwards messages, can stop, and
 * raises events for round readiness, loading, user selection and game end.
 */
using System;
using System.Collections.Generic;
using MinigameEngine.Infrastructure.Messaging;

namespace MinigameEngine.Infrastructure.Interface
{
    public interface IMiniGame : IDisposable
    {
        IRound CurrentRound { get; }

        int CurrentRoundIndex { get; }

        int LastRoundIndex { get; }

        void LoadRound(INextRoundMessage message);

        /// <summary>
        /// Optional messages default to null.
        /// </summary>
        void Start(INextRoundMessage initMessage, IEnumerable<IMessageCore> messages = null);

        void Stop();

        void ProceedMessage(IMessageCore message, bool forse = false);

        event EventHandler<IGameMessage> OnGameEnded;

        event EventHandler<RoundReadyEventArgs> OnRoundReady;

        event EventHandler OnRoundLoaded;

        event EventHandler<SelectionEventArgs> OnUserSelection;
    }
}
