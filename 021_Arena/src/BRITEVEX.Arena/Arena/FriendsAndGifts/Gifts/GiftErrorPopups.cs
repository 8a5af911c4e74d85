/*
 * Shows gift-related error and limit popups in two ways. Some methods run ContactSupportCommand
 * with a PopupTextDescriptor giving title, message and button text. The rest build a popup through
 * UIFactory inside a lambda handed to the view context's CreateAndShowPopup. Each method returns
 * the Task of that call so the caller can await it.
 */
using System.Threading;
using System.Threading.Tasks;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.CommonViews.Popups;
using BRITEVEX.Shared.Gifts.View;
using BRITEVEX.Shared.MysteryGift.Popup;
using BRITEVEX.Shared.ContactSupport;
using BRITEVEX.TextResources;

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts
{
  using MysteryGiftTryLaterPopup = BRITEVEX.Shared.MysteryGift.Popup.MysteryGiftTryLaterPopup;

  public class GiftErrorPopups
  {
    private readonly UIFactory _uiFactory;
    private readonly ICommandFactory _commandFactory;

    public GiftErrorPopups(UIFactory uiFactory, ICommandFactory commandFactory)
    {
      _uiFactory = uiFactory;
      _commandFactory = commandFactory;
    }

    /// <summary>
    /// Every command path passes CancellationToken.None, so callers cannot cancel these through
    /// this class.
    /// </summary>
    public Task ShowServiceErrorPopup(IViewContext viewContext) => _commandFactory.Get<ContactSupportCommand>().Execute(viewContext, CancellationToken.None, new PopupTextDescriptor(AppResources.Popups_title_OopsEMark,AppResources.Popups_message_AnErrorOccurred,AppResources.Popups_line_TryAgain_upper));

    public Task ShowMaintanancePopup(IViewContext viewContext) => viewContext.CreateAndShowPopup(() => _uiFactory.CreateAndInitialize<MaintenanceWithTitlePopup>().WithText(AppResources.Popups_message_WeAreWorking));

    public Task ShowCouponExpired(IViewContext viewContext) => _commandFactory.Get<ContactSupportCommand>().Execute(viewContext, CancellationToken.None, new PopupTextDescriptor(AppResources.Popups_title_SorryEMark, AppResources.Popups_line_GiftAlreadyExpired, AppResources.Popups_btnName_Ok));

    public Task ShowGiftCouldNotBeCollectedPopup(IViewContext viewContext) => _commandFactory.Get<ContactSupportCommand>()
      .Execute(viewContext, CancellationToken.None, new PopupTextDescriptor(AppResources.Popups_title_SorryEMark, AppResources.Popups_line_GiftCouldNotBeCollected, AppResources.Popups_btnName_Ok));

    /// <summary>
    /// Unlike its siblings, it passes no PopupTextDescriptor, so the text is whatever the command
    /// uses without one.
    /// </summary>
    public Task ShowErrorPopup(IViewContext viewContext) => _commandFactory.Get<ContactSupportCommand>().Execute(viewContext, CancellationToken.None);

    public Task ShowAlreadyCollectedPopup(IViewContext viewContext) => viewContext.CreateAndShowPopup(() => _uiFactory.CreateAndInitialize<AlreadyCollectedPopup>());

    public Task ShowMysteryGiftCollectLater(IViewContext viewContext) => viewContext.CreateAndShowPopup(() => _uiFactory.CreateAndInitialize<MysteryGiftTryLaterPopup>());

    /// <summary>
    /// The same CollectLimitPopup type serves three cases, told apart by the configuring call:
    /// CollectLimit, WithCollectLimitGiftAfterPurchase or SendLimit.
    /// </summary>
    public Task ShowCollectLimitPopup(IViewContext viewContext) => viewContext.CreateAndShowPopup(() =>_uiFactory.CreateAndInitialize<CollectLimitPopup>().CollectLimit());

    public Task ShowCollectLimitPopupGiftAfterPurchase(IViewContext viewContext) => viewContext.CreateAndShowPopup(()=>_uiFactory.CreateAndInitialize<CollectLimitPopup>().WithCollectLimitGiftAfterPurchase());

    public Task ShowSendLimitPopup(IViewContext viewContext) => viewContext.CreateAndShowPopup(()=>_uiFactory.CreateAndInitialize<CollectLimitPopup>().SendLimit());

    /// <summary>
    /// Supplies no title text, only the message and the Ok button text.
    /// </summary>
    public Task ShowGiftsAlreadyCollectedOnOtherPlatformPopup(IViewContext viewContext) => _commandFactory.Get<ContactSupportCommand>()
      .Execute(viewContext, CancellationToken.None, new PopupTextDescriptor(string.Empty, AppResources.Popups_giftAlreadyCollectedOnOtherPlatform, AppResources.Popups_btnName_Ok));
  }
}
