/*
 * Picks the branded message for the first collection's fourth album: a set whose id is branded in
 * the first collection gets the wild card text, and any other set gets the all-star pack text.
 */
using BRITEVEX.Shared.Collectibles.Settings;
using BRITEVEX.SlotoCards.API.Model;
using BRITEVEX.TextResources;

namespace BRITEVEX.Shared.Collectibles.UI.NotificationPopups.Customizers
{
	using CollectiblesSettings = BRITEVEX.Shared.Collectibles.Settings.CollectiblesSettings;

	public class SetCompletePopupCollection2018FourthAlbumCustomizer : ISetCompletePopupCustomizer
	{
		public void Customize(SetCompletePopup view, SetModel model)
		{
			var message = CollectiblesSettings.FirstCollection.HasBrandedSetId(model.Id)
				? AppResources.CollectiblesSetCompleteBrandedTxt_Wild_Card
				: AppResources.CollectiblesSetCompleteBrandedTxt_All_Star_Pack;
			view.SetBrandInfoMessage(message);
		}
	}
}
