using Evtero.Core.Services.Content;

namespace BRITEVEX.CommonViews.Contracts
{
	[ContentEnum]
	public enum SharingPopupResult
	{
		Close,
		CloseAndShare,
		Other,
		// As EndFreespinsPopup answers its share check box: closed with sharing asked, or closed plainly.
		Yes = CloseAndShare,
		No = Close
	}
}
