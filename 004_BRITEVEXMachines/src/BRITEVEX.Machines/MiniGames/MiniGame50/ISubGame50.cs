/*
 * Contract for a MiniGame50 sub-game: it reports its round index, finish popup index, remaining
 * picks, win flag and restore message, turns a CommonResponse plus round message into a sequence
 * of engine messages, reacts to round-ready and round-loaded events, and decides whether a user
 * selection may be sent.
 */
using System.Collections.Generic;
using MinigameEngine.Infrastructure.Messaging;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames
{
    internal interface ISubGame50
    {
        int RoundIndex { get; }

        int FinishPopupIndex { get; }

        int AvailablePicks { get; }

        bool IsWin { get; }

        IRoundMessage RestoreMessage { get; }

        IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse bonusMessage, IRoundMessage roundMessage, bool isBonusGameClosed);

        void OnRoundReady(RoundReadyEventArgs e);

        bool CanSentUserSelection(SelectionEventArgs e);

        void OnRoundLoaded();
    }
}
