/*
 * Defers the five-in-row popup: the spin event only stores the response, and the popup check runs
 * later as an action inside an animation plan. Secret and scatter icon ids are adjusted before the
 * base popup uses its icon.
 */
using System.Threading.Tasks;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.UI.Popups;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;
using static ReelsEngine.BaseGame.ActionPlans;
using Line = ReelsEngine.BaseGame.ReelNetAPI.Line;

namespace BRITEVEX.Machines.Slots.Games.Game320
{
    internal class MagicTrixieFiveInRowPopupComponent : FiveInRowPopupComponent
    {
        private SpinResponseEx _currentResponse;

        public MagicTrixieFiveInRowPopupComponent(UIFactory uiFactory, IOverlayFactory loadingOverlayFactory, CommandFactory commandFactory) : base(uiFactory, loadingOverlayFactory, commandFactory)
        {
        }

        public override Task HandleEvent(SpinResponseEx current, SpinResponseEx previous)
        {
            _currentResponse = current;
            return TaskUtils.CompletedTask;
        }

        /// <summary>
        /// Needs a response already stored by HandleEvent. The field is read when the action
        /// executes, and the base handler receives null as the previous response.
        /// </summary>
        public AbstractIntervalAction CheckFiveInRowAction()
        {
            return new FuncAction(async () => await base.HandleEvent(_currentResponse, null));
        }

        protected override int GetIconId(System.Collections.Generic.IEnumerable<Line> winLines, SpinResponseEx response)
        {
            var iconId =  base.GetIconId(winLines, response);
            
            // Above LastOrdinaryIconIndex, a scatter state yields -1 and any other value is
            // shifted down by 15, so a non-scatter 20 becomes 5.
            if (iconId > MagicTrixieConstants.LastOrdinaryIconIndex)
            {
                var state = MagicTrixieConstants.GetScatterState(iconId);
                if (state != ScatterIcons.None)
                {
                    return -1;
                }
                return iconId - MagicTrixieConstants.OffsetOrdinarySecretIcons;
            }

            return iconId;
        }
    }
}
