/*
 * Sets the brand message on a set-complete popup for sets listed as branded in the second
 * collection's third album. The set's position in BrandedSetIds selects the text from
 * _setCompletionMessages, so the two must stay in the same order. Sets that are not branded leave
 * the popup's message unchanged.
 */
using Linq.Extras;

using BRITEVEX.Shared.Collectibles.Model;
using BRITEVEX.Shared.Collectibles.Settings;
using BRITEVEX.SlotoCards.API.Model;

namespace BRITEVEX.Shared.Collectibles.UI.NotificationPopups.Customizers
{
	using CollectiblesSettings = BRITEVEX.Shared.Collectibles.Settings.CollectiblesSettings;
	using TextResources = BRITEVEX.TextResources;

	public class SetCompletePopupCollection2019ThirdAlbumCustomizer : ISetCompletePopupCustomizer
	{
		public void Customize(SetCompletePopup view, SetModel model)
		{
			CollectiblesAlbumSettings albumSettings = CollectiblesSettings.SecondCollection.ThirdAlbum;
			if (albumSettings.HasBrandedSetId(model.Id))
			{
				int index = albumSettings.BrandedSetIds.IndexOf(model.Id);
				view.SetBrandInfoMessage(_setCompletionMessages[index]);
			}
		}

		/// <summary>
		/// Holds three entries, so only the first three positions in BrandedSetIds have a message.
		/// </summary>
		private readonly string[] _setCompletionMessages =
		{
			TextResources.AppResources.SlotoCards_HeroesRed_KingOfGold,
			TextResources.AppResources.SlotoCards_HeroesRed_Montezuma,
			TextResources.AppResources.SlotoCards_HeroesRed_WildQueen,
		};
	}
}
