/*
 * An image popup whose close button is always shown. When its action data parses as true and
 * close-on-tap is set, the close closes with ExecuteAction instead of the base close.
 */
using JetBrains.Annotations;
using Evtero;
using SYDENOR.Common.Network;
using SYDENOR.Common.View;

namespace BRITEVEX.Shared.InApp.Views
{
  public class OpenAdventureInAppPopup : InAppImagePopup
  {
    private readonly string _actionData;

    public OpenAdventureInAppPopup(Game game, IUIFactory uiFactory, WebImageLoader webImageLoader, bool isCloseOnTap, 
      string actionData) 
      : base(game, uiFactory, webImageLoader, isCloseOnTap)
    {
      _actionData = actionData;
    }
    
    protected override bool IsWithoutCloseButton => false;
    
    protected override void OnCloseButtonClick()
    {
      bool close;
      // TryParse leaves close false for null or any text other than true/false (case ignored), so
      // those inputs fall through to the base handler.
      bool.TryParse(_actionData, out close);
      if(close && IsCloseOnTap)
      {
        CloseWithAction();
        return;
      }

      base.OnCloseButtonClick();
    }
    
    private void CloseWithAction()
    {
      if (IsCloseOnTap)
        DoClose(InAppPopupResult.ExecuteAction);
    }
  }
}
