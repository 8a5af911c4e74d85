using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Arena.Arena.LinkedJackpot.Helpers;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Jackpot.API.Model;

namespace BRITEVEX.Arena.Arena.GameIconAssistant.GameIconBuilders
{
  public class TrillionaireFeatureIconCustomizer : IGameIconCustomizer
  {
    public string FeatureName { get; set; } = "TrillionaireFactory";

    public void UpdateGameIconSettings(
      int[] featureMachineIds,
      List<GameIconViewModel> gameModelList,
      ILinkedJackpotHelper linkedJackpotHelper,
      ArenaRoom arenaRoom,
      ArenaNavigationType arenaNavigationType)
    {
      List<GameIconViewModel> list = gameModelList.Where(x => ((IEnumerable<int>) featureMachineIds).Contains(x.GameModel.GameId)).ToList();
      list.ForEach((Action<GameIconViewModel>) (x => x.JackpotSubtype = "TrillionaireFactory"));
      if (gameModelList.Count < featureMachineIds.Length)
        return;
      bool isDefaultRoom = arenaRoom == ArenaRoom.Default;
      if (arenaNavigationType == ArenaNavigationType.Horizontally)
        TrillionaireFeatureIconCustomizer.UpdateOneRoomTrillionaireLinkedJackpotIcons(list, linkedJackpotHelper, isDefaultRoom);
      else
        this.UpdateTrillionaireLinkedJackpot(list, isDefaultRoom, linkedJackpotHelper);
    }

    private void UpdateTrillionaireLinkedJackpot(
      List<GameIconViewModel> linkedTrillionaireGames,
      bool isDefaultRoom,
      ILinkedJackpotHelper linkedJackpotHelper)
    {
      foreach (KeyValuePair<int, List<GameIconViewModel>> keyValuePair in linkedJackpotHelper.GetPagesWithLinkedJackpot(linkedTrillionaireGames))
      {
        int index1 = keyValuePair.Key;
        List<GameIconViewModel> list = keyValuePair.Value;
        for (int index2 = 0; index2 < list.Count; ++index2)
        {
          bool flag = false;
          GameIconViewModel gameIconViewModel = list[index2];
          bool isLinkedJackpot = TrillionaireFeatureIconCustomizer.IsLinkedJackpot(gameIconViewModel);
          if (!linkedJackpotHelper.IsLastJackpotInRow(index2, index1) && !linkedJackpotHelper.IsLastJackpot(index2, list.Count) & isDefaultRoom)
          {
            flag = gameIconViewModel.IsLinkedChain != isLinkedJackpot;
            gameIconViewModel.IsLinkedChain = isLinkedJackpot;
          }
          else if (gameIconViewModel.IsLinkedChain)
          {
            flag = true;
            gameIconViewModel.IsLinkedChain = false;
          }
          int num = flag ? 1 : (gameIconViewModel.IsLinkedJackpot != isLinkedJackpot ? 1 : 0);
          gameIconViewModel.IsLinkedJackpot = isLinkedJackpot;
          if (num != 0)
            gameIconViewModel.GameModel.Refresh();
        }
      }
    }

    private static void UpdateOneRoomTrillionaireLinkedJackpotIcons(
      List<GameIconViewModel> linkedJackpotTrillionaireGames,
      ILinkedJackpotHelper linkedJackpotHelper,
      bool isDefaultRoom)
    {
      foreach (GameIconViewModel gameIconViewModel in linkedJackpotTrillionaireGames)
      {
        bool isLinkedJackpot = TrillionaireFeatureIconCustomizer.IsLinkedJackpot(gameIconViewModel);
        int num = gameIconViewModel.IsLinkedJackpot != isLinkedJackpot ? 1 : 0;
        gameIconViewModel.IsLinkedJackpot = isLinkedJackpot;
        GameIconViewModel pairPoint = linkedJackpotHelper.GetIconNextToRightLinkedJackPotIcon(gameIconViewModel.GameModel.GameId);
        gameIconViewModel.IsLinkedChain = isDefaultRoom && pairPoint != null && TrillionaireFeatureIconCustomizer.IsLinkedJackpot(pairPoint);
        if (num != 0)
          gameIconViewModel.GameModel.Refresh();
      }
    }

    private static bool IsLinkedJackpot(GameIconViewModel gameIcon) => gameIcon.GameModel.IsJackpot && gameIcon.GameModel.JackpotKind == JackpotKind.Linked && gameIcon.JackpotSubtype == "TrillionaireFactory";
  }
}
