/*
 * Plays a winner state on the popup_mc object, chosen from a round result. A null or empty winner
 * list plays nothing. WinAll plays win_6, several winners play win_5, and a single winner plays
 * win_ plus that id. WinAll is only checked when the list has entries.
 */
namespace MiniGames.Rounds
{
    using System.Threading.Tasks;

    using Evtero.Scene;

    using NewMinigameEngine.Core;
    using NewMinigameEngine.Helpers;

    using RoundDto = BRITEVEX.Machines.MiniGames.MiniGame327.RoundDto;

    internal class WinnerPopup : SceneBase
    {
        protected override string ScenePath => "bonus/show_win/scene.object";

        private SceneObject _popup;

        protected override void OnInitialize()
        {
            // Cached once at initialization; Show uses it on every call.
            this._popup = this.Scene.ById<SceneObject>("popup_mc");
        }

        public async Task Show(RoundDto dto)
        {
            if (dto.WinnerIds != null && dto.WinnerIds.Length != 0)
            {
                if (dto.WinAll)
                {
                    await this._popup.ToStateAsync(string.Format("win_{0}", 6));
                }
                else if (dto.WinnerIds.Length > 1)
                {
                    await this._popup.ToStateAsync(string.Format("win_{0}", 5));
                }
                else
                {
                    // The lone id becomes the state suffix; for example, id 3 gives "win_3".
                    await this._popup.ToStateAsync(string.Format("win_{0}", dto.WinnerIds[0]));
                }
            }
        }
    }
}
