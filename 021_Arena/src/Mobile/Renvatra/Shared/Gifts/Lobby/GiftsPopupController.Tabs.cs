namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts
{
	public partial class GiftsPopupController
	{
		/// <summary>
		/// The tab the popup shows once loaded (OpenGiftPageCommand sets it for the user actions and deeplinks that name one):
		/// the popup opens on its collect tab; SendTab switches it to the send tab. The popup has no SlotoCards tab.
		/// </summary>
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
