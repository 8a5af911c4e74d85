/*
 * Opens the send tab when InitialTab is SendTab; any other value, including the default None,
 * leaves the popup unchanged.
 */
namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts
{
	public partial class GiftsPopupController
	{
		public GiftPopupTabs InitialTab { get; set; } = GiftPopupTabs.None;

		private void OpenInitialTab()
		{
			if (InitialTab == GiftPopupTabs.SendTab)
			{
				_popup.ShowSend();
			}
		}
	}
}
