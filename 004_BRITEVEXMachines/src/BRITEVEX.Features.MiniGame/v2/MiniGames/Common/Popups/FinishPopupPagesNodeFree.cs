/*
 * A finish popup that drives the first ControlNode in its scene to a page state chosen from
 * _pageState. It logs whether win and lose states exist before it switches.
 */
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using NewMinigameEngine.Core;
using System;
using System.Linq;
using XLog;

namespace BRITEVEX.Machines.MiniGames.Common.Popups
{
    public class FinishPopupPagesNodeFree : FinishPopupBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(FinishPopupPagesNodeFree));

        /// <summary>
        /// Defaults come from CommonMiniGameConstants (win scene path, back button id, share
        /// checkbox id), and every argument goes to the base unchanged.
        /// </summary>
        public FinishPopupPagesNodeFree(string formula, string totalWin, string[] totalWinIdIds, string[] formulaTextIdIds, bool machinePopupSharingEnabled,
            WinType winType = WinType.None, string backButtonId = CommonMiniGameConstants.WinScene_BackToGameId, string shareCheckBoxId = CommonMiniGameConstants.WinScene_ShareId,
            string scenePath = CommonMiniGameConstants.WinScene_Path, Action<SceneBase> customInitAction = null, bool hasShare = true)
            : base(formula, totalWin, totalWinIdIds, formulaTextIdIds, machinePopupSharingEnabled, winType, backButtonId, shareCheckBoxId, scenePath, customInitAction, hasShare)
        {

        }

        protected override void InitPageState()
        {
            var controlNode = Scene.FindByType<ControlNode>().FirstOrDefault();

            if (controlNode == null)
            {
                // With no control node found, it logs and leaves the page unchanged.
                Log.Error("Scene is NULL");
                return;
            }
            else if (controlNode.StateMachine == null)
            {
                Log.Error("Scene.StateMachine is NULL");
            }
            else
            {
                // These lookups are only logged; they do not affect which state is chosen.
                var state = controlNode.StateMachine.FindStateById(CommonMiniGameConstants.WinScene_Pages_LoseState);
                var state1 = controlNode.StateMachine.FindStateById(CommonMiniGameConstants.WinScene_Pages_WinState);
                Log.Info($"Popap winState = {state1 != null}, loseState = {state != null}");
            }


            // Maps each WinType to its page state id; None and any other value leave the state as
            // it is.
            switch (_pageState)
            {                
                case WinType.SmallWin:
                    controlNode.ToState("small_win");
                    break;
                case WinType.BigWin:
                    controlNode.ToState(CommonMiniGameConstants.WinScene_Pages_BigWinState);
                    break;
                case WinType.Lose:
                    controlNode.ToState(CommonMiniGameConstants.WinScene_Pages_LoseState);
                    break;
                case WinType.Win:
                    controlNode.ToState(CommonMiniGameConstants.WinScene_Pages_WinState);
                    break;
                default:
                    break;
            }
        }
    }
}
