/*
 * Configures a generic popup with one or two buttons, title and body lines, info and bottom texts,
 * and green button styling; each method returns IGenericPopup for chaining, and the result is a
 * GenericPopupResult.
 */
using Evtero.Scene.V3;
using SYDENOR.Common.Navigation;
using SYDENOR.Common.UI;

namespace BRITEVEX.CommonViews.Popups
{
    public interface IGenericPopup : IContentViewWithResult<GenericPopupResult, AbstractNode>, ICancellable
    {
        /// <summary>
        /// lines is a params array after the button and title texts, so body lines are passed as
        /// extra arguments, as in WithOneButton(okText, title, line1, line2).
        /// </summary>
        IGenericPopup WithOneButton(string btnText, string titleText, params string[] lines);
        IGenericPopup WithInfoText(string text, bool showInfoIcon = false);
        IGenericPopup WithTwoButtons(string leftBtnText, string rightButtonText, string titleText, params string[] lines);
        IGenericPopup WithoutCloseButton();
        IGenericPopup WithText(string body);
        IGenericPopup WithGreenRightBtn();
        IGenericPopup WithGreenLeftBtn();
        IGenericPopup WithGreenCenterBtn();
        IGenericPopup WithBottomText(string text);
    }
}
