/*
 * Development helpers that each trigger one popup or one popup-producing action. Most methods pass
 * the shared overlay factory, a lambda returning a view model held in a field, and the shared view
 * context to the service popup controller, then await it. These fields are set outside this part
 * of the class. Two methods instead hand a balance exception to the controller's error path, and
 * one sends a command through the invoker rather than opening a popup itself.
 */
using System.Reactive;
using System.Threading.Tasks;

using SYDENOR.Common.UI;

using BRITEVEX.Shared;
using BRITEVEX.Shared.BalanceRefill;
using BRITEVEX.Shared.CertainPopups;
using BRITEVEX.Shared.RegistrationReminders;

namespace BRITEVEX.Arena.Dev
{
    internal partial class AllPopupsTest
    {
        private async Task TestRegistrationInfoPopup()
        {
            // The lambda reads the field only when the controller calls it, so it yields whatever
            // instance the field holds at that moment.
            await this.servicePopupController.CreateAndShowPopup(
                this._overlayFactory,
                () => this.registrationInfoPopupViewModel,
                viewContext: this.viewContext);
        }

        private async Task TestNotificationPopup()
        {
            await this.servicePopupController.CreateAndShowPopup(
                this._overlayFactory,
                () => this.notificationPopupViewModel,
                viewContext: this.viewContext);
        }

        private async Task TestAboutPopup()
        {
            await this.servicePopupController.CreateAndShowPopup(
                this._overlayFactory,
                () => this.aboutPopupViewModel,
                viewContext: this.viewContext);
        }

        private async Task TestErrorPopup()
        {
            await this.servicePopupController.CreateAndShowPopup(
                this._overlayFactory,
                () => this.errorPopupViewModel,
                viewContext: this.viewContext);
        }

        private async Task TestErrorPopupBalance()
        {
            // Uses the controller's error path with the exception built by the parameterless
            // BalanceBelow, instead of a ready-made view model.
            this.servicePopupController.ShowError(BalanceRefillException.BalanceBelow());
        }

        private async Task TestErrorPopupBalance2()
        {
            // Same error path, but BalanceBelow gets the arguments 0 and 60, so its result can be
            // compared with the parameterless variant above.
            this.servicePopupController.ShowError(BalanceRefillException.BalanceBelow(0, 60));
        }

        private async Task TestErrorPopupForFree()
        {
            await this.servicePopupController.CreateAndShowPopup(
                this._overlayFactory,
                () => this.lastAccessPopupViewModel,
                viewContext: this.viewContext);
        }

        private async Task TestErrorPopupRateApp()
        {
            await this.servicePopupController.CreateAndShowPopup(
                this._overlayFactory,
                () => this.rateAppPopupViewModel,
                viewContext: this.viewContext);
        }

        private async Task TestErrorPopupEmailConfirm()
        {
            await this.servicePopupController.CreateAndShowPopup(
                this._overlayFactory,
                () => this.offerRegistrationPopupViewModel,
                viewContext: this.viewContext);
        }

        private async Task TestErrorPopupEmailConfirmNotConfirmed()
        {
            // Opens no popup directly; any popup comes from whatever handles the
            // confirmation-email command sent with a fixed test address.
            this.invoker.Invoke(new SendConfirmationEmail("tester@mail.example"));
        }

        private async Task TestPopup1()
        {
            await this.servicePopupController.CreateAndShowPopup(
                this._overlayFactory,
                () => this.warningPopupViewModel,
                viewContext: this.viewContext);
        }
    }
}
