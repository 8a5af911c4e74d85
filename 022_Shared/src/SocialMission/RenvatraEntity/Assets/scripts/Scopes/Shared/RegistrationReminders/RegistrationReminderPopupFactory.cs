/*
 * Chooses and builds the V3 registration reminder popup for a trigger through the UI factory. The
 * aliases make the reminder, sharing and standalone popup names resolve to their V3 types. Several
 * triggers share one popup type.
 */
using System.Threading;
using System.Threading.Tasks;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.RegistrationReminders.API.Model;
using BRITEVEX.Shared.RegistrationReminders.Views;
using RegistrationInfoForReminderPopup = BRITEVEX.Shared.RegistrationReminders.Views.V3.RegistrationInfoForReminderPopup;
using RegistrationInfoForSharingPopup = BRITEVEX.Shared.RegistrationReminders.Views.V3.RegistrationInfoForSharingPopup;
using StandalonePopup = BRITEVEX.Shared.RegistrationReminders.Views.V3.StandalonePopup;

namespace BRITEVEX.Shared.RegistrationReminders
{
    public class RegistrationReminderPopupFactory : IRegistrationReminderPopupFactory
    {
        private readonly IUIFactory _uiFactory;

        public RegistrationReminderPopupFactory(IUIFactory uiFactory)
        {
            _uiFactory = uiFactory;
        }

        /// <summary>
        /// The caller's cancellation token is passed to each popup creation. The controller calls
        /// this with its Trigger and StopToken.
        /// </summary>
        public async Task<PopupV3<RegistrationInfoPopupResult>> GetPopup(RegistrationReminderTriggers trigger, CancellationToken token)
        {
            switch (trigger)
            {
                // BackToLobbyFromMachine, PromotionSharing and LottoBonus all get the plain
                // reminder popup. FiveInRow gets its subclass with a different title.
                case RegistrationReminderTriggers.BackToLobbyFromMachine:
                    return await _uiFactory.CreateAndInitializeAsync<RegistrationInfoForReminderPopup>(token);
                case RegistrationReminderTriggers.FiveInRow:
                    return await _uiFactory.CreateAndInitializeAsync<AfterFiveInRowRegistrationInfoForReminderPopup>(token);
                case RegistrationReminderTriggers.ShareGift:
                    return await _uiFactory.CreateAndInitializeAsync<RegistrationInfoForSharingPopup>(token);
                case RegistrationReminderTriggers.PromotionSharing:
                    return await _uiFactory.CreateAndInitializeAsync<RegistrationInfoForReminderPopup>(token);
                case RegistrationReminderTriggers.LottoBonus:
                    return await _uiFactory.CreateAndInitializeAsync<RegistrationInfoForReminderPopup>(token);
                case RegistrationReminderTriggers.SlotoCards:
                    return await _uiFactory.CreateAndInitializeAsync<RegistrationInfoForAskSlotoCardsPopup>(token);
                case RegistrationReminderTriggers.MysteryGift:
                    return await _uiFactory.CreateAndInitializeAsync<RegistrationInfoForCollectAndSharingPopup>(token);
                // MegaBonus is the trigger that yields a StandalonePopup, the only type the
                // controller gives the bonus flag.
                case RegistrationReminderTriggers.MegaBonus:
                    return await _uiFactory.CreateAndInitializeAsync<StandalonePopup>(token);
                // Any other trigger gets null, and the controller then completes without showing a
                // popup.
                default:
                    return null;
            }
        }
    }
}
