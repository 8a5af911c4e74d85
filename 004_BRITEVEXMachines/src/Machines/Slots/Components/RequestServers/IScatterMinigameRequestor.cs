using System.Threading.Tasks;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.Infra
{
    //Asks the server for the win of the scatter minigame item the player picked
    public interface IScatterMinigameRequestor
    {
        Task<SpinMiniGameWinResponse> DoRequest(int selectedIndex);
    }
}
