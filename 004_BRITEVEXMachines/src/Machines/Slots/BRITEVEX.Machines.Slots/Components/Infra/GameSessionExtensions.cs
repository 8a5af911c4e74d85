/*
 * Adds one GameSession extension that decides from a spin response whether the player has just
 * levelled up.
 */
using BRITEVEX.Machines.Models.Logic;
using BRITEVEX.Machines.Models.Logic.Collections;
using BRITEVEX.Machines.Models.Rewards.Base;
using BRITEVEX.Machines.Models.User;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups.SlotGames.Specific.My_Mermaid;
using BRITEVEX.Machines.Specific.LoyaltyClub.Service.CashBonus;
using BRITEVEX.Shared.Services.Spins;

namespace BRITEVEX.Machines.Slots.Components.Infra
{
  static class GameSessionExtensions
  {
    public static bool IsLevelUp(this GameSession gameSession, SpinResponseEx response)
    {
      // True only when the response level is strictly above the stored level and level-up rewards
      // are present; for example, stored 4 and response 5 with null rewards gives false.
      return response.UserStatus.Level > gameSession.UserInfo.level && response.LevelUpRewards != null;
    }
  }
}
