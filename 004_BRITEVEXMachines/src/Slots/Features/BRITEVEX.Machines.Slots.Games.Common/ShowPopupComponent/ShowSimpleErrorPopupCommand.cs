/*
 * Shows a generic one-button error popup with the app's OK, oops-title and something-went-wrong
 * texts on the given controller's view context. It waits until the show task completes and then
 * disposes the popup.
 */
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.CommonViews.Popups;
using BRITEVEX.TextResources;
using System.Threading.Tasks;
using Evtero.Ext;

namespace BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent
{
  public class ShowSimpleErrorPopupCommand
  {
    private readonly IOverlayFactory _overlayFactory;
    private readonly UIFactory _uiFactory;
    
    public ShowSimpleErrorPopupCommand(IOverlayFactory overlayFactory, UIFactory uiFactory)
    {
      _overlayFactory = overlayFactory;
      _uiFactory = uiFactory;
    }

    public async Task Execute(ControllerBase controller)
    {
      var popup = _uiFactory.CreateAndInitialize<GenericPopup>()
                            .WithOneButton(AppResources.Popups_btnName_Ok, AppResources.Popups_title_OopsEMark, AppResources.SomethingWentWrong);

      // The popup is created before the show call, and the factory lambda returns that same
      // instance.
      await controller.CreateAndShowPopup(_overlayFactory, () => popup, controller.ViewContext);
      popup.DisposeIfNotNull();
    }
  }
}
