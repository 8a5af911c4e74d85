/*
 * Sets the brand message on a set-complete popup. Sets branded anywhere in the second collection
 * get the Wild Card text, and every other set is given string.Empty.
 */
using BRITEVEX.Shared.Collectibles.Model;
using BRITEVEX.Shared.Collectibles.Settings;
using BRITEVEX.SlotoCards.API.Model;

using BRITEVEX.TextResources;

namespace BRITEVEX.Shared.Collectibles.UI.NotificationPopups.Customizers
{
	using CollectiblesSettings = BRITEVEX.Shared.Collectibles.Settings.CollectiblesSettings;

	public class SetCompletePopupCollection2019SecondAlbumCustomizer : ISetCompletePopupCustomizer
	{
		public void Customize(SetCompletePopup view, SetModel model)
		{
			string brandInfoMessage = CollectiblesSettings.SecondCollection.HasBrandedSetId(model.Id) ? AppResources.CollectiblesSetCompleteBrandedTxt_Wild_Card : string.Empty;
			view.SetBrandInfoMessage(brandInfoMessage);
		}
	}
}
