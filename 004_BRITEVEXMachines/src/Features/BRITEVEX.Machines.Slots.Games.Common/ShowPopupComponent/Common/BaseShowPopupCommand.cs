/*
 * Base for popups that are started with event info and can share. A share callback and sharing
 * settings are stored on the popup before StartAnimation runs, and disposing also unloads the
 * popup's content manager.
 */
using System;
using Evtero.Content;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts;
using BRITEVEX.Machines.Settings;
using System.Threading.Tasks;
using BRITEVEX.Sharing.API.Command;
using BRITEVEX.Sharing.API.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Common
{
  public abstract class DefaultShowPopupBase : PopupV3<Evtero.Unit>, IStartable, IShareable
  {
    /// <summary>
    /// Set through SetShareAction and stays null until then, so a subclass that reads it earlier
    /// gets null.
    /// </summary>
    protected Func<ISharing, Task<ShareResult>> ShareAction;
    protected MachinePopupSharingSettings MachinePopupSharingSettings;

    protected DefaultShowPopupBase(ContainerNode rootSceneObject, IHierarchicContentManager contentManager)
      : base(rootSceneObject, contentManager)
    {
    }
    
    public void SetShareAction(Func<ISharing, Task<ShareResult>> shareAction)
    {
      ShareAction = shareAction;
    }
    
    public virtual void SetSharingSettings(MachinePopupSharingSettings sharingSettings)
    {
      MachinePopupSharingSettings = sharingSettings;
    }
    
    public abstract void StartAnimation(IShowPopupEventInfo showPopupEventInfo);

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
      if (disposing)
      {
        // Runs only on explicit disposal, after base.Dispose has finished, so the content is
        // unloaded last.
        ContentManager.UnLoad();
      }
    }
  }
}
