/*
 * Contract for a sub-game variant. It supplies the starting round message, turns server responses
 * into messages for a given round message, and sets the finish message. It also handles user
 * selection, round ready and round loaded events.
 */
using System;
using System.Collections.Generic;
using MinigameEngine.Infrastructure.Messaging;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames
{
    internal interface ISubGame256
    {
        INextRoundMessage StartMessage { get; }

        IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse response, IRoundMessage message);

        void SetFinishMessage(IRoundMessage message);

        void OnUserSelection(object sender, SelectionEventArgs e);

        void OnRoundReady(RoundReadyEventArgs e);

        void OnRoundLoaded(object sender, EventArgs e);
    }
}
