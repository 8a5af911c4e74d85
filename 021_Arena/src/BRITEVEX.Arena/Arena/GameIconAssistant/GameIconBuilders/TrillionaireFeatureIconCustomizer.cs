/*
 * Tags game icons whose ids appear in featureMachineIds with the Trillionaire subtype, then sets
 * their linked-jackpot and linked-chain flags. With horizontal navigation, each icon's chain
 * depends on the icon the helper returns next to it. Any other navigation walks the helper's pages
 * and chains linked jackpots by their position. An icon is refreshed only when a compared flag
 * changes.
 */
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
    /// <summary>
    /// This class never reads it; tagging and matching use their own literal, so changing
    /// FeatureName does not change either.
    /// </summary>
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
      // Icons are tagged even when the list holds fewer icons than feature ids; for example, 3
      // icons with 5 ids return here with no flags updated.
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
        int page = keyValuePair.Key;
        List<GameIconViewModel> icons = keyValuePair.Value;
        for (int index = 0; index < icons.Count; ++index)
        {
          bool chainChanged = false;
          GameIconViewModel gameIconViewModel = icons[index];
          bool isLinkedJackpot = TrillionaireFeatureIconCustomizer.IsLinkedJackpot(gameIconViewModel);
          // & binds tighter than &&, so all three tests must pass: not last in its row, not the
          // last jackpot of the page list, and the default room. An icon that passes takes
          // IsLinkedChain from its own linked-jackpot state; any other icon loses its chain.
          if (!linkedJackpotHelper.IsLastJackpotInRow(index, page) && !linkedJackpotHelper.IsLastJackpot(index, icons.Count) & isDefaultRoom)
          {
            chainChanged = gameIconViewModel.IsLinkedChain != isLinkedJackpot;
            gameIconViewModel.IsLinkedChain = isLinkedJackpot;
          }
          else if (gameIconViewModel.IsLinkedChain)
          {
            chainChanged = true;
            gameIconViewModel.IsLinkedChain = false;
          }
          // Refresh runs only if either flag changed; an icon already chained and flagged as
          // linked is left alone.
          bool refreshNeeded = chainChanged || gameIconViewModel.IsLinkedJackpot != isLinkedJackpot;
          gameIconViewModel.IsLinkedJackpot = isLinkedJackpot;
          if (refreshNeeded)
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
        bool refreshNeeded = gameIconViewModel.IsLinkedJackpot != isLinkedJackpot;
        gameIconViewModel.IsLinkedJackpot = isLinkedJackpot;
        GameIconViewModel pairPoint = linkedJackpotHelper.GetIconNextToRightLinkedJackPotIcon(gameIconViewModel.GameModel.GameId);
        // The icon is chained only in the default room, and only when the helper returns a
        // neighbour that is itself a linked Trillionaire jackpot. Here only a change in
        // IsLinkedJackpot, not in IsLinkedChain, triggers Refresh.
        gameIconViewModel.IsLinkedChain = isDefaultRoom && pairPoint != null && TrillionaireFeatureIconCustomizer.IsLinkedJackpot(pairPoint);
        if (refreshNeeded)
          gameIconViewModel.GameModel.Refresh();
      }
    }

    /// <summary>
    /// The subtype test matches the tag set in UpdateGameIconSettings, so for tagged icons it
    /// reduces to a jackpot game of kind Linked.
    /// </summary>
    private static bool IsLinkedJackpot(GameIconViewModel gameIcon) => gameIcon.GameModel.IsJackpot && gameIcon.GameModel.JackpotKind == JackpotKind.Linked && gameIcon.JackpotSubtype == "TrillionaireFactory";
  }
}
