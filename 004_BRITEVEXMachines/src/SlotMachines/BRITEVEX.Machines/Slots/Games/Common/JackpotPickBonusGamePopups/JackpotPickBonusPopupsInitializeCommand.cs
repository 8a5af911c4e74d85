/*
 * Builds one bonus-game or jackpot popup from the data dictionary carried by the show-popup event.
 * SetData must be called first, because it stores the UI factory, the sharing settings and the
 * popup data that Execute reads. Execute picks the scene path from the "type" entry, creates the
 * popup and writes the "text_0" value into its "txt_totalWin" text node. It then applies the
 * sharing settings and starts the animation.
 */
using Evtero.Renderers;
using ContentSystem.Scenes;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Common;
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.Settings;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts;
using BRITEVEX.Sharing.API.Command;
using BRITEVEX.Sharing.API.Model;
using System.Threading.Tasks;

namespace BRITEVEX.Machines.Slots.Games.Common.JackpotPickBonusGamePopups
{
    using Commands;

    public class JackpotPickBonusPopupsInitializeCommand<T> : IShowPopupInitializeCommandWithData<T>
        where T : SimpleFloatingPopup
    {
        private Dictionary<string, object> _popupData;

        private MachinesUIFactory _machineUiFactory;

        private MachinePopupSharingSettings _machinePopupSharingSettings;

        public T Result { get; private set; }

        public void SetData(
            string path,
            IShowPopupEventInfo showPopupEventInfo,
            MachinesUIFactory machineUiFactory,
            Func<ISharing, Task<ShareResult>> shareAction,
            MachinePopupSharingSettings machinePopupSharingSettings)
        {
            _machineUiFactory = machineUiFactory;
            _machinePopupSharingSettings = machinePopupSharingSettings;
            // The event info must be a ShowPopupEventData; any other implementation makes this
            // cast throw InvalidCastException.
            _popupData = ((ShowPopupEventData)showPopupEventInfo).PopupData;
        }

        public void Execute()
        {
            // A missing "type" is reported by a clear exception here, before the mapping lookup
            // would fail.
            if (!_popupData.ContainsKey("type"))
            {
                throw new InvalidOperationException("_popupData don't have type property");
            }

            var type = _popupData["type"].ToString();
            // The type string selects the scene path. For example, "MAJOR_JACKPOT" resolves to the
            // major jackpot scene, and an unmapped type throws KeyNotFoundException.
            Result = _machineUiFactory.CreateAndInitialize<T>(
                JackpotPickBonusPopupsConstants.TypeToPathMapping[
                    type],
                SceneVersion.v3);
            ((ITextRenderer)Result.BfSearch<TextRendererNode>("txt_totalWin").TextLineRenderer).Text =
                _popupData["text_0"].ToString();
            Result.SetSharingSettings(_machinePopupSharingSettings);
            // Null is passed as the animation argument; the popup is fully set up by this point.
            Result.StartAnimation(null);
        }
    }
}
