/*
 * Creates a popup of type T from a scene path and prepares it for display. SetData stores the
 * path, event info, UI factory, share callback and sharing settings. Execute then creates the
 * popup, gives it the sharing settings and share callback, and starts its animation with the event
 * info, leaving the popup in Result.
 */
using System;
using ContentSystem.Scenes;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts;
using BRITEVEX.Machines.Settings;
using BRITEVEX.Sharing.API.Command;
using BRITEVEX.Sharing.API.Model;
using System.Threading.Tasks;

namespace BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Common
{
  internal class DefaultShowPopupInitializeCommand<T> : IShowPopupInitializeCommandWithData<T>
        where T : PopupV3<Evtero.Unit>, IStartable, IShareable
  {
    private IShowPopupEventInfo _showPopupEventInfo;
    private string _path;
    private MachinesUIFactory _machineUiFactory;
    private Func<ISharing, Task<ShareResult>> _shareAction;
    private MachinePopupSharingSettings _machinePopupSharingSettings;

    /// <summary>
    /// Leaves every field null, so SetData has to be called before Execute.
    /// </summary>
    public DefaultShowPopupInitializeCommand()
    {
    }

    public DefaultShowPopupInitializeCommand(string path, IShowPopupEventInfo showPopupEventInfo, MachinesUIFactory machineUiFactory, Func<ISharing, Task<ShareResult>> shareAction, MachinePopupSharingSettings machinePopupSharingSettings)
    {
      SetData(path, showPopupEventInfo, machineUiFactory, shareAction, machinePopupSharingSettings);
    }

    public void SetData(string path, IShowPopupEventInfo showPopupEventInfo, MachinesUIFactory machineUiFactory, Func<ISharing, Task<ShareResult>> shareAction, MachinePopupSharingSettings machinePopupSharingSettings)
    {
      _path = path;
      _showPopupEventInfo = showPopupEventInfo;
      _machineUiFactory = machineUiFactory;
      _shareAction = shareAction;
      _machinePopupSharingSettings = machinePopupSharingSettings;
    }

    public void Execute()
    {
      Result = _machineUiFactory.CreateAndInitialize<T>(_path, SceneVersion.V3);
      // The sharing settings and share callback are set before StartAnimation, so the popup
      // already holds them when its animation begins.
      Result.SetSharingSettings(_machinePopupSharingSettings);
      Result.SetShareAction(_shareAction);
      Result.StartAnimation(_showPopupEventInfo);
    }

    public T Result { get; set; }
  }
}
