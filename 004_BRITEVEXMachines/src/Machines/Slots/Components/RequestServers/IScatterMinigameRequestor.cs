/*
 * Contract for sending the player's selected index in a scatter minigame and receiving the
 * server's win response.
 */
using System.Threading.Tasks;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.Infra
{
    public interface IScatterMinigameRequestor
    {
        Task<SpinMiniGameWinResponse> DoRequest(int selectedIndex);
    }
}
