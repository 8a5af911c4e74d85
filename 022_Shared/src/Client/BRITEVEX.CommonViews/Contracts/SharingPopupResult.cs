using Evtero.Core.Services.Content;

namespace BRITEVEX.CommonViews.Contracts
{
	[ContentEnum]
	public enum SharingPopupResult
	{
		Close,
		CloseAndShare,
		Other,
		// value chosen: no file of the sources gives it (ArtEngine's OpenArtExec: the popup's share box is checked)
		WantToShareItem,
		// value chosen: no file of the sources gives it (ArtEngine's OpenArtExec: the popup is closed on cancel)
		ClosePopup,
		// As EndFreespinsPopup answers its share check box: closed with sharing asked, or closed plainly.
		Yes = CloseAndShare,
		No = Close,
		// Game 309's ExternalScatterPopup names the two answers so: share box checked (a sharing popup is to open), or plainly closed.
		OpenSharePopup = CloseAndShare,
		None = Close,
		// SlotoCards' SetCompletePopup: closed with its share box checked, or plainly.
		HasShared = CloseAndShare,
		Cancel = Close,
		// SlotoCards' AlbumCompletePopup: closed with its share box checked, or plainly.
		Accepted = CloseAndShare,
		Canceled = Close,
		Share = CloseAndShare,
		NotShare = Close,
		Sharing = CloseAndShare
	}
}
