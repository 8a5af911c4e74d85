/*
 * Contract for adjusting a SetCompletePopup view from the data of a SetModel.
 */
using BRITEVEX.SlotoCards.API.Model;

namespace BRITEVEX.Shared.Collectibles.UI.NotificationPopups.Customizers
{
    public interface ISetCompletePopupCustomizer
    {
        void Customize(SetCompletePopup view, SetModel model);
    }
}
