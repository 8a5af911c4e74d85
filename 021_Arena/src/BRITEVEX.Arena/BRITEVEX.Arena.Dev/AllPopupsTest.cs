/*
 * Shows Arena popups through the shared popup controller, either one popup type or a themed batch
 * per method. Every method passes the same overlay factory and view context fields, plus a lambda
 * that constructs the popup, and awaits each call so a batch runs strictly in order.
 */
using System;
using System.Threading.Tasks;
using SYDENOR.Common.UI;
using BRITEVEX.Arena.Popups;
using BRITEVEX.Shared;

namespace BRITEVEX.Arena.Dev
{
	internal partial class AllPopupsTest
	{
	    /// <summary>
	    /// Shows only the update popup, the same call made as the third step of the service batch.
	    /// </summary>
	    private async Task ShowUpdateGamePopup()
		{
            await servicePopupController.CreateAndShowPopup(_overlayFactory, () => new UpdateGamePopup(), viewContext);
        }

	    /// <summary>
	    /// Six calls in a row, and each await means the next popup is built only after the previous
	    /// call's task completes. GenericPopup appears twice, and each lambda creates a fresh
	    /// instance.
	    /// </summary>
	    private async Task ShowServicePopups()
		{
            await this.servicePopupController.CreateAndShowPopup(_overlayFactory,
                () => new BrokenPopup(),
                this.viewContext);

            await this.servicePopupController.CreateAndShowPopup(_overlayFactory,
                () => new InitialCharacterPopup(),
                this.viewContext);

            await this.servicePopupController.CreateAndShowPopup(_overlayFactory,
                () => new UpdateGamePopup(),
                this.viewContext);

            await this.servicePopupController.CreateAndShowPopup(_overlayFactory,
                () => new GenericPopup(),
                this.viewContext);

            await this.servicePopupController.CreateAndShowPopup(_overlayFactory,
                () => new SupportPopup(),
                this.viewContext);

            await this.servicePopupController.CreateAndShowPopup(_overlayFactory,
                () => new GenericPopup(),
                this.viewContext);
        }

	    /// <summary>
	    /// Shop batch, in order: not enough coins, update, support, then gem gotten.
	    /// </summary>
	    private async Task ShowShopPopups()
		{
	        await servicePopupController.CreateAndShowPopup(_overlayFactory,
                () => new NotEnoughCoinsPopup(), this.viewContext);

	        await servicePopupController.CreateAndShowPopup(_overlayFactory,
                () => new UpdateGamePopup(), this.viewContext);

            await servicePopupController.CreateAndShowPopup(_overlayFactory,
                () => new SupportPopup(), this.viewContext);

            await this.servicePopupController.CreateAndShowPopup(_overlayFactory,
                () => new GemGottenPopup(), this.viewContext);
        }

	    private async Task ShowSupportPopup()
		{
            await servicePopupController.CreateAndShowPopup(_overlayFactory, () => new SupportPopup(), viewContext);
        }

	    private async Task ShowMachinePopup()
		{
            await servicePopupController.CreateAndShowPopup(_overlayFactory, () => new MachinePopup(), viewContext);
        }

	    /// <summary>
	    /// Has no awaits, so the async method returns an already completed task without touching
	    /// the controller.
	    /// </summary>
	    private async Task ShowNoPopup()
		{
        }
	}
}
