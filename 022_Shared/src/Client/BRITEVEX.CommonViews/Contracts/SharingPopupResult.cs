/*
 * Content-marked sharing popup outcomes: the first five names take 0 to 4, and every later name
 * aliases Close or CloseAndShare.
 */
using Evtero.Core.Services.Content;

namespace BRITEVEX.CommonViews.Contracts
{
	[ContentEnum]
	public enum SharingPopupResult
	{
		Close,
		CloseAndShare,
		Other,
		// value chosen
		WantToShareItem,
		// value chosen
		ClosePopup,
		/// <summary>
		/// Yes, Accepted and Share all equal 1, so at runtime they cannot be told apart.
		/// </summary>
		Yes = CloseAndShare,
		No = Close,
		OpenSharePopup = CloseAndShare,
		None = Close,
		HasShared = CloseAndShare,
		Cancel = Close,
		Accepted = CloseAndShare,
		Canceled = Close,
		Share = CloseAndShare,
		NotShare = Close,
		Sharing = CloseAndShare
	}
}
