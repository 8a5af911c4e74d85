/*
 * Dev test actions that each open one popup through the shared service popup controller. Every
 * action passes the same overlay factory and view context, plus a lambda that builds the specific
 * popup. The popup is therefore created only when the controller invokes that lambda, not when the
 * action starts.
 */
using System.Threading.Tasks;
using BRITEVEX.Shared;

namespace BRITEVEX.Arena.Dev
{
    partial class AllPopupsTest
    {
        private async Task ShowUnitPopupTest()
        {
            // Awaiting the call ties this task's completion to the controller's returned task.
            await this.servicePopupController.CreateAndShowPopup(this._overlayFactory, () => this.CreateUnitPopup(), this.viewContext);
        }

        /// <summary>
        /// Contains no await, so calling it returns an already completed task and shows nothing.
        /// </summary>
        private async Task EmptyPopupTest()
        {
        }

        private async Task ShowSharingPopupTest()
        {
            await this.servicePopupController.CreateAndShowPopup(this._overlayFactory, () => this.CreateSharingPopup(), this.viewContext);
        }

        private async Task ShowChainedPopupsTest()
        {
            // The first popup's task is awaited before the second is requested, so the two show in
            // order.
            await this.servicePopupController.CreateAndShowPopup(this._overlayFactory, () => this.CreateFirstChainedPopup(), this.viewContext);
            await this.servicePopupController.CreateAndShowPopup(this._overlayFactory, () => this.CreateSecondChainedPopup(), this.viewContext);
        }

        private async Task ShowMachineUnlockedPopupTest()
        {
            await this.servicePopupController.CreateAndShowPopup(this._overlayFactory, () => this.CreateMachineUnlockedPopup(), this.viewContext);
        }

        /// <summary>
        /// Like the earlier empty test, this completes at once without touching the controller.
        /// </summary>
        private async Task EmptyPopupTest2()
        {
        }

        private async Task ShowOutOfCoinsPopupTest()
        {
            await this.servicePopupController.CreateAndShowPopup(this._overlayFactory, () => this.CreateOutOfCoinsPopup(), this.viewContext);
        }

        private async Task ShowOtherOutOfCoinsPopupTest()
        {
            await this.servicePopupController.CreateAndShowPopup(this._overlayFactory, () => this.CreateOtherOutOfCoinsPopup(), this.viewContext);
        }

        private async Task ShowInfoPopupTest()
        {
            await this.servicePopupController.CreateAndShowPopup(this._overlayFactory, () => this.CreateInfoPopup(), this.viewContext);
        }

        private async Task ShowOtherSharingPopupTest()
        {
            await this.servicePopupController.CreateAndShowPopup(this._overlayFactory, () => this.CreateOtherSharingPopup(), this.viewContext);
        }

        private async Task ShowAnotherUnitPopupTest()
        {
            await this.servicePopupController.CreateAndShowPopup(this._overlayFactory, () => this.CreateAnotherUnitPopup(), this.viewContext);
        }

        private async Task ShowYesNoPopupTest()
        {
            // Uses the same call pattern as the other tests, differing only in which popup builder
            // the lambda calls.
            await this.servicePopupController.CreateAndShowPopup(this._overlayFactory, () => this.CreateYesNoPopup(), this.viewContext);
        }
	}
}
