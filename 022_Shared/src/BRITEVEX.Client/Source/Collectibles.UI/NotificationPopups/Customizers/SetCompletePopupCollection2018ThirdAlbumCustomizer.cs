/*
 * Sets the branded message of the set-complete popup to the free golden spin text, whatever set it
 * receives.
 */
using BRITEVEX.SlotoCards.API.Model;
using BRITEVEX.TextResources;

namespace BRITEVEX.Shared.Collectibles.UI.NotificationPopups.Customizers
{
	public class SetCompletePopupCollection2018ThirdAlbumCustomizer : ISetCompletePopupCustomizer
	{
		public void Customize(SetCompletePopup view, SetModel model)
		{
			view.SetBrandInfoMessage(AppResources.CollectiblesSetCompleteBrandedTxt_Free_Golden_Spin);
		}
	}
}
