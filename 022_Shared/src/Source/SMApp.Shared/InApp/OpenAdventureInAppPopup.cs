/*
 * Image in-app popup that always shows a close button and, when its action data reads as true,
 * treats a close-button click like a tap on the image.
 */
using Evtero;
using SYDENOR.Common.Network;
using SYDENOR.Common.View;
using BRITEVEX.Shared.InApp.Views;

namespace BRITEVEX.Shared.InApp
{
  public class OpenAdventureInAppPopup : InAppImagePopup
  {
    private readonly string _actionData;

    public OpenAdventureInAppPopup(Game game, UIFactory uiFactory, WebImageLoader webImageLoader, bool isCloseOnTap, string actionData)
      : base(game, uiFactory, webImageLoader, isCloseOnTap)
    {
      this._actionData = actionData;
    }

    protected override bool IsWithoutCloseButton
    {
      get
      {
        return false;
      }
    }

    protected override void OnCloseButtonClick()
    {
      bool result;
      // A failed parse, for example on null or "yes", leaves result false, so the click closes the
      // popup as usual. "True" and "true" both parse as true.
      bool.TryParse(this._actionData, out result);
      if (result)
      {
        this.OnTap();
      }
      else
      {
        base.OnCloseButtonClick();
      }
    }
  }
}
