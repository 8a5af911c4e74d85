using Evtero.Core.Services.Content;

namespace BRITEVEX.CommonViews.Contracts
{
	[ContentEnum]
	public enum SharingPopupResult
	{
		Close,
		CloseAndShare,
		Other
	}
}
