/*
 * Base scene type for popups whose callers await WaitForResult.
 */
using System.Threading.Tasks;
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame328.Rounds
{
    internal abstract class BasePopup : SceneBase
    {
        public abstract Task WaitForResult();
    }
}
