/*
 * Writes a hero-themed branded message for sets of the second collection's first album.
 */
using Linq.Extras;
using BRITEVEX.Shared.Collectibles.Settings;
using BRITEVEX.SlotoCards.API.Model;
using BRITEVEX.TextResources;

namespace BRITEVEX.Shared.Collectibles.UI.NotificationPopups.Customizers
{
	using CollectiblesSettings = BRITEVEX.Shared.Collectibles.Settings.CollectiblesSettings;

	public class SetCompletePopupCollection2019FirstAlbumCustomizer : ISetCompletePopupCustomizer
	{
		private readonly string[] _setCompletionMessages =
		{
			AppResources.SlotoCards_HeroesLion, AppResources.SlotoCards_HeroesWolf, AppResources.SlotoCards_HeroesGorilla
		};

		public void Customize(SetCompletePopup view, SetModel model)
		{
			if (CollectiblesSettings.SecondCollection.HasBrandedSetId(model.Id))
			{
				// The set's position in the first album's branded list picks the hero name:
				// position 0, 1 or 2 selects the first, second or third entry of
				// _setCompletionMessages, which then fills the message template.
				var heroAlbumSetOrderNumber = CollectiblesSettings.SecondCollection.FirstAlbum.BrandedSetIds.IndexOf(model.Id);
				view.SetBrandInfoMessage(string.Format(AppResources.SlotoCards_HeroesFirstAlbumSetMessageTemplate,
					_setCompletionMessages[heroAlbumSetOrderNumber]));
			}
		}
	}
}
