namespace SYDENOR.Common.UI.ModelView
{
	// The direction a list menu runs, as the count of items per row its table takes: a vertical list has one
	// column (FriendsPickerPopup passes it as WrappedListModel's itemsPerRow and as the table's columns).
	public enum MenuAxis
	{
		VERTICAL = 1
	}
}
