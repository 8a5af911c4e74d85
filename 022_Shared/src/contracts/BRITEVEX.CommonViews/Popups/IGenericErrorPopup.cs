/*
 * Configures a generic error popup through chainable methods that each return IGenericErrorPopup:
 * preset messages for specific failures, custom text through WithText, and options that remove the
 * close button, all buttons or cancellation. Its result type is Evtero.Unit.
 */
using Evtero.Scene.V3;
using SYDENOR.Common.Navigation;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;

namespace BRITEVEX.CommonViews.Popups
{
    public interface IGenericErrorPopup : IContentViewWithResult<Evtero.Unit, AbstractNode>, ICancellable
    {
        /// <summary>
        /// textDescriptor defaults to null, so WithText() can be called with no argument.
        /// </summary>
        IGenericErrorPopup WithText(PopupTextDescriptor textDescriptor = null);
        IGenericErrorPopup SomethingWentWrong();
        IGenericErrorPopup SomethingWentWrongExitSlotoQuest();
        IGenericErrorPopup SlotoCardsMaintenance();
        IGenericErrorPopup ConnectionLostRewardsError();
        IGenericErrorPopup SomethingWentWrongRewardsError();
        IGenericErrorPopup PleaseTryAgainLater();
        IGenericErrorPopup SlotoBucksGiftUnavailable();
        IGenericErrorPopup LoadProfileAvatarsError();
        IGenericErrorPopup EditProfileError();
        IGenericErrorPopup SavingProfileError();
        IGenericErrorPopup SomethingHappened();
        IGenericErrorPopup WithoutCloseButton();
        IGenericErrorPopup WithoutButtons();
        IGenericErrorPopup WithoutCancellation();
    }
}
