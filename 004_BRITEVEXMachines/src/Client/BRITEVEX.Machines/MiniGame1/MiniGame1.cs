/*
 * Turns server bonus responses into engine round messages for a pick game with one pick per round.
 * Each response yields a result message, then a round-finish message, then a next-round message
 * while the bonus stays open. Restore builds the same result and next-round messages ahead of
 * time. In the first round, any zero icon is rejected.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames
{
  public class MiniGame1 : MiniGameBase
  {
    private const int LastRoundIndex = 6;

    /// <summary>
    /// Sets one pick before the base fills in the rest of the start message.
    /// </summary>
    protected override void InitializeStartMessage(IRoundMessage initMessage, CommonResponse bonusMessage)
    {
      initMessage.Picks = 1;
      base.InitializeStartMessage(initMessage, bonusMessage);
    }

    protected override INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage)
    {
      // For bonusLevel 2, the queued messages are the round result and then next round 3, while
      // the returned message reopens round 2 without its start animation.
      var nextRoundMessage = GetNextRoundMessage(bonusMessage, bonusMessage.bonusLevel + 1);
      var resultRoundMessage = GetRoundResultMessage(bonusMessage);
      RestoreMessages.Add(resultRoundMessage);
      RestoreMessages.Add(nextRoundMessage);
      var res = GetNextRoundMessage(bonusMessage, bonusMessage.bonusLevel);
      res.PlayStartAnimation = false;
      return res;
    }

    protected override bool ValidateResponse(CommonResponse response, int localSelection, out string errorMessage)
    {
      // In round 1 every icon, not only the picked one, must be nonzero.
      if (response.bonusLevel == 1)
      {
        if (response.icons.Any(p => p == 0))
        {
          errorMessage = "Received lose value in first round";
          return false;
        }
      }
      return base.ValidateResponse(response, localSelection, out errorMessage);
    }

    protected override IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse response, int localSelection)
    {
      yield return GetRoundResultMessage(response);
      yield return GetFinishRoundMessage();
      // The iterator runs lazily, so GameState is read only when the caller enumerates past the
      // finish message.
      if (GameState != BonusState.Closed)
        yield return GetNextRoundMessage(response, MiniGameEngine.CurrentRoundIndex + 1);
    }

    private RoundMessage GetRoundResultMessage(CommonResponse response)
    {
      var res = new RoundMessage
      {
        SelectionArgs = GetSelectionArgs(response.userSelection),
      };
      // For icons [0,3,5] and userSelection 1, the picked state is win, and States are lose_dim,
      // win_dim, win_dim.
      res.SetValue("SelectedState", response.icons[response.userSelection] > 0 ? "win" : "lose");
      res.AllValues = response.icons.OfType<object>();
      var states = response.icons.Select(p => p > 0 ? "win_dim" : "lose_dim").ToList();
      res.States = states;
      res.TotalWin = (int)response.amount;
      return res;
    }

    private RoundMessage GetFinishRoundMessage()
    {
      var res = new RoundMessage {Result = MessageResult.RoundFinish};
      return res;
    }

    private INextRoundMessage GetNextRoundMessage(CommonResponse response, int roundIndex)
    {
      var roundMessage = new RoundMessage {Result = MessageResult.NextRound, TotalWin = (int) response.amount, Picks = 1};
      return new NextRoundMessage(roundIndex, roundMessage);
    }

    protected override IRoundMessage GetFinishMessage(CommonResponse response)
    {
      var finishMessage = base.GetFinishMessage(response);
      // A bonusFinishType of 0 or 1 gives lose, and 2 or above gives win.
      finishMessage.SetValue("State", response.bonusFinishType > 1 ? "win" : "lose");
      return finishMessage;
    }
  }
}
