using System.Collections.Generic;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames
{
    /// <summary>The sub-game MiniGame50 plays (Richie's single pick or Fonzie's levels), chosen by its start response.</summary>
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
